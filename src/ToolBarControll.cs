/*
 * Runs the in-game item toolbar: a top bar and a left bar moved in and out with DOTween, and three
 * coin-priced power-ups (magnet 10, shield 100, invincibility 800 coins). Button states come from
 * the coin count, once in initButton and again in ResetBtn after the left bar finishes sliding in.
 * Buying a magnet or invincibility starts two countdowns side by side: a coroutine that drains a
 * fill mask, and a named TimerManager timer that shows the remaining seconds and, at the end,
 * re-enables the button if coins still allow. The shield's mask and count are set from outside
 * through shlied, and hiding the left bar drops all timers and closes every button.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ToolBarControll : MonoBehaviour
{
    public Transform toolBarTopTran;
    public Transform toolBarLeftTran;
    public UILabel mangetLabel;
    public UILabel godLabel;
    public UILabel shliedLabel;
    public UILabel mangetTimeLabel;
    public UILabel godTimeLabel;
    public UILabel shliedTimeLabel;
    public UIButton mangetBtn;
    public UIButton godBtn;
    public UIButton shliedBtn;
    public UISprite mask1;
    public UISprite mask2;
    public UISprite mask3;


    private int magnetPrice = 0;
    private int shliedPrice = 0;
    private int godPrice = 0;


    public GameObject ShiledButtonEffect;
    /// <summary>
    /// Awake sets this, so it points at the most recently awakened toolbar.
    /// </summary>
    public static ToolBarControll instace;
	// Use this for initialization
	void Awake () {
        instace = this;
        // Every coin check in this class compares Glods against these three fixed prices.
        magnetPrice = 10;
        shliedPrice = 100;
        godPrice = 800;
	}

    public void showToolTween() {
        // SetUpdate(true) makes the tween ignore Time.timeScale, so the bar still moves while time
        // is stopped; it waits 3 s and then moves for 1 s.
        toolBarTopTran.DOMove(new Vector3(0, -0.166f, 0), 1).SetDelay(3).SetUpdate(true).SetEase(Ease.InOutBack);
    }

    public void showLeftToolTween() {
        // ResetBtn runs when the slide ends, about 4 s later, while initButton applies the
        // coin-based states at once.
        toolBarLeftTran.DOMove(new Vector3(-1.6f, 0, 0), 1).SetDelay(3).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(ResetBtn);
        initButton();
    }
    //暂停菜单
    public void showPauseLeftToolTween()
    {
        toolBarLeftTran.DOMove(new Vector3(-1.6f, 0, 0), 1).SetDelay(3).SetUpdate(true).SetEase(Ease.InOutBack).OnComplete(ResetBtn);
    }
    void ResetBtn() {
        // Only what the coins cover and no running countdown or shield (its mask) holds.
        mangetBtn.enabled = GameAttribute.gameAttribute.Glods >= magnetPrice && !mask1.gameObject.activeSelf;
        godBtn.enabled = GameAttribute.gameAttribute.Glods >= godPrice && !mask3.gameObject.activeSelf;
        shliedBtn.enabled = GameAttribute.gameAttribute.Glods >= shliedPrice && !mask2.gameObject.activeSelf;
        //关闭菜单
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver || GameAttribute.gameAttribute.gameState == Set_GameSate.GamePause || GameAttribute.gameAttribute.gameState == Set_GameSate.GameWait)
        {
            // If the game went to over, pause or wait during the 4 s slide-in, the bar slides back
            // out so it does not stay open outside play.
            hideLeftToolTween();
        }
    }

    
    public void hideToolTween() {
        toolBarTopTran.DOMove(new Vector3(0, 0, 0), 0.5f).SetUpdate(true).SetEase(Ease.InOutBack);
    }
    public void hideLeftToolTween() {
        // The three named countdowns are dropped before every button is closed.
        CleanTimerEffect();//去除按钮上的播放的计时效果
        //关闭所有按钮
        CloseGodButtonEffect();
        CloseMangetButtonEffect();
        CloseShliedButtonEffect();
        // The hidden position is x = -2 against -1.6 when shown, reached in 0.5 s after a 0.2 s
        // delay.
        toolBarLeftTran.DOMove(new Vector3(-2, 0, 0), 0.5f).SetDelay(0.2f).SetUpdate(true).SetEase(Ease.InOutBack);
    }

    public void hidePauseLeftToolTween()
    {
        toolBarLeftTran.DOMove(new Vector3(-2, 0, 0), 0.5f).SetDelay(0.2f).SetUpdate(true).SetEase(Ease.InOutBack);
    }

    public void initButton() {
        CloseGodButtonEffect();
        CloseMangetButtonEffect();
        CloseShliedButtonEffect();
        //接收按钮以及收回特效
        if (GameAttribute.gameAttribute.Glods < magnetPrice)
        {
            
        }
        else if (GameAttribute.gameAttribute.Glods >= shliedPrice && GameAttribute.gameAttribute.Glods < godPrice)
        {
            //接收飞行 护盾按钮
            ResetMangetButtonEffect();
            ResetShliedButtonEffect();
            return;
        }
        else if (GameAttribute.gameAttribute.Glods >= godPrice)
        {
            ResetGodButtonEffect();
            ResetMangetButtonEffect();
            ResetShliedButtonEffect();
        }
        else
        {
            ResetMangetButtonEffect();
        }
        
    }
    //关闭所有按钮
    public void closeBttton() {
        CloseGodButtonEffect();
        CloseMangetButtonEffect();
        CloseShliedButtonEffect();
    }
    //购买护盾
    public void BuyShieldClick() {
        if (GameAttribute.gameAttribute.Glods >= shliedPrice)
        {

            AudioManager.instance.PlayFxSound("shopbtnfx");
            GameController.instace.DeductGlods(shliedPrice);
            // The shield starts no button countdown here; its button follows the calls to shlied.
            PlayerController.instace.ItemShield(GameAttribute.gameAttribute.shieldDurationNum);
        }
        else
        {
            // When coins fall short, the price label turns red and nothing is deducted.
            shliedLabel.color = Color.red;
        }
    }

    //获取无敌
    public void BuyGodClick() {
        if (GameAttribute.gameAttribute.Glods >= godPrice)
        {

            AudioManager.instance.PlayFxSound("shopbtnfx");
            GameController.instace.DeductGlods(godPrice);
            // The button countdown is a fixed 6 s, separate from the godDurationTime given to the
            // player.
            StartGodButtonEffect();
            PlayerController.instace.God(GameAttribute.gameAttribute.godDurationTime);
        }
        else
        {
            godLabel.color = Color.red;
        }
        
    }
    //获取磁力金币
    public void BuyMagnetClick() {
        // While sprintBool is set, a press is ignored with no sound and no red label.
        if (GameAttribute.gameAttribute.sprintBool) {
            return;
        }
        if (GameAttribute.gameAttribute.Glods >= magnetPrice)
        {

            AudioManager.instance.PlayFxSound("shopbtnfx");
            GameController.instace.DeductGlods(magnetPrice);
            // The button countdown is a fixed 10 s, separate from the magnetDurationTime given to
            // the player.
            StartButtonEffect(10);
            PlayerController.instace.Magnet(GameAttribute.gameAttribute.magnetDurationTime);
        }
        else
        {
            mangetLabel.color = Color.red;
        }
        
    }

    //开始播放持续时间
    public void StartButtonEffect(int magnetTime)
    {
        // Started by name, so a repeated purchase stops the older mask loop.
        StopCoroutine("mangetBtnEffect");
        // The string form of StartCoroutine passes one object argument, so the int is cast to
        // match the coroutine's float parameter.
        StartCoroutine("mangetBtnEffect", (float)magnetTime);

        mask1.gameObject.SetActive(true);
        mangetBtn.enabled = false;

        // Each tick passes the elapsed count and the label shows what is left, e.g. tick 3 of 10
        // shows 7; at the full count the timer unregisters itself, and the final callback calls
        // endMangetTimer.
        TimerManager.Register("MangetClickTimer", magnetTime, 1, (int time) =>
        {
            DecSecends(magnetTime - time);
            if (time >= magnetTime)
            {
                TimerManager.UnRegister("MangetClickTimer");
            }
        }, () =>
        {
            endMangetTimer();
        });
    }
    //播放磁力时间遮罩图片
    IEnumerator mangetBtnEffect(float time) {
        // Fill falls linearly with frame time, e.g. 5 s into a 10 s run it is 0.5; it uses scaled
        // Time.deltaTime, so it stops draining whenever Time.timeScale is 0.
        float totalTime = 0;  //用来计数时间
        totalTime = time;     //复制时间
        mask1.fillAmount = 1f;
        while (time > 0)
        {
            time = time - Time.deltaTime * 1;
            mask1.fillAmount = time / totalTime;
            yield return 0;
        }
    }

    //开始播放无敌持续时间
    public void StartGodButtonEffect()
    {
        StopCoroutine("godBtnEffect");
        StartCoroutine("godBtnEffect", 6f);

        mask3.gameObject.SetActive(true);
        godBtn.enabled = false;

        TimerManager.Register("GodClickTimer", 6, 1, (int time) =>
        {
            DecSecendsGod(6 - time);
            if (time >= 6)
            {
                TimerManager.UnRegister("GodClickTimer");
            }
        }, () =>
        {
            endGodTimer();
        });
    }

    private void DecSecendsGod(int time) {
        godTimeLabel.text = time.ToString();
    }
    //获取无敌遮罩图片
    IEnumerator godBtnEffect(float time) {
        mask3.fillAmount = 1f;
        while (time > 0)
        {
            time = time - Time.deltaTime * 1;
            // The divisor is a fixed 6, so the fill runs from 1 to 0 only when started with 6 s,
            // as StartGodButtonEffect does.
            mask3.fillAmount = time / 6f;
            yield return 0;
        }
    }
    //去除掉按钮上的播放的计时效果
    public void CleanTimerEffect() {
        TimerManager.UnRegister("GodClickTimer");
        TimerManager.UnRegister("MangetClickTimer");
        TimerManager.UnRegister("ShliedClickTimer");
    }
    private void DecSecends(int time) {
        mangetTimeLabel.text = time.ToString();
    }
    private void endMangetTimer() {
        mask1.gameObject.SetActive(false);
        // The mask always hides, but the button re-enables and its time label turns white only if
        // coins still cover another magnet.
        if (GameAttribute.gameAttribute.Glods >= magnetPrice)
        {
            mangetBtn.enabled = true;
            mangetTimeLabel.color = Color.white;
        }
        mangetTimeLabel.text = string.Empty;
    }

    private void endGodTimer()
    {
        mask3.gameObject.SetActive(false);
        if (GameAttribute.gameAttribute.Glods >= godPrice)
        {
            godBtn.enabled = true;
            godTimeLabel.color = Color.white;
        }
        godTimeLabel.text = string.Empty;
    }
    //护盾
    public void shlied(int shliedNum) {
        // A positive count disables the button and shows the number and effect; zero or less
        // clears them and re-enables the button only when 100 coins are available.
        if (shliedNum > 0)
        {
            shliedBtn.enabled = false;
            mask2.gameObject.SetActive(true);
            ShiledButtonEffect.SetActive(true);
            shliedTimeLabel.text = shliedNum.ToString();
        }
        else
        {
            
            if (GameAttribute.gameAttribute.Glods >= shliedPrice)
            {
                shliedBtn.enabled = true;
                
            }
            ShiledButtonEffect.SetActive(false);
            mask2.gameObject.SetActive(false);
            shliedTimeLabel.text = string.Empty;
        }
    }

    //无敌
    public void CloseGodButtonEffect() {
        // Closing marks the label red, the same colour as a failed purchase, and leaves the masks
        // as they are.
        godBtn.enabled = false;
        godLabel.color = Color.red;
        godTimeLabel.text = string.Empty;
    }
    //关闭护盾
    public void CloseShliedButtonEffect()
    {
        ShiledButtonEffect.SetActive(false);
        shliedBtn.enabled = false;
        shliedLabel.color = Color.red;
        shliedTimeLabel.text = string.Empty;
    }
    //关闭磁力
    public void CloseMangetButtonEffect()
    {
        mangetBtn.enabled = false;
        mangetLabel.color = Color.red;
        mangetTimeLabel.text = string.Empty;
    }
    //无敌
    public void ResetGodButtonEffect() {
        godBtn.enabled = true;
        godLabel.color = Color.white;
        godTimeLabel.text = string.Empty;
        mask3.gameObject.SetActive(false);
    }
    //护盾
    public void ResetShliedButtonEffect()
    {
        ShiledButtonEffect.SetActive(false);
        shliedBtn.enabled = true;
        shliedLabel.color = Color.white;
        shliedTimeLabel.text = string.Empty;
        mask2.gameObject.SetActive(false);
    }
    //磁力
    public void ResetMangetButtonEffect()
    {
        // Stops a running magnet countdown before its mask is hidden.
        TimerManager.UnRegister("MangetClickTimer");
        mangetBtn.enabled = true;
        mangetLabel.color = Color.white;
        mangetTimeLabel.text = string.Empty;
        mask1.gameObject.SetActive(false);
    }
}
