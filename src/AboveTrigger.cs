/*
 * Reports which tagged level cubes overlap this trigger to PlayerController, using slot 0 of its
 * cube-name cache. Entering sends slot 0 with the cube's name, and leaving sends slot 0 alone, so
 * every recorded entry is followed by a clearing call. Call hands out the first instance that ran
 * Awake.
 */
using UnityEngine;

public class AboveTrigger : MonoBehaviour {

	/// <summary>
	/// Holds the first instance to wake. Later instances leave it unchanged, and it stays null
	/// until one Awake has run.
	/// </summary>
	private static AboveTrigger CommunalAboveTrigger;

	public static AboveTrigger Call()
	{
		return CommunalAboveTrigger;
	}

	void Awake()
	{
		if(CommunalAboveTrigger == null)
		{
			CommunalAboveTrigger = this;
		}
	}

	/// <summary>
	/// All eleven listed tags take the same branch, and a collider with any other tag is ignored. A
	/// new cube tag added here also needs its case in OnTriggerExit, or the slot is filled but
	/// never cleared.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag){
					  case "BaseCube" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "GroundCube" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "RockfallCube1" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "RockfallCube2" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "ShakeCube03" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "ShakeCube05" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "ShakeCube10" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "TransCube03" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "TransCube05" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "TransCube10" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
					  case "AddedCube" :
						PlayerController.instace.ImportantCubeNameCacheUpdate (0,other.name);break;
		}
	}

	/// <summary>
	/// Passes only slot 0 and no name, so the exit call carries no record of which cube left.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		switch(other.tag){
		case "BaseCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "AddedCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "GroundCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "RockfallCube1" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "RockfallCube2" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "TransCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "TransCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "TransCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "ShakeCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "ShakeCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		case "ShakeCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (0);break;
		}
	}


}
