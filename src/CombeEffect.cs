/*
 * Plays a sound when spawned, drifts 10 right and 5 up over 0.4 s, and destroys itself at 0.5 s,
 * after the move ends.
 */
using UnityEngine;
using DG.Tweening;

//combe With Smoke
public class CombeEffect : MonoBehaviour
{
    public string SoundName;
    private void Start()
    {
        AudioManager.instance.PlayFxSound(SoundName);
        FlyTo();
    }
    void FlyTo() 
    {
        transform.DOLocalMove(new Vector3(transform.localPosition.x + 10f, transform.localPosition.y + 5, 0), 0.4f).SetAutoKill();
        Destroy(this.gameObject, 0.5f);
    }
}
