/*
 * When a collider tagged Star, SuperStar, Magnet, Shield or God enters, starts that object's
 * Cube.UseAbsorb coroutine toward mainTrigger. The coroutine runs on the pickup itself, and other
 * tags are ignored.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public GameObject mainTrigger;
 
   // 碰撞检测器进入物体事件
   void OnTriggerEnter(Collider other)
   {
       switch (other.gameObject.tag)
       {
           case "Star":
           case "SuperStar":
           case "Magnet":
           case "Shield":
           case "God":
               other.GetComponent<Cube>().StartCoroutine(other.GetComponent<Cube>().UseAbsorb(mainTrigger));
               break;
           default:
               break;
       }
   }
}
