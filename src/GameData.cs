/*
 * Stores and reads the game's saved progress through Unity's PlayerPrefs: gold, two best scores,
 * purchase flags for cubes and roles, the selected cube and role, a date string, a play count and
 * three launch counters. Each Save method writes one key, and its Load method reads the same key
 * back, getting PlayerPrefs' default when the key was never written. Purchase flags use the item
 * name itself as the key. getCubeArray and getPlayerArray filter the fixed name lists by those
 * flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static void SaveGlods(int Gold)
    {
        PlayerPrefs.SetInt("Golds", Gold);
    }
    public static int LoadGolds()
    {
        // An absent key reads as 0 here, which is the same result the other int loads get from the
        // one-argument GetInt.
        return PlayerPrefs.GetInt("Golds",0);
    }

    public static void SaveHScore(int hscore)
    {
        PlayerPrefs.SetInt("HightScore",hscore);
    }

    public static int LoadHScore()
    {
        return PlayerPrefs.GetInt("HightScore");
    }

    public static void SaveHDisScore(int hdiscore)
    {
        PlayerPrefs.SetInt("HDistanceScore", hdiscore);
    }
    public static int LoadHDisScore()
    {
        return PlayerPrefs.GetInt("HDistanceScore");
    }

    /// <summary>
    /// The cube name is the key itself, so these flags share one key space with the fixed keys
    /// above and with SaveRoleBuy and SaveSelectPlayer.
    /// </summary>
    public static void SaveCubeBuy(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }

    public static int LoadIsCubeBuyed(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    public static void SaveCurrentUsedCube(string name)
    {
        PlayerPrefs.SetString("currentused", name);
    }

    public static string LoadCurrentUsedCube()
    {
        return PlayerPrefs.GetString("currentused");
    }

    static string[] cubeName = new string[] { "defaultcube", "defaultcube0", "defaultcube01", "defaultcube2", "defaultcube3", "defaultcube4", "defaultcube5", "defaultcube6" };

    /// <summary>
    /// Keeps every name whose flag reads 0, and a name never saved also reads 0. For example, if
    /// only "defaultcube2" holds 1, the result has the other seven names in list order.
    /// </summary>
    public static string[] getCubeArray()
    {
        List<string> temp=new List<string>();
        for (int i = 0; i < cubeName.Length;i++)
        {
            if (LoadIsCubeBuyed(cubeName[i]) == 0)
            {
                temp.Add(cubeName[i]);
            }
        }
        return temp.ToArray();
    }

    static string[] playerName = new string[] { "defaultrole","defaultrole1","defaultrole2","defaultrole3","defaultrole4","defaultrole5" };

    public static void SaveRoleBuy(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }

    public static int LoadIsRoleBuyed(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    public static void SaveCurrentUsedRole(string name)
    {
        PlayerPrefs.SetString("currentroleused", name);
    }

    public static string LoadCurrentUsedRole()
    {
        return PlayerPrefs.GetString("currentroleused");
    }

    public static string[] getPlayerArray()
    {
        List<string> temp = new List<string>();
        // The loop runs over indices 0 to 4, so with six names "defaultrole5" is never examined.
        for (int i = 0; i < 5; i++)
        {
            if (LoadIsRoleBuyed(playerName[i]) == 0)
            {
                temp.Add(playerName[i]);
            }
        }
        return temp.ToArray();
    }

    public static void SaveSelectPlayer(string name, int value)
    {
        PlayerPrefs.SetInt(name, value);
    }

    public static int LoadSelectPlayer(string name)
    {
        return PlayerPrefs.GetInt(name);
    }

    public static void SaveCurrentDate(string date)
    {
        PlayerPrefs.SetString("currentdate", date);
    }

    public static string LoadCurrentDate()
    {
        return PlayerPrefs.GetString("currentdate");
    }

    public static void SavePlayNumber(int playnum)
    {
        PlayerPrefs.SetInt("PlayNumber", playnum);
    }

    public static int LoadPlayNumber()
    {
        return PlayerPrefs.GetInt("PlayNumber");
    }

    public static void SaveFirstNum(int num)
    {
        PlayerPrefs.SetInt("firstNum", num);
    }

    public static void SaveSecondNum(int num)
    {
        PlayerPrefs.SetInt("Second", num);
    }

    public static void SaveThirdNum(int num)
    {
        PlayerPrefs.SetInt("Third", num);
    }

    /// <summary>
    /// Reads any int key by name, such as "firstNum", "Second" or "Third" written by the three
    /// methods above.
    /// </summary>
    public static int GetLauchNum(string name)
    {
        return PlayerPrefs.GetInt(name);
    }
}
