/*
 * Runs one missile that is a child of a MissileCube parent. MissileLaunch shows a warning, then
 * after 1.3 s places the parent 1280 units ahead of TravelDistance and turns on the sprite,
 * collider, effects and animation. Update retires the missile once it falls behind TravelDistance.
 * Hitting the player ends the game, or uses up a hold when the player is invincible, and hitting
 * other tagged obstacles explodes it and scores a bonus. MissileStatesIsEnable is false during the
 * 0.5 s disappear and explosion coroutines, which pauses Update.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour 
{
    public Transform myTransform;
    public Rigidbody myRigidbody;
    public Transform MissileCube;
    private Animation MissileLaunchAnimation;
    private UISprite MissileUISprite;
    private BoxCollider MissileBoxCollider;
    /// <summary>
    /// 0 after a reset. GameOver sets it to 2, and the next playing frame resets the missile and
    /// hides MissileCube.
    /// </summary>
    public int MissileStates;
    public bool MissileStatesIsEnable;
    private GameObject MissileSpark;
    private GameObject MissileSmoke;
    private ParticleSystem SmokeParticle;
    private Transform Particle;

    void Awake()
    {
        ScriptInitialize();
    }
    
    void Start()
    {
        ScriptFunctionInitialize();
    }

    void Update()
    {
        if (MissileStatesIsEnable == true)
        {
            if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
            {
                if (MissileStates == 2)
                {
                    MissileStatusChange(false);
                    MissileReset();
                    MissileCube.gameObject.SetActive(false);
                }   
                
                
                // Combines the parent and child x. With the parent at 1000, the child at 0 and
                // TravelDistance at 1400, 1360 < 1400, so the missile disappears. The coroutine
                // clears MissileStatesIsEnable before its first yield, so this branch cannot start
                // it again next frame.
                if (MissileCube.localPosition.x + myTransform.localPosition.x + 360 < RunManager.Call().TravelDistance)
                {   
                        StartCoroutine("MissileDisappear");
                }
            }
			
			
            else if (GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver)
            {
                MissileStates = 2;
                // During GameOver a smaller margin of 135 is used instead of 360.
                if (MissileCube.localPosition.x + myTransform.localPosition.x + 135 < RunManager.Call().TravelDistance)
                {
                    StartCoroutine("MissileDisappear");
                }
            }
        }
    }

    void ScriptInitialize()
    {
        myTransform = transform;
        myRigidbody = myTransform.GetComponent<Rigidbody>();
        // The parent is MissileCube, so resets and launches move the parent, not this transform.
        MissileCube = myTransform.parent;
        MissileLaunchAnimation = myTransform.GetComponent<Animation>();
        MissileUISprite = myTransform.GetComponent<UISprite>();
        MissileBoxCollider = myTransform.GetComponent<BoxCollider>();
        MissileSpark = myTransform.Find("SparkParticle").gameObject;
        MissileSmoke = myTransform.Find("SmokeParticle").gameObject;
        // Needs children named "SparkParticle" and "SmokeParticle"; Find returns null otherwise
        // and these lines throw.
        SmokeParticle = myTransform.Find("SmokeParticle").GetComponent<ParticleSystem>();
        MissileStates = 0;
        MissileStatesIsEnable = true;
    }

    void ScriptFunctionInitialize()
    {
    }

    void MissileReset()
    {
        MissileStatusChange(false);
        MissileCube.localPosition = new Vector3(RunManager.Call().TravelDistance + 1280, MissileCube.localPosition.y, MissileCube.localPosition.z);
        MissileStates = 0;
    }

    IEnumerator MissileDisappear()
    {
        MissileStatusChange(false);
        // With looping off, the smoke stops cycling. After 0.5 s it is hidden and Update resumes,
        // and StopAllCoroutines also ends a MissileLaunch still running on this component.
        SmokeParticle.loop = false;
        MissileStatesIsEnable = false;
        yield return new WaitForSeconds(0.5f);
        MissileSmoke.SetActive(false);
        MissileStatesIsEnable = true;
        StopAllCoroutines();
    }

    IEnumerator MissileExplosion()
    {
        MissileStatusChange(false);
        SmokeParticle.loop = false;

        Particle = RunManager.Call().SpawnPool.Spawn("Explosion");
        // Places the explosion 0.125 world units right of and above the missile.
        Particle.position = new Vector3(myTransform.position.x + 0.125f, myTransform.position.y + 0.125f, myTransform.position.z);

        MissileStatesIsEnable = false;
        yield return new WaitForSeconds(0.5f);
        MissileSmoke.SetActive(false);
        MissileStatesIsEnable = true;
        StopAllCoroutines();
    }

    void OnTriggerEnter(Collider other)
    {
        // A sprinting player passes through without a hit.
        if (other.gameObject.tag == "Player" && GameAttribute.gameAttribute.sprintBool == false)
        {
            AudioManager.instance.PlayFxSound("bomb");
            // A player who is not invincible loses only while the game is playing, but the missile
            // explodes either way. An invincible player loses one hold.
            if (!GameAttribute.gameAttribute.invincible)
            {
                if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
                {                    
                    GameController.instace.GameOver(1);
                }
                StartCoroutine("MissileExplosion");
            }
            else
            {
                StartCoroutine("MissileExplosion");
                PlayerController.instace.DecHoldNum();
            }
                
        }else{
            // Pickups and untagged objects pass through; any other tagged collider explodes the
            // missile.
            if(other.gameObject.tag != "Star" 
                && other.gameObject.tag != "SuperStar" 
                && other.gameObject.tag != "Magnet" 
                &&  other.gameObject.tag != "Shield" 
                && other.gameObject.tag != "God" 
                && other.gameObject.tag != "Untagged"
                 ){            
            AudioManager.instance.PlayFxSound("bomb");    
                StartCoroutine("MissileExplosion");
                if(other.gameObject.tag == "AddedCube")
                {
                    GameController.instace.UpdateObstacleEffect();
                    // After UpdateObstacleEffect the bonus tiers are checked in order: bol1 gives
                    // 50, bol2 gives 100, bol3 gives 150 and resets the count, and otherwise the
                    // bonus is 20.
                    if (GameController.instace.bol1 == 1)
                    {
                        GameController.instace.UpdateBonLabel(50, other.gameObject.transform);
                        GameController.instace.bol1 = 2;
                    }
                    else if (GameController.instace.bol2 == 1)
                    {
                        GameController.instace.UpdateBonLabel(100, other.gameObject.transform);
                        GameController.instace.bol2 = 2;
                    }
                    else if (GameController.instace.bol3 == 1)
                    {
                        GameController.instace.UpdateBonLabel(150, other.gameObject.transform);
                        GameController.instace.ResetObstacleNum();
                    }
                    else
                    {
                        GameController.instace.UpdateBonLabel(20, other.gameObject.transform);
                    }
                    other.gameObject.GetComponent<Cube>().HideObj();
                }
                    
            }
        }
    }

    /// <summary>
    /// Enables or disables every part together. The animation is stopped either way, and
    /// MissileLaunch plays it after enabling.
    /// </summary>
    void MissileStatusChange(bool missileIsEnable)
    {
        MissileUISprite.enabled = missileIsEnable;
        MissileBoxCollider.enabled = missileIsEnable;
        MissileSpark.SetActive(missileIsEnable);
        MissileSmoke.SetActive(missileIsEnable);
        MissileLaunchAnimation.Stop();
    }

    /// <summary>
    /// Plays the warning 0.3 s after it spawns, then waits 1 s more. The parent is placed again
    /// from the current TravelDistance because the distance has moved on during those 1.3 s.
    /// </summary>
    public IEnumerator MissileLaunch()
    {
        MissileReset();
        AudioManager.instance.PlayFxSound("MissWaring");
        Particle = RunManager.Call().SpawnPool.Spawn("MissileWarning");
        Particle.localPosition = new Vector3(RunManager.Call().TravelDistance + 1280, MissileCube.localPosition.y + 45, MissileCube.localPosition.z);

        yield return new WaitForSeconds(0.3f);
        Particle.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(1f);
        SmokeParticle.loop = true;
        MissileSmoke.SetActive(true);
        RunManager.Call().SpawnPool.Despawn(Particle);
        MissileCube.localPosition = new Vector3(RunManager.Call().TravelDistance + 1280, MissileCube.localPosition.y, MissileCube.localPosition.z);
        MissileStatusChange(true);
        MissileLaunchAnimation.Play();
    }
}
