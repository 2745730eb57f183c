/*
 * Applies fpsTarget as the engine's frame-rate target at Start.
 */
using UnityEngine;
public class SetFPS : MonoBehaviour {
	public int fpsTarget;    
	void Start () 
	{ 
		Application.targetFrameRate = fpsTarget;        
	}
}
