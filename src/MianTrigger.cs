/*
 * Handles trigger hits on the main character. Block-type cubes end the game when struck from below
 * during play, and pickup tags are collected through Cube.CubeGet. A static accessor returns the
 * first instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//碰撞器
//MainCharacter的碰撞检测
public class MianTrigger : MonoBehaviour
{
    private static MianTrigger CommunalMianTrigger;

    Transform impactEff;
    Vector3 impactEffPos;

    public static MianTrigger Call()
    {
        return CommunalMianTrigger;
    }

    void Awake()
    {
        // Only the first instance to wake is kept; later instances never replace it.
        if (CommunalMianTrigger == null)
            CommunalMianTrigger = this;
    }

    /// <summary>
    /// Spawns the "zhuang" effect 70 units above the struck cube and despawns it after 0.5 s.
    /// </summary>
    IEnumerator ImpactEffect()
    {
        impactEff = RunManager.Call().SpawnPool.Spawn("zhuang");
        impactEff.localPosition = new Vector3(impactEffPos.x, impactEffPos.y + 70, impactEffPos.z);
        yield return new WaitForSeconds(0.5f);
        RunManager.Call().SpawnPool.Despawn(impactEff);
    }

    // 碰撞检测器进入物体事件
    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "BaseCube":
            case "AddedCube":
            case "RockfallCube1":
            case "RockfallCube2":
            case "TransCube03":
            case "TransCube05":
            case "TransCube10":
            case "ShakeCube03":
            case "ShakeCube05":
            case "ShakeCube10":
            case "GroundCube":
                //判断是否冲撞
                if (PlayerController.instace.myTransform.localPosition.y < other.transform.localPosition.y - 235 && GameAttribute.gameAttribute.gameState == Set_GameSate.GamePlaying && GameAttribute.gameAttribute.sprintBool == false)
                {
                    //冲击特效
                    impactEffPos = other.transform.localPosition;
                    // Reached only when the player's local y is more than 235 below the cube's,
                    // the game is playing and sprint is off. For example, a cube at y 300 counts
                    // as a crash only if the player is below y 65.
                    StopCoroutine("ImpactEffect");
                    StartCoroutine("ImpactEffect");
                    GameController.instace.GameOver(1);                    
                }
                break;
            case "Star":
            case "SuperStar":
            case "Magnet":
            case "Shield":
            case "God":
                // Unlike Magnet, this coroutine runs on this component, not on the pickup.
                StartCoroutine(other.GetComponent<Cube>().CubeGet());
                break;
        }
    }

}
