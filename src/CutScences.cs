/*
 * Moves four characters for the game-over screen. Awake saves their start positions, PlayAni runs
 * the entry animation, PlayQuitAni slides them out to the right, and Reset puts them back.
 */
using UnityEngine;
using DG.Tweening;

//gameover interface cut scenes
public class CutScences : MonoBehaviour
{
    public Transform EagleObj;
    public Transform BaJieObj;
    public Transform ZiXiaObj;
    public Transform TangshenObj;

    Vector3 EaglePos;
    Vector3 BaJiePos;
    Vector3 ZiXiaPos;
    Vector3 TangshenPos;

    private void Awake()
    {
        EaglePos = EagleObj.transform.localPosition;
        BaJiePos = BaJieObj.transform.localPosition;
        ZiXiaPos = ZiXiaObj.transform.localPosition;
        TangshenPos = TangshenObj.transform.localPosition;
    }

    //use gameover interface
    public void PlayQuitAni()
    {
        // All exit to x 800, ignoring timeScale: eagle 0-0.4 s, BaJie 0.4-1.2 s, Tangshen 0.6-1.2
        // s, ZiXia 0.7-1.2 s.
        EagleObj.DOLocalMoveX(800f, 0.4f).SetUpdate(true).SetEase(Ease.Linear);
        BaJieObj.DOLocalMoveX(800f, 0.8f).SetDelay(0.4f).SetUpdate(true).SetEase(Ease.Linear);
        ZiXiaObj.DOLocalMoveX(800f, 0.5f).SetDelay(0.7f).SetUpdate(true).SetEase(Ease.Linear);
        TangshenObj.DOLocalMoveX(800f, 0.6f).SetDelay(0.6f).SetUpdate(true).SetEase(Ease.Linear);
    }

    //Cut Scenes
    public void PlayAni()
    {
        Vector3[] points = new[] { new Vector3(-0.0008146763f, -0.2019139f, 0), new Vector3(1.197191f, 0.3581697f, 0) };
        // The eagle follows a curved two-point path over 1.3 s after a 0.5 s delay; this tween
        // does not ignore timeScale.
        EagleObj.DOPath(points, 1.3f, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.red).SetDelay(0.5f).SetEase(Ease.Linear);
        // The other three replay the tweens set up on their DOTweenAnimation components.
        BaJieObj.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
        ZiXiaObj.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
        TangshenObj.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();
    }

    public void Reset()
    {
        EagleObj.transform.localPosition = EaglePos;
        BaJieObj.transform.localPosition = BaJiePos;
        ZiXiaObj.transform.localPosition = ZiXiaPos;
        TangshenObj.transform.localPosition = TangshenPos;
    }
}
