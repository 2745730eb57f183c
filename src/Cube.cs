/*
 * Drives one pooled tile or pickup in the runner. setCubeType picks a type, collider mode, hit
 * points and sprite from the object's tag, and initData starts the timed behaviours some tags need
 * (shake-hide, disappear, falling rocks). When the player collects it, CubeGet despawns it, plays
 * a particle and applies the score or power-up; LoseLife takes hits for breakable blocks. Objects
 * come from and return to RunManager's SpawnPool, so Reset clears coroutines, invokes and flags
 * before reuse. Update despawns any cube 110 units behind the travel distance and resets it
 * whenever the game is neither playing nor paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cube hold a lot Cube information
/// </summary>
public class Cube : MonoBehaviour
{

    public enum TypeCube
    {
        Obstacle,
        Star,
        SuperStar,
        Magnet,
        Shield,
        God
    }



    /*******public para********/
    #region
    protected string CubeName = string.Empty;      // the name of the Cube   

    public GameObject AdditiveBlock;    // influence other Cubes

    private Transform myTransform;      // Cube's transform
    private BoxCollider myCollider;     // Cube's collider
    public UISprite mySprite;      // Cube's sprite

    private Transform myParticle;       // star's effect

    // get effect GameObject
    public GameObject RockPrefab;

    // only Missile use
    public GameObject MapView;


    private Transform Particle;


    // Item Effect
    public GameObject ItemEffect;

    public GameObject StarEffect;

    private string iconName;
    /***********************/
    #endregion


    /// <summary>
    /// Cube's life
    /// </summary>
    #region
    private int HP = 3;

    /// <summary>
    /// Overwritten by every Awake, so it points at the most recently created cube.
    /// </summary>
    public static Cube instance;        // 单例
    #endregion


    /// <summary>
    /// other para
    /// </summary>
    #region
    /// <summary>
    /// 掉落砖块相关
    /// </summary>
    float fallIntervalTime;
    /// <summary>
    /// Delay and period for the rock InvokeRepeating, set from the game speed by SetRockParameter.
    /// </summary>
    float fallDelayTime;

    /// <summary>
    /// 振动方块相关
    /// </summary>
    public bool isActive;           // 方块是否显示

    [HideInInspector]
    public bool ShakeCubeTrigger;       // 判断振动是否触发
    [HideInInspector]
    public bool ShakeCubeTriggerBottom;

    /// <summary>
    /// Set true for the shake and trans tags; HideCube turns it false after 2 s.
    /// </summary>
    public bool isVisable;          // 方块是否可见
    [HideInInspector]                   //震动时间
    public float shakeTime = 3f;
    /// <summary>
    /// Counts the StartRockFall calls that started a rock timer.
    /// </summary>
    int fallRockCount = 0;


    /// <summary>
    /// the type of cube
    /// </summary>
    
    [HideInInspector]
    public TypeCube typeCube;

    // magnet
    [HideInInspector]
    public bool useAbsorb;

    // BigCube Cluster point Num
    public int StarAdd;

    public RunManager.CubeStatus cubeStatus;//方块状态
    #endregion

    void Awake()
    {
        instance = this;
        myTransform = transform;
        myCollider = myTransform.GetComponent<BoxCollider>();
        mySprite = myTransform.Find("Sprite").GetComponent<UISprite>();
        ItemEffect.SetActive(false);
        StarEffect.SetActive(false);
        // Reset uses mySprite, so it runs after the lookups above.
        Reset();
        StarAdd = 1;
        cubeStatus = new RunManager.CubeStatus();
    }

    void Start()
    {
    }

    //Cube's birth
    public void initData(int hp, string iconName, bool isVisible)
    {
        // Reads the object's own tag to decide on rock fall.
        string cubetag = gameObject.tag;
        HP = hp;
        isVisable = isVisible;
        mySprite.width = 104;
        mySprite.height = 97;
        if (iconName != null)
        {
            setSpriteIcon(iconName);
        }
        // Starts the 2 s timer for the shake or trans tags; other tags do nothing here.
        CubeShake();
        if (cubetag == "RockfallCube1")
        {
            // Timing must be set first, because InvokeRepeating reads the delay and period once,
            // when it is called.
            SetRockParameter();
            StartRockFall();
        }
    }

    public void setSpriteIcon(string name)
    {
        mySprite.spriteName = name;
    }

    /// <summary>
    /// set Cube's type
    /// </summary>
    public void setCubeType(string cubeTag, int scenceMark, int depth)
    {
        isActive = true;
        mySprite.depth = depth;
        ItemEffect.SetActive(false);
        StarEffect.SetActive(false);
        // Switches on the object's own tag. Each case sets the type and makes the collider a
        // trigger for pickups or solid for blocks. It then sets HP and the sprite through
        // initData.
        switch (myTransform.tag)
        {
            case "BaseCube":
                typeCube = TypeCube.Obstacle;
                myCollider.isTrigger = false;
                // The scene mark picks the sprite set, e.g. mark 2 gives BaseCube2.
                initData(999, "BaseCube" + scenceMark.ToString(), false);
                break;
            case "GroundCube":
                typeCube = TypeCube.Obstacle;
                myCollider.isTrigger = false;
                initData(999, "GroundCube" + scenceMark.ToString(), false);
                break;
            case "AddedCube":
                typeCube = TypeCube.Obstacle;
                myCollider.isTrigger = false;
                initData(1, "AddCube" + GameAttribute.gameAttribute.AddCubeName, false);
                break;
            case "MissileCube":
                myCollider.isTrigger = false;
                initData(1, "MissileCube", false);
                break;
            case "RockfallCube1":
                typeCube = TypeCube.Obstacle;
                myCollider.isTrigger = false;
                initData(1, "RockCube"+1.ToString(), false);
                break;
            case "ShakeCube03":
                typeCube = TypeCube.Obstacle;
                shakeTime = 3f;
                myCollider.isTrigger = false;
                initData(999, "Cube1", true);
                break;
            case "TransCube03":
                typeCube = TypeCube.Obstacle;
                myCollider.isTrigger = false;
                shakeTime = 3f;
                initData(999, "Cube2", true);
                break;
            case "Star":
                typeCube = TypeCube.Star;
                myCollider.isTrigger = true;
                initData(999, "Star", false);
                StarEffect.SetActive(true);
                break;
            case "SuperStar":
                typeCube = TypeCube.SuperStar;
                myCollider.isTrigger = true;
                initData(999, "SuperStar", false);
                break;
            case "Magnet":
                typeCube = TypeCube.Magnet;
                myCollider.isTrigger = true;
                initData(999, "Magnet", false);
                ItemEffect.SetActive(true);
                break;
            case "Shield":
                typeCube = TypeCube.Shield;
                myCollider.isTrigger = true;
                initData(999, "Shield", false);
                ItemEffect.SetActive(true);
                break;
            case "God":
                typeCube = TypeCube.God;
                myCollider.isTrigger = true;
                initData(999, "God", false);
                ItemEffect.SetActive(true);
                break;
            default:
                break;
        }    

        // Marked as present for every tag, including tags with no case.
        cubeStatus.CubeIsExist = true;
    }

    //virtual the function of Cube's available
    public virtual string getName()
    {
        return this.CubeName;
    }
    public virtual int getHP()
    {
        return this.HP;
    }
    public virtual string getIcon()
    {
        return this.iconName;
    }

    public virtual void setIsVisabel(bool _isVis)
    {
        this.isVisable = _isVis;
    }

    /// <summary>
    /// Unlike setSpriteIcon, this also stores the name so getIcon returns it.
    /// </summary>
    public virtual void setIcon(string _icon)
    {
        this.iconName = _icon;
        this.setSpriteIcon(_icon);
    }

    /// <summary>
    /// Cube has been get
    /// </summary>
    public IEnumerator CubeGet()
    {
        // Despawns the cube first; the particle is a separate pooled object.
        HideObj();

        myParticle = null;
        if (!GameAttribute.gameAttribute.deleyDetect)
        {
            if (typeCube == TypeCube.Star || typeCube == TypeCube.SuperStar)
            {
                myParticle = RunManager.Call().SpawnPool.Spawn("StarParticle");
                HitStar();                
            }
            else if (typeCube == TypeCube.Magnet)
            {
                myParticle = RunManager.Call().SpawnPool.Spawn("MagnetParticle");
                PlayerController.instace.Magnet(GameAttribute.gameAttribute.magnetDurationTime);
                // Magnet and shield add 50 to score and bonus; God adds 100.
                GameController.instace.UpdateScoreLabel(50);
                GameController.instace.UpdateBonLabel(50);
                AudioManager.instance.PlayFxSound("mangetSound");
            }
            else if (typeCube == TypeCube.Shield)
            {
                myParticle = RunManager.Call().SpawnPool.Spawn("ShieldParticle");
                PlayerController.instace.ItemShield(GameAttribute.gameAttribute.shieldDurationNum);
                GameController.instace.UpdateScoreLabel(50);
                GameController.instace.UpdateBonLabel(50);
                AudioManager.instance.PlayFxSound("shlied");
            }
            else if (typeCube == TypeCube.God)
            {
                myParticle = RunManager.Call().SpawnPool.Spawn("GodParticle");
                GameController.instace.UpdateScoreLabel(100);
                GameController.instace.UpdateBonLabel(100);
                PlayerController.instace.God(GameAttribute.gameAttribute.godDurationTime);
                AudioManager.instance.PlayFxSound("GodSpeed");
            }
        }        

        // No particle when deleyDetect is set or for an obstacle type.
        if (myParticle == null)
            yield break;
        // The particle sits 45 units right of and above the cube's position.
        myParticle.localPosition = new Vector3(myTransform.localPosition.x + 45f, myTransform.localPosition.y + 45f, 0.0f);
        yield return new WaitForSeconds(0.5f);
        // Despawned only if still active, so a particle already back in the pool is not despawned
        // twice.
        if (myParticle.gameObject.activeSelf)
        {
            RunManager.Call().SpawnPool.Despawn(myParticle);
        }

    }

    public void StarShake()
    {
        this.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
    }

    //calc HitStar score
    public void HitStar()
    {
        // Normal mode: SuperStar is worth 20 and Star 10, with a sound chosen by sprint state.
        if (!PlayerController.instace.isMultiply)
        {
            if (typeCube == TypeCube.SuperStar)
            {
                StarAdd = 20;
            }
            else
            {
                StarAdd = 10;
            }

            if (GameAttribute.gameAttribute.sprintBool)
            {
                AudioManager.instance.PlayFxSound("spriStarfx");
            }
            else
            {
                AudioManager.instance.PlayFxSound("StartFx");
            }

            GameController.instace.UpdateScoreLabel(StarAdd);
        }
        else
        {
            // Multiply mode plays no sound and adds StarAdd times multiplyValue to startNums, e.g.
            // 10 x 3 = 30.
            GameAttribute.gameAttribute.startNums += StarAdd * GameAttribute.gameAttribute.multiplyValue;
        }
    }

    //calc Cube's hide
    public void HideObj()
    {
        // Reports the name to the player's cache only while the game is not over.
        if (GameAttribute.gameAttribute.gameState != Set_GameSate.GameOver)
        {
            PlayerController.instace.ImportantCubeNameCacheChange(this.transform.name);
        }
        Reset();
        RunManager.Call().SpawnPool.Despawn(myTransform);
    }

    //Cube has been Lost Hp
    public void LoseLife()
    {
        // With HP 3, the first two hits lower it to 1 and the third despawns the cube; HP 1
        // despawns on the first hit.
        if (HP > 1)
        {
            HP--;
        }
        else
        {
            HideObj();
        }
    }

    //Cube'sShake
    public void CubeShake()
    {
        string tag = this.tag;
        if (tag == "ShakeCube03")
        {
            StopCoroutine("HideCube");
            StartCoroutine(HideCube());
        }
        else if (tag == "TransCube03")
        {
            StopCoroutine("DisappearCube");
            StartCoroutine(DisappearCube());
        }
    }

    //hide shake Cube
    IEnumerator HideCube()
    {
        // Shake cube: after 2 s it shows the Cube3 sprite and stops counting as visible, but it is
        // not despawned.
        yield return new WaitForSeconds(2f);
        setSpriteIcon("Cube3");
        isVisable = false;
    }

    //Cube's Disappear
    IEnumerator DisappearCube()
    {
        // Trans cube: despawned outright 2 s after setup.
        yield return new WaitForSeconds(2f);
        HideObj();
    }

    //control Cube's Rock fall
    public void StartRockFall()
    {
        if (this.tag == "RockfallCube1")
        {
            // The first rock falls after fallDelayTime seconds, then one every fallIntervalTime
            // until Reset cancels the timer.
            InvokeRepeating("CreateRock", fallDelayTime, fallIntervalTime);
            fallRockCount++;
        }
    }

    /// <summary>
    /// 依据速度调整下落速度和周期
    /// </summary>
    public void SetRockParameter()//依据速度调整下落速度和周期
    {
        // Invariant culture keeps the dot, so 4.3 always formats as "4.3"; speeds with no case
        // keep the previous timings.
        string nowSpeed = GameAttribute.gameAttribute.speed.ToString(System.Globalization.CultureInfo.InvariantCulture);
        switch (nowSpeed)
        {
            case "4":
                fallIntervalTime = 1.8f;
                fallDelayTime = 1.65f;
                break;
            case "4.3":
                fallIntervalTime = 1.7f;
                fallDelayTime = 1.6f;
                break;
            case "4.5":
                fallIntervalTime = 1.6f;
                fallDelayTime = 1.55f;
                break;
            case "4.7":
                fallIntervalTime = 1.55f;
                fallDelayTime = 1.46f;
                break;
            // Example: speed 5 drops a rock every 1.45 s, the first at 1.37 s; faster speeds
            // shorten both.
            case "5":
                fallIntervalTime = 1.45f;
                fallDelayTime = 1.37f;
                break;
            case "5.3":
                fallIntervalTime = 1.35f;
                fallDelayTime = 1.3f;
                break;
            case "5.5":
                fallIntervalTime = 1.3f;
                fallDelayTime = 1.25f;
                break;
            case "6":
                fallIntervalTime = 1.15f;
                fallDelayTime = 1.2f;
                break;
            case "5.7":
                fallIntervalTime = 1.2f;
                fallDelayTime = 1.25f;
                break;
            case "6.5":
                fallIntervalTime = 1.15f;
                fallDelayTime = 1.2f;
                break;
            case "7":       //最高速度
                fallIntervalTime = 1f;
                fallDelayTime = 1f;
                break;
            default:
                break;
        }
    }

    void CreateRock()
    {
        Transform rockTransform = RunManager.Call().SpawnPool.Spawn("RockFall");
        // Parented beside the cube and rescaled to 1, then placed 45 units right at the cube's
        // height.
        rockTransform.transform.parent = myTransform.parent;
        rockTransform.transform.localScale = new Vector3(1, 1, 1);
        rockTransform.transform.localPosition = new Vector3(myTransform.localPosition.x + 45, myTransform.localPosition.y, myTransform.localPosition.z);
    }

    /*******************on off*************************/
    #region
    public IEnumerator UseAbsorb(GameObject targetObj)
    {
        // Pulls the cube toward targetObj each frame until it is within the stop distance; the
        // Reset after the loop then stops this and all other coroutines.
        bool isLoop = true;
        useAbsorb = true;
        float stopDistance = 0f;
        while (isLoop)
        {
            if (GameAttribute.gameAttribute.sprintBool == true)
            {
                // Sprint: the lerp factor is speed*0.8*frame time, with a stop distance of 0.03.
                this.transform.position = Vector3.Lerp(this.transform.position, targetObj.transform.position, GameAttribute.gameAttribute.speed * 0.8f * Time.smoothDeltaTime);
                stopDistance = 0.03f;
            }
            else
            {
                // Otherwise the cube is first nudged 0.05 left and pulled harder. At speed 5 and
                // 60 fps the factor is 5*1.5/60 = 0.125, closing an eighth of the gap per frame.
                // The stop distance is 0.015.
                this.transform.position = Vector3.Lerp(new Vector3(this.transform.position.x - 0.05f, this.transform.position.y, this.transform.position.z), targetObj.transform.position, GameAttribute.gameAttribute.speed * 1.5f * Time.smoothDeltaTime);
                stopDistance = 0.015f;
            }

            if (Vector3.Distance(this.transform.position, targetObj.transform.position) <= stopDistance)
            {
                isLoop = false;
            }

            yield return 0;
        }
        Reset();
        StopCoroutine("UseAbsorb");
        yield return 0;
    }

    public void Reset()
    {
        // Stops every coroutine on this cube, including HideCube, DisappearCube and UseAbsorb.
        StopAllCoroutines();
        if (this.tag == "RockfallCube1")
        {
            // Only rock cubes start the CreateRock invoke, so only they cancel it here.
            CancelInvoke("CreateRock");

        }
        isActive = false;
        useAbsorb = false;
        ShakeCubeTrigger = false;
        ShakeCubeTriggerBottom = false;
        // Re-enables the sprite so a reused instance is drawn again.
        mySprite.enabled = true;
    }

    #endregion


    void Update()
    {
        // Cubes more than 110 units behind the travel distance go back to the pool.
        if (transform.localPosition.x < RunManager.Call().TravelDistance - 110f)
        {
            HideObj();
        }

        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
        {
            // While playing, a cube without the rock tag drops any CreateRock timer it still has.
            if(tag!= "RockfallCube1" && IsInvoking("CreateRock"))//谨防在读取开始前掉下块
            {
                CancelInvoke("CreateRock");
            }
        }
        else if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePause)
        {
            // Paused: state is kept as it is.
            return;
        }
        else
        {
            // Any other state, such as game over, resets the cube every frame.
            Reset();
        }
    }
}
