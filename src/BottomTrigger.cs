/*
 * Detects whether the player's feet are on a tagged level cube, and uses that to land or to start
 * a fall. When a listed cube enters, it records the name in slot 3 of PlayerController's cube-name
 * cache. Unless the player is sprinting, it then plays the run clip and zeroes the rigidbody
 * velocity. When a listed cube leaves, it clears slot 3 and asks ImportantCubeNameCacheHandle for
 * a result. If that result is 2 and the player is not sprinting, it sets a downward gravity sized
 * by game speed and plays the fall clip. Call returns the first instance to wake.
 */
using UnityEngine;

public class BottomTrigger : MonoBehaviour {
	
	/// <summary>
	/// Holds the first instance to wake. Later ones do not replace it, and it is null until an
	/// Awake runs.
	/// </summary>
	private static BottomTrigger CommunalBottomTrigger;
	public int TriggerAmount;
	
	public static BottomTrigger Call()
	{
		return CommunalBottomTrigger;
	}
	
	void Awake()
	{
		if(CommunalBottomTrigger == null)
		{
			CommunalBottomTrigger = this;
		}
	}
	
	/// <summary>
	/// All eleven listed tags run the same code and other tags are ignored. A new cube tag needs a
	/// case both here and in OnTriggerExit.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag){
		case "BaseCube" :
			// The cache is updated before the sprint check, so contact is tracked even while
			// sprinting and is current when the sprint ends.
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				// PlayWalk does nothing if the run clip is already playing or the game is over,
				// but the velocity reset below still happens.
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				// Zeroing all three axes stops the fall on touchdown and also clears any
				// horizontal rigidbody velocity.
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);

			}
			break;
		// Rockfall, shake, ground, added and trans cubes land the player the same way as a base
		// cube.
		case "RockfallCube1" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "RockfallCube2" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "ShakeCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "ShakeCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "ShakeCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;

		case "GroundCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "AddedCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		// Trans cubes of all three sizes land the player like the others; the number in the tag
		// changes nothing in this trigger.
		case "TransCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "TransCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;
		case "TransCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3,other.name);
			if(!GameAttribute.gameAttribute.sprintBool)
			{
				PlayerController.instace.GetComponent<AnimatorController>().PlayWalk();
				PlayerController.instace.myRigidbody.velocity = new Vector3(0, 0, 0);
				
			}
			break;

		}

	}
	
	/// <summary>
	/// Each case clears slot 3 first and only then queries the cache, so the query sees the cache
	/// after this exit has been recorded.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		switch(other.tag){
		case "BaseCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			// While sprinting, exits still clear slot 3 but never change gravity or the clip. In
			// CacheTest's method of the same name, a result of 2 means slot 3 and the first entry
			// of slot 2 are both empty.
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				// A speed up to and including 5 gets -160, and any higher speed gets ten times
				// that. For example, speed 5 gives -160 and speed 6 gives -1600.
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				// The fall clip plays once at 4x speed, and the next landing in OnTriggerEnter
				// switches back to run.
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		// Added cubes, and every case after them, repeat the same clear-then-check sequence as
		// BaseCube.
		case "AddedCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "RockfallCube1" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "RockfallCube2" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "TransCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "TransCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "TransCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		// Shake cubes follow the same path; the number in the tag has no effect here.
		case "ShakeCube03" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "ShakeCube05" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
				
			}
			break;
		case "ShakeCube10" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();
			}
			break;
		// Ground cubes get no special handling on exit. The fall still depends only on the cache
		// result and the sprint flag.
		case "GroundCube" :
			PlayerController.instace.ImportantCubeNameCacheUpdate (3);
			
			if(PlayerController.instace.ImportantCubeNameCacheHandle() == 2 && !GameAttribute.gameAttribute.sprintBool)
			{
				if(GameAttribute.gameAttribute.speed <= 5)
				{
					PlayerController.instace.SetGraviTest(-160);
				}
				else
				{
					PlayerController.instace.SetGraviTest(-1600);
				}
				PlayerController.instace.GetComponent<AnimatorController>().PlayDown ();

			}
			break;
		}
	}
}
