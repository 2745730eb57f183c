/*
 * Shows a 3-2-1-go countdown on its own sprite, using a DOTween sequence set to ignore
 * Time.timeScale so it runs while the game is paused. Each step scales the sprite to 1.5 over 0.6
 * s; when a step completes, the scale resets and the sprite changes. After 2.4 s, one of two
 * endings hides the sprite. One ending closes the countdown; the other resumes play with a rebirth
 * effect.
 */
using UnityEngine;
using DG.Tweening;

public class CountZero : MonoBehaviour {

    public UISprite TreeSp;       
    public UISprite TwoSp;       
    public UISprite OneSp;

    public UISprite ZeroSp;

    /// <summary>
    /// Set in Awake, so the last awakened instance wins.
    /// </summary>
    public static CountZero instance;        // 单例
    void Awake()
    {
        instance = this;
        // Starts hidden; initCountZero makes it visible again.
        this.gameObject.GetComponent<UISprite>().alpha = 0;
    }

    // 初始化函数 
    public void initCountZero(int type)
    {
        this.gameObject.GetComponent<UISprite>().alpha = 1;
        this.gameObject.GetComponent<UISprite>().spriteName = "3";
        AudioManager.instance.PlayFxSound("CountZerofx");
        Sequence s = DOTween.Sequence();
        s.SetUpdate(true); 
        // Tween 1's completion shows 2, tween 2's shows 1 and tween 3's shows go; tween 4 only
        // holds go before the final callback.
        Tween tween1 = this.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.6f).SetUpdate(true).SetAutoKill().OnComplete(changeTwo);
        Tween tween2 = this.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.6f).SetUpdate(true).SetAutoKill().OnComplete(changeone);
        Tween tween3 = this.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.6f).SetUpdate(true).SetAutoKill().OnComplete(changezero);
        Tween tween4 = this.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.6f).SetUpdate(true).SetAutoKill();

        s.Append(tween1);
        s.Append(tween2);
        s.Append(tween3);

        // Type 1 ends by closing the countdown and starting music; any other value resumes the
        // paused game.
        if (type == 1)
        {
            s.Append(tween4).AppendCallback(changecom);
        }
        else
        {
            s.Append(tween4).AppendCallback(changecom1);
        }
        
    }

    void changeTwo()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.GetComponent<UISprite>().spriteName = "2";
    }
    void changeone()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.GetComponent<UISprite>().spriteName = "1";
    }

    void changezero()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.GetComponent<UISprite>().spriteName = "go";
    }

    void changecom()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.GetComponent<UISprite>().spriteName = "3";
        this.gameObject.GetComponent<UISprite>().alpha = 0;
        GameController.instace.CountZeroClose();
        // Background music starts only when MuteBool is true.
        if (GameAttribute.gameAttribute.MuteBool)
        {
            AudioManager.instance.PlayMusicSoundOverlap("BG2", true);
        }
    }
    void changecom1()
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.GetComponent<UISprite>().spriteName = "3";
        this.gameObject.GetComponent<UISprite>().alpha = 0;

        GameAttribute.gameAttribute.Resume();
        PlayerController.instace.setGreenBoy(true);
        // Started and stopped by name on GameController, so an earlier run is stopped here.
        GameController.instace.StopCoroutine("RebirthEffect");
        GameController.instace.StartCoroutine("RebirthEffect");
        // The speed effect is shown only at speed 5 or above.
        if (GameAttribute.gameAttribute.speed >= 5)
        {
            PlayerController.instace.MarionetteSpeed.SetActive(true);
        }
    }

    
}
