/*
 * Keeps, for each of four trigger slots, the names of up to two overlapping cubes, and classifies
 * the player's footing from them. Rows 0 to 3 match the slot numbers the triggers pass. Column 0
 * holds the current cube and column 1 a cube that entered while column 0 was full.
 */
using UnityEngine;

public class CacheTest : MonoBehaviour {

	public string[,] ImportantCubeNameCache;
	
	private static CacheTest CommunalCacheTest;
	
	public static CacheTest Call()
	{
		return CommunalCacheTest;
	}
	
	void Awake()
	{
		if(CommunalCacheTest == null)
		{
			CommunalCacheTest = this;
		}
		ScriptInitialize();
	}
	
	private void ScriptInitialize()
	{
		ImportantCubeNameCache = new string [4,2];
	}
	
	/// <summary>
	/// Clears the whole row of the first slot whose column 0 holds this name. Column 1 is never
	/// searched.
	/// </summary>
	public void ImportantCubeNameCacheChange(string name)
	{
		for (int i = 0; i < 4; i++) {
			if (name == ImportantCubeNameCache[i,0]) {
				ImportantCubeNameCache[i,0] = null;
				ImportantCubeNameCache[i,1] = null;
				break;
			}
		}
	}
	
	/// <summary>
	/// Exits are counted, not matched by name: a call with no name moves column 1 into column 0,
	/// whichever cube left. For example, entering A and then B gives [A, B]; one exit gives [B,
	/// null] and a second gives [null, null]. A third name while both columns are full overwrites
	/// column 1.
	/// </summary>
	public void ImportantCubeNameCacheUpdate(int number, string name = null)
	{
		if(name != null)
		{
			if(ImportantCubeNameCache[number,0] == null)
			{
				ImportantCubeNameCache[number,0] = name;
			}
			else
			{
				ImportantCubeNameCache[number,1] = name;
			}
		}else
		{
			if(ImportantCubeNameCache[number,1] != null)
			{
				ImportantCubeNameCache[number,0] = ImportantCubeNameCache[number,1];
				ImportantCubeNameCache[number,1] = null;
			}else{
				ImportantCubeNameCache[number,0] = null;
			}
		}
	}
	
	public int ImportantCubeNameCacheHandle()
	{
		// Rows 0 and 1 matter only for the result 1. Apart from row 3, only column 0 of each row
		// is read.
		if(ImportantCubeNameCache[3,0] == null && ImportantCubeNameCache[3,1] == null && ImportantCubeNameCache[2,0] == null)
		{
			Debug.Log ("下跳");
			return 2; // 地面在角色行进下方
		}
		else if(ImportantCubeNameCache[0,0] == null && ImportantCubeNameCache[1,0] == null && ImportantCubeNameCache[3,0] != null && ImportantCubeNameCache[2,0] != null)
		{
			Debug.Log ("上跳");
			return 1; // 方块在角色头上
		}else
		{
			Debug.Log ("无");
			return 0; // 角色行进下方有地面
		}
	}
}
