/*
 * Controls a falling rock that reacts to what it enters while the game is playing. It ends the
 * game or removes a shield hold when it hits the player, scores when it hits an AddedCube, and
 * bursts on base or ground cubes. Reset plays a pooled "ExplosionLand" burst at rockEffPos,
 * despawns the rock, and despawns the burst 0.1 s later. Rocks that fall below local y -600 are
 * reset in Update.
 */
using UnityEngine;
using System.Collections;

public class RockFall : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody myRigidbody;
    public Transform myTransform;

    private Transform rockEffect;
    private Vector3 rockEffPos;
    // Use this for initialization
    private void Start()
    {
        myRigidbody = gameObject.GetComponent<Rigidbody>();
        myTransform = transform;
    }

    void FixedUpdate()
    {
        myRigidbody.AddForce(new Vector3(0, 0, 0));

    }

    private void Update()
    {
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePause)
        {
            return;
        }
        // If no trigger has been hit, rockEffPos is still its default of the origin, so the burst
        // appears there.
        if (myTransform.localPosition.y <= -600)
        {
            Reset();
        }
    }

    public void Reset()
    {
        // Runs on RunManager: despawning the rock below deactivates it, which would stop the
        // coroutine before the burst is despawned.
        RunManager.Call().StartCoroutine(RockEffect());
    }

    IEnumerator RockEffect()
    {
        // StartCoroutine runs up to the first yield at once, so the rock is already despawned by
        // the time Reset returns.
        rockEffect = RunManager.Call().SpawnPool.Spawn("ExplosionLand");
        rockEffect.eulerAngles = new Vector3(-90, 0, 0);
        rockEffect.position = rockEffPos;
        myTransform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        RunManager.Call().SpawnPool.Despawn(myTransform);
        yield return new WaitForSeconds(0.1f);
        RunManager.Call().SpawnPool.Despawn(rockEffect);
    }
    void OnTriggerEnter(Collider other)
    {
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying)
        {
            // Recorded before the tag checks, offset from the touched collider by 0.125 in x and
            // 0.25 in y.
            rockEffPos = new Vector3(other.transform.position.x + 0.125f, other.transform.position.y + 0.25f, other.transform.position.z);
            // While sprinting, the player matches none of the branches, so the rock keeps falling.
            if (other.gameObject.tag == "Player" && !GameAttribute.gameAttribute.sprintBool)
            {
                if (!GameAttribute.gameAttribute.invincible)
                {
                    GameController.instace.GameOver(1);
                }
                else
                {
                    PlayerController.instace.DecHoldNum();
                }
            }
            else if (other.gameObject.tag == "AddedCube")
            {
                AudioManager.instance.PlayFxSound("rockFx");
                GameController.instace.UpdateObstacleEffect();
                // The first of bol1, bol2 and bol3 that equals 1 decides the bonus of 50, 100 or
                // 150, and 20 is given otherwise. The bol3 case resets all counts through
                // ResetObstacleNum instead of marking 2.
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
                Reset();
                // Reset has already despawned the rock before the cube is hidden.
                other.gameObject.GetComponent<Cube>().HideObj();

            }
            else if (other.gameObject.tag == "BaseCube" || other.gameObject.tag == "GroundCube")
            {
                AudioManager.instance.PlayFxSound("rockFx");
                Reset();
            }
        }
    }
}
