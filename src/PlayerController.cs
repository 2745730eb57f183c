/*
 * Runs the player's vertical physics, power-ups and a small per-row name cache. Awake and Start
 * look up the Rigidbody, child triggers and tool bar, and FixedUpdate pushes GravityValue as a
 * force on every physics step while the game is playing or ready. Magnet, ItemShield/DecHoldNum
 * and God switch effect objects on and off and set shared flags on GameAttribute.gameAttribute.
 * CancleMagnet and CancleGod count their timers down by Time.deltaTime and then undo the power-up.
 * God suspends gravity and forces a magnet, and CancleGod restores gravity and clears that magnet
 * itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the instance that woke last, and other scripts such as RockFall reach the
    /// player through it.
    /// </summary>
    public static PlayerController instace;

    [HideInInspector]
    public bool isGrounded = true;
    [HideInInspector]
    public Rigidbody myRigidbody;
    [HideInInspector]
    public bool MainTriggerIsTrigger;
    [HideInInspector]
    public bool AboveTriggerIsTrigger;
    [HideInInspector]
    public bool FrontTriggerIsTrigger;
    [HideInInspector]
    public bool BottomTriggerIsTrigger;
    /// <summary>
    /// Seconds of magnet left. CancleMagnet counts it down and Reset zeroes it.
    /// </summary>
    [HideInInspector]
    public float timeMagnet;
    [HideInInspector]
    public float timeSheild;
    /// <summary>
    /// Seconds of sprint left. CancleGod counts it down and Reset zeroes it.
    /// </summary>
    [HideInInspector]
    public float timeGod;

    private Transform ToolBar;

    private float lastTime;

    /// <summary>
    /// Vertical force added in every FixedUpdate. A value of 0 means no extra pull, and
    /// setJumpValue sets it to -15.
    /// </summary>
    public float GravityValue;

    public float UpPower;

    /// <summary>
    /// X offset of the FrontTrigger child: 20 at speeds of 5 or less, 27 above that.
    /// </summary>
    public float myLead;
    public GameObject aboveTrigger;
    public GameObject bottomTrigger;
    [HideInInspector]
    public bool isMultiply;

    public Transform myTransform;
    public GameObject speedUpEffect;
    public GameObject MagnetEffect;
    public GameObject ShliedEffect;
    public GameObject rebirthEffect;

    public GameObject MarionetteSpeed;

    public GameObject speedUpEffectBurst;
    public GameObject ShliedEffectBurst;

    public GameObject DieStarEffect;


    private Transform smokeEffect;
    private Transform GreenBoyTra;

    private BottomTrigger BottomTriggerCall;
    private AboveTrigger AboveTriggerCall;

    /// <summary>
    /// Four rows of two slots. Slot 0 holds a row's current name and slot 1 queues the next one.
    /// </summary>
    public string[,] ImportantCubeNameCache;

    public UIAtlas atlsa;
    /// <summary>
    /// CacheScriptInitialize and ScriptInitialize run here, so the cache, myTransform and
    /// myRigidbody exist before any Start method calls in. GravityValue starts at 0, so no force is
    /// applied until something sets it.
    /// </summary>
    private void Awake()
    {
        instace = this;
        GravityValue = 0;
        GreenBoyTra = transform.FindChild("GreenBoy");
        CacheScriptInitialize();
        ScriptInitialize();
    }
    // Use this for initialization
    private void Start()
    {
        lastTime = Time.deltaTime;
        AboveTriggerCall = AboveTrigger.Call();
        BottomTriggerCall = BottomTrigger.Call();
        // The magnet child starts hidden, and Magnet shows it.
        myTransform.FindChild("Magnet").gameObject.SetActive(false);
        ScriptFunctionInitialize();
        // ToolBarPanel is found under the grandparent. ItemShield and DecHoldNum depend on it.
        ToolBar = myTransform.parent.parent.FindChild("ToolBarPanel");
    }

    private void ScriptFunctionInitialize()
    {
        TriggerReset();
    }
    public void Jump()
    {
        // No jumping while sprinting. Velocity is set rather than added, so jump height does not
        // depend on the current fall speed.
        if (!GameAttribute.gameAttribute.sprintBool)
        {
            AudioManager.instance.PlayFxSound("JumpFx");
            myRigidbody.velocity = Vector3.up * UpPower;
        }
    }

    private void ScriptInitialize()
    {
        myTransform = transform;
        myRigidbody = myTransform.GetComponent<Rigidbody>();
        BottomTriggerIsTrigger = false;
        AboveTriggerIsTrigger = false;
        FrontTriggerIsTrigger = false;
    }

    /// <summary>
    /// Both branches give the same gravity and up power and differ only in lead. For example, speed
    /// 6 gives myLead 27, which moves FrontTrigger to (27, 0, 0).
    /// </summary>
    public void setJumpValue(float speed)
    {
        if (speed <= 5)
        {
            GravityValue = -15;
            UpPower = 7;
            myLead = 20;

        }
        else
        {
            GravityValue = -15;
            UpPower = 7;
            myLead = 27;

        }
        myTransform.Find("FrontTrigger").localPosition = new Vector3(myLead, 0, 0);
    }

    public void SetGraviTest(float gravity)
    {
        GravityValue = gravity;
    }

    public void setPlayerActive(bool active)
    {
        // Turning on re-enables the four child BoxColliders and restarts gravity. Turning off
        // disables them, hides the effects, and zeroes both gravity and velocity so the body hangs
        // in place.
        if (active)
        {
            myTransform.Find("FrontTrigger").GetComponent<BoxCollider>().enabled = true;
            myTransform.Find("AboveTrigger").GetComponent<BoxCollider>().enabled = true;
            myTransform.Find("AboveTrigger1").GetComponent<BoxCollider>().enabled = true;
            myTransform.Find("BottomTrigger").GetComponent<BoxCollider>().enabled = true;
            DieStarEffect.SetActive(false);
            StartGravity();

        }
        else
        {
            myTransform.Find("FrontTrigger").GetComponent<BoxCollider>().enabled = false;
            myTransform.Find("AboveTrigger").GetComponent<BoxCollider>().enabled = false;
            myTransform.Find("AboveTrigger1").GetComponent<BoxCollider>().enabled = false;
            myTransform.Find("BottomTrigger").GetComponent<BoxCollider>().enabled = false;
            ClosePlayerEffect();
            SetGravityValue(false);
            myRigidbody.velocity = new Vector3(0, 0, 0);
        }
    }

    public void ClosePlayerEffect()
    {
        speedUpEffect.SetActive(false);
        MagnetEffect.SetActive(false);
        ShliedEffect.SetActive(false);
        rebirthEffect.SetActive(false);
        MarionetteSpeed.SetActive(false);
        speedUpEffectBurst.SetActive(false);
        ShliedEffectBurst.SetActive(false);
    }

    public void CleanCubeCache()
    {
        // The bound of 4 matches the row count allocated in CacheScriptInitialize.
        for (int i = 0; i < 4; i++)
        {
            ImportantCubeNameCache[i, 0] = null;
            ImportantCubeNameCache[i, 1] = null;
        }
    }

    public void Magnet(float time)
    {
        // Ignored while a magnet is already on, so a second pickup does not extend the time.
        // During a sprint the button effect and visual are skipped, but the magnet child and flag
        // still switch on.
        if (!GameAttribute.gameAttribute.magnetBool)
        {
            // StopCoroutine with a string only stops coroutines started by a string, which is why
            // CancleMagnet is started by name.
            StopCoroutine("CancleMagnet");
            if (!GameAttribute.gameAttribute.sprintBool)
            {
                ToolBarControll.instace.StartButtonEffect((int)time);
                MagnetEffect.SetActive(true);
            }
            myTransform.FindChild("Magnet").gameObject.SetActive(true);
            GameAttribute.gameAttribute.magnetBool = true;
            timeMagnet = time;
            StartCoroutine("CancleMagnet");
        }
    }

    IEnumerator CancleMagnet()
    {
        while (timeMagnet > 0)
        {
            timeMagnet -= 1 * Time.deltaTime;
            yield return 0;
        }
        // If a sprint is running when the timer ends, the magnet stays on, and CancleGod clears it
        // when the sprint finishes.
        if (!GameAttribute.gameAttribute.sprintBool)
        {
            myTransform.FindChild("Magnet").gameObject.SetActive(false);
            MagnetEffect.SetActive(false);
            GameAttribute.gameAttribute.magnetBool = false;
        }
    }

    public void ItemShield(int holdNum)
    {
        // While already shielded, a new pickup keeps the current holdNums. The tool bar is
        // refreshed either way.
        if (!GameAttribute.gameAttribute.invincible)
        {
            GameAttribute.gameAttribute.holdNums = holdNum;
            GameAttribute.gameAttribute.invincible = true;
            ShliedEffect.gameObject.SetActive(true);
        }
        ToolBar.gameObject.GetComponent<ToolBarControll>().shlied(GameAttribute.gameAttribute.holdNums);
    }

    public void DecHoldNum()
    {
        // Each hit while shielded costs one hold, and hits are ignored during a sprint. For
        // example, with holdNum 2 the second hit brings holdNums to 0, which ends invincibility
        // and plays the 0.5 s burst.
        if (!GameAttribute.gameAttribute.sprintBool)
        {


            GameAttribute.gameAttribute.holdNums--;
            ToolBar.gameObject.GetComponent<ToolBarControll>().shlied(GameAttribute.gameAttribute.holdNums);
            if (GameAttribute.gameAttribute.holdNums <= 0)
            {
                GameAttribute.gameAttribute.invincible = false;
                ShliedEffect.gameObject.SetActive(false);
                StopCoroutine(ShliedBurst());
                StartCoroutine(ShliedBurst());
            }
        }
    }

    IEnumerator ShliedBurst()
    {
        ShliedEffectBurst.SetActive(true);
        ShliedEffectBurst.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.5f);
        ShliedEffectBurst.GetComponent<ParticleSystem>().Stop();
        ShliedEffectBurst.SetActive(false);
    }


    public void setGreenBoy(bool active)
    {
        GreenBoyTra.gameObject.SetActive(active);
        // The death star only follows GreenBoy's visibility in the GameOver state.
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver)
        {
            if (active)
            {
                DieStarEffect.SetActive(true);
            }
            else
            {
                DieStarEffect.SetActive(false);
            }
        }
    }
    public void God(float time)
    {
        // Ignored while already sprinting. Gravity and velocity are zeroed before StartPlayerFly,
        // so physics does not fight the position tweens.
        if (!GameAttribute.gameAttribute.sprintBool)
        {
            speedUpEffect.SetActive(true);
            MarionetteSpeed.SetActive(true);
            RunManager.Call().jiasuEffect.SetActive(true);
            StopCoroutine("CancleGod");
            SetGravityValue(false);
            ToolBarControll.instace.StartGodButtonEffect();
            GetComponent<AnimatorController>().PlayFly();
            myRigidbody.velocity = new Vector3(0, 0, 0);
            // CancleGod later restores speed through RunManager.changeSpeed.
            GameAttribute.gameAttribute.speed = GameAttribute.gameAttribute.sprintSpeed;
            timeGod = time;
            GameAttribute.gameAttribute.sprintBool = true;


            StartPlayerFly();

            // sprintBool is already true at this point, so Magnet skips the tool bar effect and
            // visual. If a magnet is already running, this call does nothing.
            Magnet(GameAttribute.gameAttribute.magnetDurationTime - 4);

            StartCoroutine(CancleGod());
        }
    }
    IEnumerator CancleGod()
    {
        while (timeGod > 0)
        {
            timeGod -= 1 * Time.deltaTime;
            yield return 0;
        }
        // SetUpdate(true) makes the tween ignore timeScale, and the 0.5 s wait matches its length.
        myTransform.DOMoveX(-0.916f, 0.5f).SetEase(Ease.Linear).SetUpdate(true);
        yield return new WaitForSeconds(0.5f);
        StartGravity();
        speedUpEffect.SetActive(false);
        GameAttribute.gameAttribute.sprintBool = false;
        GetComponent<AnimatorController>().PlayDown();
        RunManager.Call().changeSpeed();
        // MarionetteSpeed and jiasuEffect stay on if the speed after changeSpeed is 5 or more.
        if (GameAttribute.gameAttribute.speed < 5)
        {
            instace.MarionetteSpeed.SetActive(false);
            RunManager.Call().jiasuEffect.SetActive(false);
        }
        RunManager.Call().GodCloseMapRefresh();
        // Clears the magnet that CancleMagnet leaves on during a sprint.
        myTransform.FindChild("Magnet").gameObject.SetActive(false);
        ToolBarControll.instace.ResetMangetButtonEffect();
        MagnetEffect.SetActive(false);
        GameAttribute.gameAttribute.magnetBool = false;
        CleanCubeCache();
        speedUpEffectBurst.SetActive(true);
        speedUpEffectBurst.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.2f);
        speedUpEffectBurst.GetComponent<ParticleSystem>().Stop();
        speedUpEffectBurst.SetActive(false);
    }
    private void StartPlayerFly()
    {
        // Both DOMove tweens work in world space and run linearly for 1 s, lifting the player to y
        // 0.277 and x -0.5.
        myTransform.DOMoveY(0.277f, 1f).SetEase(Ease.Linear).SetUpdate(true);
        myTransform.DOMoveX(-0.5f, 1f).SetEase(Ease.Linear).SetUpdate(true);
    }
    public void StartGravity()
    {
        StopCoroutine(addGravityValue());
        StartCoroutine(addGravityValue());
    }

    public void SetGravityValue(bool onoff)
    {
        // Passing true does not set GravityValue here; it hands the choice to
        // RunManager.changeSpeed. Passing false zeroes it.
        if (onoff)
        {
            RunManager.Call().changeSpeed();
        }
        else
        {
            GravityValue = 0;
        }
    }
    private IEnumerator addGravityValue()
    {
        // Zeroes gravity first and ends by handing control to RunManager.changeSpeed through
        // SetGravityValue(true).
        SetGravityValue(false);
        while (GravityValue <= -50)
        {
            GravityValue -= 0.5f * Time.deltaTime;
            yield return 0;
        }
        SetGravityValue(true);
    }

    void Update()
    {
        // 测试重新开始
        if (Input.GetKeyDown(KeyCode.A))
        {
            GameController.instace.ChangeGameScence();
        }
        // While walking during play, this spawns a smoke puff at most once every 1.5 s.
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying && GetComponent<AnimatorController>().isWalk && Time.time - lastTime > 1.5f)
        {
            lastTime = Time.time;
            StopCoroutine(createSmokeEffect());
            StartCoroutine(createSmokeEffect());
        }
    }

    IEnumerator createSmokeEffect()
    {
        // Spawns "jiasu" from the pool 0.1 to the left of and below the player, and returns it
        // after 1 s.
        smokeEffect = RunManager.Call().SpawnPool.Spawn("jiasu");
        smokeEffect.position = new Vector3(myTransform.position.x - 0.1f, myTransform.position.y - 0.1f, myTransform.position.z);
        yield return new WaitForSeconds(1f);
        RunManager.Call().SpawnPool.Despawn(smokeEffect);
    }

    // 物理碰撞游戏结束
    void OnTriggerEnter(Collider col)
    {
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
        {
            // The BottomFence ends the game with code 2, while a rock hit in RockFall uses 1.
            if (col.gameObject.name == "BottomFence")
            {
                AudioManager.instance.PlayFxSound("DieDown");
                GameController.instace.GameOver(2);
            }
        }
    }

    void FixedUpdate()
    {
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying || GameAttribute.gameAttribute.gameState == Set_GameSate.Ready)
        {
            // The force is applied every physics step, so -15 acts as a constant extra downward
            // push.
            myRigidbody.AddForce(new Vector3(0, GravityValue, 0));
        }
    }

    public void TriggerReset()
    {
        myTransform.Find("FrontTrigger").localPosition = new Vector3(myLead, 0, 0);
    }
    public void Reset()
    {
        // Coroutines are stopped first, so CancleMagnet and CancleGod cannot change state after
        // the reset.
        StopAllCoroutines();
        myTransform.localPosition = GameAttribute.gameAttribute.playerStartPos;
        myTransform.FindChild("Magnet").gameObject.SetActive(false);
        CleanCubeCache();
        timeMagnet = 0;
        timeSheild = 0;
        timeGod = 0;
        GameAttribute.gameAttribute.holdNums = 0;
        speedUpEffect.SetActive(false);
        MagnetEffect.SetActive(false);
        ShliedEffect.SetActive(false);
    }


    private void CacheScriptInitialize()
    {
        ImportantCubeNameCache = new string[4, 2];
    }

    public void ImportantCubeNameCacheChange(string name)
    {
        // Clears both slots of every row whose slot 0 equals name. A null name therefore clears
        // every row whose slot 0 is empty, including any queued slot 1.
        for (int j = 0; j < 4; j++)
        {
            for (int k = 1; k >= 0; k--)
            {
                if (name == ImportantCubeNameCache[j, 0])
                {
                    ImportantCubeNameCache[j, k] = null;
                }
            }
        }
    }

    /// <summary>
    /// 该处初始化整理的隐形物体的缓存
    /// </summary>
    /// <param name="number">第几个物体加到缓存中.</param>
    /// <param name="name">隐形物体名.</param>
    public void ImportantCubeNameCacheUpdate(int number, string name = null)
    {
        // number must be 0 to 3. Trace for an empty row: "A" gives [A, null], then "B" gives [A,
        // B], then "C" overwrites to [A, C]. A null name then promotes the queue to [C, null], and
        // a second null gives [null, null].
        if (name != null)
        {
            if (ImportantCubeNameCache[number, 0] == null)
            {
                ImportantCubeNameCache[number, 0] = name;
            }
            else
            {
                ImportantCubeNameCache[number, 1] = name;
            }
        }
        else
        {
            if (ImportantCubeNameCache[number, 1] != null)
            {
                ImportantCubeNameCache[number, 0] = ImportantCubeNameCache[number, 1];
                ImportantCubeNameCache[number, 1] = null;
            }
            else
            {
                ImportantCubeNameCache[number, 0] = null;
            }
        }
    }

    public int ImportantCubeNameCacheHandle()
    {
        // The checks are tested in order, so a fully empty cache returns 2. The method returns 1
        // when rows 0 and 1 have no current name but rows 2 and 3 do, and 0 otherwise.
        if (ImportantCubeNameCache[3, 0] == null && ImportantCubeNameCache[3, 1] == null && ImportantCubeNameCache[2, 0] == null)
        {
            return 2;
        }
        if (ImportantCubeNameCache[0, 0] == null && ImportantCubeNameCache[1, 0] == null && ImportantCubeNameCache[3, 0] != null && ImportantCubeNameCache[2, 0] != null)
        {
            return 1;
        }
        return 0;
    }
}
