/*
 * Destroys its object a set number of seconds after it starts.
 */
using UnityEngine;
using DG.Tweening;

//用于粒子特效自动删除
public class DestroyEffect : MonoBehaviour
{
    public float time;
    void Start()
    {
        Destroy(this.gameObject, time);
    }
}
