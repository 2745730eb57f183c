/*
 * Writes renderQueue into the renderer's shared material every frame, in the editor too, so every
 * object sharing that material is affected; runOnlyOnce stops it after its first play-mode run.
 */
using UnityEngine;

// Script to tweak drawing order of UI object.
[ExecuteInEditMode]
public class UIRenderQueue : MonoBehaviour {

    public int renderQueue = 3000;
	public bool runOnlyOnce = false;
	
	void Start() {
		
		Update();
	}
	
	//用于设置sharedMaterial渲染位置
	void Update() {
        if (this.GetComponent<Renderer>() != null && this.GetComponent<Renderer>().sharedMaterial != null)
            this.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
		if(runOnlyOnce && Application.isPlaying)
			this.enabled = false;
	}

}
