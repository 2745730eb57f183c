using UnityEngine;

public class Guided : MonoBehaviour
{
	private Transform myTransform;
    void Awake()
    {
        myTransform = transform;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The position test runs only on every 20th frame.
		if(Time.frameCount%20==0)
		{
		    // The object goes back to the pool once it is more than 110 units behind the travel
		    // distance.
		    if (transform.localPosition.x < RunManager.Call().TravelDistance - 110) 
			{ 
		        RunManager.Call().SpawnPool.Despawn(myTransform); 
			}
		}
	}
}
