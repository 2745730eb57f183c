/*
 * Builds a recycling strip of 14 touch groups, each with 8 press cells, and turns taps into cubes.
 * Groups sit 90 units apart, so the strip spans 1260. FixedUpdate moves the group left behind
 * RunManager's travel distance to the far end, and ResurrectionTouchGroupRefresh moves groups back
 * around the same ring. A press first raycasts for a star to shake; only on an empty spot does it
 * spawn a pooled cube, with a short creation effect when NewguideBool is 3.
 */
using UnityEngine;
using System.Collections;

public class TouchManager : MonoBehaviour {
	
	public Transform myTransform;

	private static TouchManager CommunalTouchManager;
	public Transform addEffect;

	private RunManager RunManagerCall;

	private Transform[] TouchGroup;
	public int TouchGroupMin;
	public float TouchGroupMoveTimes;
	
	public Camera myCamera;
	private RaycastHit myRaycastHit;
	private Ray myRay;

    public GameObject mapView;
	public static TouchManager Call () {
		return CommunalTouchManager;
	}
	
	void Awake () {	
		// Only the first instance becomes the one Call returns, but Awake still sets up every
		// instance.
		if (CommunalTouchManager == null) {
			CommunalTouchManager = this;
		}
		ScriptInitialize ();
		TouchEventListenerCreate();
	}

	
	void Start() {

		RunManagerCall = RunManager.Call ();
      
		// After caching RunManager the object starts hidden until SetActive turns it on.
		gameObject.SetActive (false);
	}

    public void SetActive(bool active){
        gameObject.SetActive  (active);
    }

	void ScriptInitialize () {
		myTransform = transform;
		TouchGroup = new Transform[14];
		for (int i = 0; i < 14; i++) {
			// Children TouchGroup00 to TouchGroup13 must exist, each holding Touch0 to Touch7.
			TouchGroup [i] = myTransform.Find ("TouchGroup" + i.ToString ("D2"));
		}
		TouchGroupMin = 0;
		TouchGroupMoveTimes = 0;
	}

	void FixedUpdate () {
		// Example: a group at x = 0 with TravelDistance 46 gives -46 < -45, so it jumps to 1260
		// and TouchGroupMin becomes 1 (13 wraps to 0); at most one group moves per step.
		if (TouchGroup [TouchGroupMin].localPosition.x - RunManagerCall.TravelDistance < -45) {
			TouchGroup [TouchGroupMin].localPosition += new Vector3 (1260f, 0, 0);
			TouchGroupMin = (TouchGroupMin < 13) ? TouchGroupMin + 1
				: 0;
		}
	}
	public void ResurrectionTouchGroupRefresh () {
		int lastTouchGroupID = 0;
		// Undoes six recycles: with TouchGroupMin 2, groups 1, 0, 13, 12, 11 and 10 move back 1260
		// and TouchGroupMin ends at 10.
		for (int i = 0; i < 6; i++) {
			lastTouchGroupID = (TouchGroupMin > 0) ? TouchGroupMin - 1 
				: 13;
			TouchGroup[lastTouchGroupID].localPosition -= new Vector3 (1260f, 0, 0);
			TouchGroupMin = lastTouchGroupID;
		}
	}
	public void TouchGroupReset () {
		for (int i = 0; i < 14; i++) {
			TouchGroup [i].localPosition = new Vector3 (90 * i, 0, 0);
		}
		TouchGroupMin = 0;
	}

	void TouchEventListenerCreate () {
		Transform TouchGroupObj;
		GameObject TouchObj;
		
		for (int i = 0; i < 14; i++) {
			TouchGroupObj = myTransform.Find ("TouchGroup" + i.ToString ("D2"));
			
			for (int j = 0; j < 8; j++) {
				TouchObj = TouchGroupObj.Find ("Touch" + j.ToString ()).gameObject;
				UIEventListener.Get (TouchObj).onPress = TouchOnPress;
			}
		}
	}
	
	void TouchOnPress (GameObject touch,bool onPress) {
		if (onPress) {
			// The ray starts 0.1 units into the cell and reaches 0.44 forward; any hit without a
			// star tag does nothing, so only an empty cell gets a cube.
			Vector3 touchRayPosition = touch.transform.position + new Vector3 (0.1f, 0.1f, 0);
			if (Physics.Raycast (touchRayPosition, Vector3.forward, out myRaycastHit, 0.44f)) {
				if (myRaycastHit.collider.tag == "Star" || myRaycastHit.collider.tag == "SuperStar") {
					AudioManager.instance.PlayFxSound("ClickStar");
					myRaycastHit.collider.GetComponent<Cube>().StarShake ();
				}
			} else {
				// Adding the group's offset turns the cell's local position into a position along
				// the strip.
				CreateCube (touch.transform.localPosition + touch.transform.parent.localPosition);
				AudioManager.instance.PlayFxSound("02-D3");
			}
		}
	}

	public void CreateCube (Vector3 position) {
		AudioManager.instance.PlayFxSound("buttonfx");
		Transform newCube = RunManagerCall.SpawnPool.Spawn ("BaseCube");
		newCube.tag = "AddedCube";
		// Index example: position (180, 270) gives 2 * 8 + 3 = 19, plus DepthCountPast.
		newCube.GetComponent<Cube>().setCubeType(newCube.tag, GameAttribute.gameAttribute.AddCubeName, (int)((position.x / 90)) * 8 + (int)(position.y / 90) + RunManagerCall.DepthCountPast);
		newCube.localPosition = new Vector3(position.x,position.y,position.z);
		newCube.gameObject.SetActive (true);
		if (GameAttribute.gameAttribute.NewguideBool == 3) {
			StopCoroutine ("InitEffect");
			StartCoroutine (InitEffect (position));
			// CubeNum counts only cubes created while NewguideBool is 3.
			GameAttribute.gameAttribute.CubeNum++;
		}
	}
    private System.Collections.IEnumerator InitEffect(Vector3 position)
    {
        // Each run keeps its own effect, so a second cube within 0.2 s does not take over the first's.
        Transform createEffect = RunManager.Call().SpawnPool.Spawn("CubeCreate");
        //效果
        setCubeEffect(createEffect, "CubeCreate" + GameAttribute.gameAttribute.AddCubeName);
        // The effect sits 35 and 45 units off the cube's position.
        createEffect.transform.localPosition = new Vector3(position.x + 35, position.y + 45, position.z);
        createEffect.FindChild("CubeCreate" + GameAttribute.gameAttribute.AddCubeName).GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.2f);
        if (createEffect.name == "CubeCreate")
        {
            createEffect.FindChild("CubeCreate" + GameAttribute.gameAttribute.AddCubeName).GetComponent<ParticleSystem>().Stop();
            RunManager.Call().SpawnPool.Despawn(createEffect);
        }
    }
	
    //设置特效
    private void setCubeEffect(Transform effectObj, string effectName)
    {
        // Hides whichever of CubeCreate1 to CubeCreate8 is showing, so only the named child stays
        // visible; all eight children must exist.
        for (int i = 1; i <= 8; i++)
        {
            //如果颜色数值是对应正确的话
            if (effectObj.FindChild("CubeCreate" + i).gameObject.activeSelf)
            {
                //休眠组件
                effectObj.FindChild("CubeCreate" + i).gameObject.SetActive(false);
            }

        }
        //显示组件
        effectObj.FindChild(effectName).gameObject.SetActive(true);
    }

}
