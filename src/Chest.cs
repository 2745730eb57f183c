/*
 * Runs a reward chest. Opening it swaps the closed box for the open one and waits. A full-screen
 * sprite then flashes and fades out while the chest hides, and a panel shows a randomly chosen
 * skin. The award is picked in two steps: first a kind (cube skin or player skin), then an index
 * into that kind's name list from GameData. setAwardSkin turns the name into an icon and a skin
 * number. ImmeTrial hands that kind and number to GameController for a trial run, then resets the
 * chest for the next opening.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chest : MonoBehaviour
{
    public GameObject ChestObj;
    public GameObject ShowPanelObj;
    public UISprite awardSprite;

    int ranAwardValue;     //随机的奖励值
    int ranAwardType;      //随机的奖励类型
    /// <summary>
    /// Skin number set by setAwardSkin from the chosen name; it stays 0 after initChest when the
    /// name has no matching case.
    /// </summary>
    int awardSkinValue;    //奖励皮肤值

    public GameObject BoxOpen1;
    public UISprite sharkSceen;
    /// <summary>
    /// Seconds the fade overlay keeps running; ScenceChange counts it down, and ShowPanel sets it
    /// to 1 before each fade.
    /// </summary>
    float ScenceChangeTime;

    public GameObject BoxOpenBegin;
    public GameObject BoxOpenAfter;

    // Use this for initialization
    void Start()
    {
        initChest();
    }

    /// <summary>
    /// Returns the chest to its closed state; also called after a trial so the chest can be opened
    /// again.
    /// </summary>
    public void initChest()
    {
        ranAwardValue = 0;
        ranAwardType = 0;
        awardSkinValue = 0;
        ScenceChangeTime = 0.5f;
        ShowPanelObj.SetActive(false);
        ChestObj.SetActive(true);

        BoxOpen1.SetActive(false);
        BoxOpenBegin.SetActive(true);
        BoxOpenAfter.SetActive(false);
    }

    void RanAwardType()
    {
        // The int overload excludes 10, so 0 to 6 is 7 of 10 values: a cube skin 70% of the time,
        // a player skin 30%.
        int rannum = Random.Range(0, 10);
        if (rannum <= 6)
        {
            ranAwardType = 0;
        }
        else
        {
            ranAwardType = 1;
        }

        // Empty lists override the roll; the player check comes last, so with both lists empty the
        // result is 0.
        if(GameData.getCubeArray().Length<=0)
        {
            ranAwardType = 1;
        }
        if (GameData.getPlayerArray().Length <= 0)
        {
            ranAwardType = 0;
        }
    }

    void RanAwardValue(int awardType)
    {
        if(awardType==0)
        {
            // The upper bound is exclusive, so the index stays within a non-empty array.
            ranAwardValue = Random.Range(0, GameData.getCubeArray().Length);
        }
        else if(awardType==1)
        {
            ranAwardValue = Random.Range(0, GameData.getPlayerArray().Length);
        }
    }

    /// <summary>
    /// 场景渐变 
    /// ScenceChange Func
    /// </summary>
    System.Collections.IEnumerator ScenceChange()
    {
        // Alpha drops 0.04 per frame and reaches 0 after 25 frames, while the loop itself lasts
        // ScenceChangeTime seconds of game time; the sprite is deactivated only at the end.
        while (ScenceChangeTime > 0)
        {
            ScenceChangeTime -= 1.0f * Time.deltaTime;
            if (sharkSceen.alpha > 0)
            {
                sharkSceen.alpha -= 0.04f;
            }
            else
            {
                sharkSceen.alpha = 0;
            }
            yield return 0;
        }
        sharkSceen.gameObject.SetActive(false);
    }

    /// <summary>
    /// 开启宝箱
    /// OpenChest func
    /// </summary>
    public void OpenChest()
    {
        AudioManager.instance.PlayFxSound("buttonfx");
        StartCoroutine(ShowPanel());

    }
    System.Collections.IEnumerator ShowPanel()
    {
        BoxOpenBegin.SetActive(false);
        BoxOpenAfter.SetActive(true);
        // Timeline: the box opens at once, the flash starts and the chest hides at 1.5 s, and the
        // sound, panel and award come at 2 s.
        yield return new WaitForSeconds(1.5f);
        ScenceChangeTime = 1.0f;
        // Stops a fade still running from an earlier opening; the stop by name matches because the
        // coroutine is started by name below.
        StopCoroutine("ScenceChange");
        sharkSceen.gameObject.SetActive(true);
        sharkSceen.alpha = 1;
        StartCoroutine("ScenceChange");
        ChestObj.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlayFxSound("OpenBox");
        ShowPanelObj.SetActive(true);
        // The type must be chosen first, since the value range depends on which list it indexes.
        RanAwardType();
        RanAwardValue(ranAwardType);
        setAwardSkin(ranAwardType, ranAwardValue);
    }




    /// <summary>
    /// 设置奖励皮肤
    /// set award skin func
    /// </summary>
    public void setAwardSkin(int type, int value)
    {
        string iconName = null;
        if (type==0)
        {
            string sprName = GameData.getCubeArray()[value];
            awardSprite.transform.localPosition = new Vector3(0, 0, 0);
            awardSprite.width = 120;
            awardSprite.height = 106;
            // Position and size are already applied when the name is null; only the icon change is
            // skipped.
            if (sprName == null)
                return;
            switch (sprName)
            {
                // Each known cube name maps to an icon and skin number with the same digit, e.g.
                // defaultcube1 gives AddCube4 and 4; unknown names keep the previous icon and
                // number.
                case "defaultcube0": iconName = "AddCube2"; awardSkinValue = 2;  break;
                case "defaultcube01": iconName = "AddCube3"; awardSkinValue = 3;  break;
                case "defaultcube1": iconName = "AddCube4"; awardSkinValue = 4;  break;
                case "defaultcube2": iconName = "AddCube5"; awardSkinValue = 5;  break;
                case "defaultcube3": iconName = "AddCube6"; awardSkinValue = 6;  break;
                case "defaultcube4": iconName = "AddCube7"; awardSkinValue = 7;  break;
                case "defaultcube5": iconName = "AddCube8"; awardSkinValue = 8;  break;
                
                default:
                    break;
            }
        }
        if (type == 1)
        {
            string sprName = GameData.getPlayerArray()[value];
            awardSprite.transform.localPosition = new Vector3(-30, 25, 0);
            awardSprite.width = awardSprite.height = 240;
            if (sprName == null)
                return;
            switch (sprName)
            {
                // Player skins use a number one below the icon digit: defaultrole2 gives Player3
                // and 2.
                case "defaultrole1": iconName = "Player2"; awardSkinValue = 1;  break;
                case "defaultrole2": iconName = "Player3"; awardSkinValue = 2;  break;
                case "defaultrole3": iconName = "Player4"; awardSkinValue = 3;  break;
                case "defaultrole4": iconName = "Player5"; awardSkinValue = 4;  break;
                default:
                    break;
            }
        }
        
        if (iconName != null)
            awardSprite.GetComponent<UISprite>().spriteName = iconName;
    }

    /// <summary>
    /// Immes the trial.
    /// </summary>
    public void ImmeTrial()
    {
        AudioManager.instance.PlayFxSound("buttonfx");
        // Passes the type and skin number chosen at the last opening; if no known name matched,
        // the skin number is the 0 from initChest.
        GameController.instace.TrialGame(ranAwardType, awardSkinValue);
        initChest();
    }
}
