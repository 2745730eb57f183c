/*
 * Holds game-wide state in one static instance that survives scene loads: play flags, power-up
 * durations, life and counters that other components read and write directly. Awake seeds the
 * defaults, loads gold and picks the guide state from PlayerPrefs. Pause and Resume switch time
 * scale and touch input by game state. CalculateScore turns the distance and gold label texts into
 * a score, saves records, adds reward gold and starts the end panel's count-up.
 */
using UnityEngine;

public class GameAttribute : MonoBehaviour
{
    public static GameAttribute gameAttribute;

    [HideInInspector]
    public Vector3 playerStartPos = new Vector3(-330f,150f,1750f);

    [HideInInspector]
    public int startNums;

    [HideInInspector]
    public Set_GameSate gameState;

    [HideInInspector]
    public int score;

    [HideInInspector]
    public int Glods;

    [HideInInspector]
    public bool StartBtnBool = true;

    [HideInInspector]
    public int HightScore;

    [HideInInspector]
    public bool isPlaying;

    [HideInInspector]
    public bool pause;

    [HideInInspector]
    public bool invincible;

    [HideInInspector]
    public bool magnetBool;

    [HideInInspector]
    public bool sprintBool;

    [HideInInspector]
    public bool deleyDetect;

    [HideInInspector]
    public int multiplyValue;

    [HideInInspector]
    public float magnetDurationTime;

    [HideInInspector]
    public float shieldDurationTime;

    [HideInInspector]
    public int shieldDurationNum;

    [HideInInspector]
    public float godDurationTime;

    [HideInInspector]
    public float sprintSpeed;

    [HideInInspector]
    public int scenceMark;

    [HideInInspector]
    public float ExpressionFactor;

    /// <summary>
    /// Awake, Reset and BirthReset all copy this into life, so the initializer of 3 on life never
    /// survives Awake.
    /// </summary>
    public float starterLife = 1;

    [HideInInspector]
    public float life = 3;

    public float speed;

    [HideInInspector]
    public int CubeNum;

    [HideInInspector]
    public int NewguideBool;

    [HideInInspector]
    public int GuideState;

    [HideInInspector]
    public int AddCubeName;

    [HideInInspector]
    public int holdNums;

    [HideInInspector]
    public bool MuteBool;
    [HideInInspector]
    public bool ShopBool;
    void Awake()
    {
        gameAttribute = this;
        DontDestroyOnLoad(this);
        startNums = 20;
        score = 0;
        life = starterLife;
        magnetDurationTime = 10;
        shieldDurationTime = 10;
        godDurationTime = 6;
        shieldDurationNum = 1;
        sprintSpeed = 20f;
        CubeNum = 0;
        holdNums = 0;
        GuideState = 1;
        ExpressionFactor = 2;

        MuteBool = true;
        Glods = GameData.LoadGolds();
        // GetInt returns 0 for a missing key, so a first launch takes this branch and, if saved
        // gold is zero, gets 1000. Stored values 1 and 2 also leave NewguideBool at 0, and any
        // other value sets it to 3.
        if (PlayerPrefs.GetInt("NewbieGuide") == 0)
        {
            if (GameData.LoadGolds() == 0)
            {
                // GameController.instace must already be assigned when this Awake runs.
                GameController.instace.AddGlods(1000);
            }
            NewguideBool = 0;
        }
        else if (PlayerPrefs.GetInt("NewbieGuide") == 1 || PlayerPrefs.GetInt("NewbieGuide") == 2)
        {
            NewguideBool = 0;
        }
        else
        {
            NewguideBool = 3;
        }

        pause = false;
        deleyDetect = false;
        invincible = false;
        isPlaying = false;
        sprintBool = false;
        magnetBool = false;

    }





    void Start()
    {
        RandScenceChange();
    }
    public void ActiveShakeCamera() {
        ShakeCamera.Call().isShake = true;
    }
    public void RandScenceChange()
    {
        scenceMark = 1;
    }

