/*
 * Sets up and handles the result panel's buttons. initSetButton resets the buttons and shows
 * either a wide sprite or the high-score gap number. ClickResButton spends 600 of the stored total
 * on a rebirth, and the award panel adds 200. GameController.instace.ResPanelBtnBool blocks a
 * second rebirth until CloseAwakePanel clears it.
 */
using UnityEngine;
using DG.Tweening;
public class ResPanel : MonoBehaviour
{
    public UIButton resButton;
    public UIButton wtvButton;
    public UIButton cloButton;

    private Tweener tvShake;

    public UILabel disLabel;
    private UISprite DistSpri;

    public GameObject awardPanel;

    public static ResPanel instance;

	public bool WatchTVBtnBool;
    void Awake()
    {
        instance = this;
        awardPanel.SetActive(false);
        WatchTVBtnBool = false;
        DistSpri = transform.FindChild("BG").FindChild("DistanceSpr").GetComponent<UISprite>();
    }

    public void initSetButton()
    {
        disLabel.text = string.Empty;
        resButton.enabled = true;
        cloButton.enabled = true;
        wtvButton.enabled = false;
        // A result of 0 shows the 430×29 "chaju1" sprite with no label. Any other value shows the
        // 291×67 "chaju" sprite plus the number.
        if (GameAttribute.gameAttribute.CalculateHightScore() == 0)
        {
            disLabel.text = string.Empty;
            DistSpri.width = 430;
            DistSpri.height = 29;
            DistSpri.spriteName = "chaju1";

        }
        else
        {
            DistSpri.width = 291;
            DistSpri.height = 67;
            DistSpri.spriteName = "chaju";
            disLabel.text = GameAttribute.gameAttribute.CalculateHightScore().ToString();
        }
    }

    public void ClickResButton()
    {
        // The total is reloaded from GameData before the check. Below 600 the click does nothing,
        // not even play a sound.
        GameAttribute.gameAttribute.Glods = GameData.LoadGolds();
        if (GameAttribute.gameAttribute.Glods >= 600)
        {
            if (GameController.instace.ResPanelBtnBool)
            {
                return;
            }
            AudioManager.instance.PlayFxSound("buttonfx");
            GameController.instace.ResPanelBtnBool = true;
            GameController.instace.DeductGlods(600);
            GameController.instace.PlayerRebirth();
        }
    }




    public void showTvButton(bool show)
    {
        // This toggles the UIButton component, not the object's visibility.
        wtvButton.enabled = show;
        if (show)
        {
            ShakeWtvButton();
        }
    }

    public void ShakeWtvButton()
    {
        wtvButton.GetComponent<DOTweenAnimation>().DORestart();
    }

    public void OpenAwardPanel()
    {
        awardPanel.gameObject.SetActive(true);
    }
    public void ClickAwakeBtn()
    {
        // Leaves ResPanelBtnBool set; only CloseAwakePanel clears it.
        AudioManager.instance.PlayFxSound("buttonfx");
        GameController.instace.AddGlods(200);
        awardPanel.gameObject.SetActive(false);
    }

    public void CloseAwakePanel()
    {
        awardPanel.gameObject.SetActive(false);
        GameController.instace.ResPanelBtnBool = false;
    }

    public void CloseResButton()
    {
        AudioManager.instance.PlayFxSound("ClosepanFx");
        resButton.enabled = false;
        cloButton.enabled = false;
        wtvButton.enabled = false;
        awardPanel.gameObject.SetActive(false);
        disLabel.text = string.Empty;
    }
}
