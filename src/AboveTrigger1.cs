/*
 * Works like the slot-0 trigger but feeds slot 1 of PlayerController's cube-name cache. A listed
 * cube entering sends slot 1 with the cube's name, and leaving sends slot 1 alone. Call returns
 * the first instance that ran Awake, or null before any has.
 */
using UnityEngine;

public class AboveTrigger1 : MonoBehaviour {

	/// <summary>
	/// Kept apart from the slot-0 trigger's static, so each trigger type keeps its own first
	/// instance.
	/// </summary>
	private static AboveTrigger1 CommunalAboveTrigger1;

	public static AboveTrigger1 Call()
	{
		return CommunalAboveTrigger1;
	}

	void Awake()
	{
		if(CommunalAboveTrigger1 == null)
		{
			CommunalAboveTrigger1 = this;
		}
	}

	/// <summary>
	/// Slot 1 is fixed for every case. The eleven tags must match the set in OnTriggerExit so that
	/// each recorded entry gets a clearing call.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag){
		case "BaseCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "GroundCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "RockfallCube1" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "RockfallCube2" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "ShakeCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "ShakeCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "ShakeCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "TransCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "TransCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "TransCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		case "AddedCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1,other.name);break;
		}
	}

	/// <summary>
	/// Sends slot 1 without a name for the same eleven tags, listed in a different order. The order
	/// has no effect because every case makes the same call.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		switch(other.tag){
		case "BaseCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "AddedCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "GroundCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "RockfallCube1" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "RockfallCube2" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "TransCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "TransCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "TransCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "ShakeCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "ShakeCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		case "ShakeCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (1);break;
		}
	}


}