    /// <summary>
    /// Acts only from GamePlaying, so a repeated call is ignored. Time.timeScale 0 freezes scaled
    /// time, and touch input stays off until Resume.
    /// </summary>
    public void Pause()
    {
        if (this.gameState == Set_GameSate.GamePlaying)
        {
            Time.timeScale = 0;
            TouchManager.Call().SetActive(false);
            this.gameState = Set_GameSate.GamePause;
        }


    }
    public void Resume()
    {
        if (this.gameState == Set_GameSate.GamePause)
        {
            Time.timeScale = 1;
            TouchManager.Call().SetActive(true);
            this.gameState = Set_GameSate.GamePlaying;
        }

    }
    //计算分数是否为纪录
    public int CalculateHightScore()
    {
        // Uses the same formula as CalculateScore. Distance 100 and gold 50 with factor 2 give
        // 1300; against a saved best of 1500 this returns 200, and at or above the best it returns
        // 0. int.Parse throws on non-numeric label text.
        int distant = 0;
        int runScore;
        int gold = 0;
        distant = int.Parse(GameController.instace.DisLabel.text);
        gold = int.Parse(GameController.instace.StarLabel.text);
        runScore = (int)((distant * 12) + (gold * ExpressionFactor));
        if (runScore < GameData.LoadHScore())
        {
            return GameData.LoadHScore() - runScore;
        }
        else
        {
            return 0;
        }
    }
    //计算分数保存分数
    public void CalculateScore()
    {
        int distant = 0;
        int runScore;

        int gold;
        distant = int.Parse(GameController.instace.DisLabel.text);
        gold= int.Parse(GameController.instace.StarLabel.text);
        runScore = (int)((distant * 12) + (gold * ExpressionFactor));
  
        // The comparison is strict, so tying the record does not save, upload or show the record
        // marker.
        if (runScore > GameData.LoadHScore())
        {
            AudioManager.instance.PlayFxSound("BrokeJilu");
            GameData.SaveHScore(runScore);
            SDKMgr.mInstance.UploadScore(runScore);
            EndPanelEffect.instace.Play();
        }
        // The distance record is kept separately and can rise even when the score record does not.
        if (distant > GameData.LoadHDisScore())
        {
            GameData.SaveHDisScore(distant);
        }

        int rewardGold;
        float getCoefficient;

        // The coefficient depends on collected gold: up to 1000 gives 0.5, and it rises by 0.1 per
        // band to 1.6 above 40000.
        if (gold <= 1000)
        {
            getCoefficient = 0.5f;
        }
        else if (gold > 1000 && gold <= 3000)
        {
            getCoefficient = 0.6f;
        }
        else if (gold > 3000 && gold <= 5000)
        {
            getCoefficient = 0.7f;
        }
        else if (gold > 5000 && gold <= 8000)
        {
            getCoefficient = 0.8f;
        }
        else if (gold > 8000 && gold <= 12000)
        {
            getCoefficient = 0.9f;
        }
        else if (gold > 12000 && gold <= 15000)
        {
            getCoefficient = 1f;
        }
        else if (gold > 15000 && gold <= 18000)
        {
            getCoefficient = 1.1f;
        }
        else if (gold > 18000 && gold <= 20000)
        {
            getCoefficient = 1.2f;
        }
        else if (gold > 20000 && gold <= 25000)
        {
            getCoefficient = 1.3f;
        }
        else if (gold > 25000 && gold <= 30000)
        {
            getCoefficient = 1.4f;
        }
        else if (gold > 30000 && gold <= 40000)
        {
            getCoefficient = 1.5f;
        }
        else
        {
            getCoefficient = 1.6f;
        }


        // gold / 100 is integer division done before the float multiply. Gold 850 gives 8 × 0.5 =
        // 4, gold 999 gives 4.5, which rounds up to 5, and any gold under 100 gives 0.
        rewardGold = Mathf.CeilToInt(gold / 100 * getCoefficient);

        GameController.instace.AddGlods(rewardGold);
        // The arguments map distance, collected gold, reward gold, the stored HightScore
        // preference and this run's score onto TextTween's five counters.
        GameController.instace.EndPanel.gameObject.GetComponent<EndPanelEffect>().TextTween(distant, gold, rewardGold, PlayerPrefs.GetInt("HightScore"), runScore);
    }

    /// <summary>
    /// Restores play values, including score, startNums, CubeNum and ExpressionFactor. It leaves
    /// gameState, Glods, HightScore and the guide fields as they are.
    /// </summary>
    public void Reset()
    {
        startNums = 20;
        score = 0;
        life = starterLife;
        magnetDurationTime = 10;
        shieldDurationTime = 10;
        godDurationTime = 5;
        shieldDurationNum = 1;
        sprintSpeed = 20f;
        CubeNum = 0;
        holdNums = 0;
        ExpressionFactor = 2;
        pause = false;
        deleyDetect = false;
        invincible = false;
        isPlaying = false;
        sprintBool = false;
        magnetBool = false;

    }
    /// <summary>
    /// Keeps score, startNums and CubeNum, clears the flags and durations, then calls RunManager's
    /// changeSpeed.
    /// </summary>
    public void BirthReset() {
        life = starterLife;
        magnetDurationTime = 10;
        shieldDurationTime = 10;
        godDurationTime = 5;
        shieldDurationNum = 1;
        holdNums = 0;
        sprintSpeed = 20f;
        pause = false;
        deleyDetect = false;
        invincible = false;
        isPlaying = false;
        sprintBool = false;
        magnetBool = false;
        RunManager.Call().changeSpeed();
    }

}
