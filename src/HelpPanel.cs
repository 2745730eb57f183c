/*
 * Drives two UI screens. HelpPanel pages through six tutorial images and closes itself after the
 * last one. MemuPanelCon controls the main menu: it slides four buttons in and out with DOTween,
 * switches the reward panel, and sets the login button states. The two classes work together
 * through static instances set in Awake: opening help hides the menu and calls setGreenBoy(false)
 * on the player, and closing help shows them again.
 */
using UnityEngine;
using DG.Tweening;

// 教程面板控制
public class HelpPanel : MonoBehaviour
{
	/// <summary>
	/// Runs from 0 to 5 while a page is shown, and reaches 6 only for the moment before the panel
	/// closes.
	/// </summary>
	private int PageIndex;
	public GameObject[] helpTexture;
	public UIButton CloseButton;

    public static HelpPanel instance;

	void Awake()
	{
        // The instance is set before the object is deactivated, so other code can still call
        // initHelp on the hidden panel.
        instance = this;
        PageIndex = 0;
		gameObject.SetActive(false);
	}

	public void LeftButtonClick()
	{
        AudioManager.instance.PlayFxSound("buttonfx");
		// Clamped at 0, so Left on the first page just redraws page 0.
		if (PageIndex > 0)
		{
			PageIndex--;
		}
		ChangeTexture(PageIndex);
	}

	public void RightButtonClick()
    {
        AudioManager.instance.PlayFxSound("buttonfx");
		// From page 5, Right moves to 6 and closes the panel instead of drawing. From page 2 it
		// moves to 3 and shows that page.
		if (PageIndex < 6)
		{
			PageIndex++;
		}
		if (PageIndex >= 6)
		{
            CloseHelpPanel();
        }
		else
		{
			ChangeTexture(PageIndex);
		}  
	}

	private void ChangeTexture(int pageIndex)
	{  
		// Needs helpTexture to hold at least six entries, and leaves exactly one of the first six
		// active.
		for (int i = 0; i < 6; i++)
		{
			if (pageIndex == i)
			{
				helpTexture[i].SetActive(true);
			}
			else
			{
				helpTexture[i].SetActive(false);
			}
		}    
	}

	private void CloseTextture()
	{
		for (int i = 0; i < 6; i++)
		{
			helpTexture[i].SetActive(false);
		}    
	}

	// 关闭教程面板
	public void CloseHelpPanel ()
	{
        // Resetting here makes the next opening start at the first page. initHelp only switches on
        // image 0, so it relies on CloseTextture having hidden the others.
        PageIndex = 0;
		CloseTextture();
		gameObject.SetActive(false);
        CloseButton.gameObject.SetActive(false);
        MemuPanelCon.instance.CloseMemuPanel(true);
        PlayerController.instace.setGreenBoy(true);
    }

    /// <summary>
    /// Shows page 0 and the close button and hides the menu and the player. It does not call
    /// SetActive on this panel's own gameObject.
    /// </summary>
    public void initHelp()
    {
        PageIndex = 0;
        helpTexture[0].SetActive(true);
        CloseButton.gameObject.SetActive(true);
        MemuPanelCon.instance.CloseMemuPanel(false);
        PlayerController.instace.setGreenBoy(false);
    }
}

//主菜单界面控制器
public class MemuPanelCon : MonoBehaviour
{
    public Transform likeButton;
    public Transform MisButton;
    public Transform shopButton;
    public Transform mallButton;
    public Transform rankButton;
    public Transform helpButton;
    public Transform backGroud;
    public GameObject buttonOn;
    public GameObject buttonOff;
    public GameObject JiangliPanel;
    public UIButton getCoinBtn;

    public GameObject FKJTObj;

    public GameObject btnMask;
    /// <summary>
    /// Looks up the login buttons by child name, so a missing "BaiduLoginBtn" child makes the
    /// chained FindChild calls throw.
    /// </summary>
    void Awake()
    {
        instance = this;
        BaiduBtnCon = transform.FindChild("BaiduLoginBtn");
        baiduLoginBtn = transform.FindChild("BaiduLoginBtn").FindChild("LoginBtn");
        switchLoginBtn = transform.FindChild("BaiduLoginBtn").FindChild("SwicthBtn");
        mobifLoginBtn = transform.FindChild("BaiduLoginBtn").FindChild("ModifyBtn");
        JiangliPanel.SetActive(false);

        initAndroidButton();
    }
    public static MemuPanelCon instance;

    /// <summary>
    /// Hides the shop and rank buttons and parks the other four at y -500. PlayButtonAni later
    /// raises them to y -240.
    /// </summary>
    void initAndroidButton()
    {
        shopButton.gameObject.SetActive(false);
        rankButton.gameObject.SetActive(false);

        mallButton.localPosition = AndroidStartPosArr[0];
        likeButton.localPosition = AndroidStartPosArr[1];
        MisButton.localPosition = AndroidStartPosArr[2];
        helpButton.localPosition = AndroidStartPosArr[3];
    }

    Vector3[] IOSStartPosArr = new Vector3[]
    {        
        new Vector3(-284, -500, 0),
        new Vector3(-173, -500, 0),
        new Vector3(-64, -500, 0),
        new Vector3(50, -500, 0),
        new Vector3(160, -500, 0),
        new Vector3(280, -500, 0)
    };
    Vector3[] IOSEndPosArr = new Vector3[]
    {
        new Vector3(-284, -240, 0),
        new Vector3(-173, -240, 0),
        new Vector3(-64, -240, 0),
        new Vector3(50, -240, 0),
        new Vector3(160, -240, 0),
        new Vector3(280, -240, 0)
    };

    /// <summary>
    /// Index order is mall, like, Mis, help. Start and end rows differ only in y: -500 against
    /// -240.
    /// </summary>
    Vector3[] AndroidStartPosArr = new Vector3[]
    {
        new Vector3(-173, -500, 0),
        new Vector3(-114, -500, 0),
        new Vector3(0, -500, 0),
        new Vector3(110, -500, 0)
    };
    Vector3[] AndroidEndPosArr = new Vector3[]
    {
        new Vector3(-173, -240, 0),
        new Vector3(-114, -240, 0),
        new Vector3(0, -240, 0),
        new Vector3(110, -240, 0)
    };
    
    public void PlayButtonAni()
    {
        // Resets the skeleton, then plays "jinru" once on track 0.
        FKJJJTTT.Reset();
        FKJJJTTT.state.SetAnimation(0, "jinru", false);        

        // The tweens are appended one after another at 0.1 s each, so the row finishes in 0.4 s.
        // SetUpdate(true) runs them on unscaled time, so they play even when Time.timeScale is 0.
        Sequence sq = DOTween.Sequence();                
        Tweener mallTween = mallButton.DOLocalMove(AndroidEndPosArr[0], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear);
        Tweener likeTween = likeButton.DOLocalMove(AndroidEndPosArr[1], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear);
        Tweener misTween = MisButton.DOLocalMove(AndroidEndPosArr[2], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear);
        // TweenClose fires from helpTween's OnComplete and again from the appended callback. The
        // second call only sets the same state again.
        Tweener helpTween = helpButton.DOLocalMove(AndroidEndPosArr[3], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear).OnComplete(TweenClose);  

        sq.Append(mallTween);
        sq.Append(likeTween);
        sq.Append(misTween);
        sq.Append(helpTween).AppendCallback(TweenClose);
    }

    /// <summary>
    /// Shows and enables the start button once the buttons are in place.
    /// </summary>
    void TweenClose()
    {
        StartButton.gameObject.SetActive(true);
        StartButton.enabled = true;
    }

    public void PlayCloseButtonAni() 
    {
        // Plays "likai" once. btnMask stays active until TweenClose1 runs at the end of the 0.4 s
        // sequence.
        FKJJJTTT.state.SetAnimation(0, "likai", false);
        btnMask.gameObject.SetActive(true);
        
        Sequence sq = DOTween.Sequence();
        Tweener mallTween = mallButton.DOLocalMove(AndroidStartPosArr[0], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear);
        Tweener likeTween = likeButton.DOLocalMove(AndroidStartPosArr[1], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear);
        Tweener misTween = MisButton.DOLocalMove(AndroidStartPosArr[2], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear);
        // helpTween's OnComplete calls TweenClose and re-enables StartButton. The sequence's
        // TweenClose1 runs after it, so the button ends hidden.
        Tweener helpTween = helpButton.DOLocalMove(AndroidStartPosArr[3], 0.1f).SetAutoKill(true).SetUpdate(true).SetEase(Ease.Linear).OnComplete(TweenClose);
         

        sq.Append(mallTween);
        sq.Append(likeTween);
        sq.Append(misTween);
        sq.Append(helpTween).AppendCallback(TweenClose1);
    }

    void TweenClose1()
    {
        StartButton.enabled = false;
        StartButton.gameObject.SetActive(false);
        btnMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// true shows the menu and false hides it.
    /// </summary>
    public void CloseMemuPanel(bool active)
    {
        gameObject.SetActive(active);
    }

    public void showWatchTvBtn(bool show)
    {
        // Outside the GameOver state the call changes nothing.
        if (GameAttribute.gameAttribute.gameState == Set_GameSate.GameOver)
        {
            // While the reward panel is open, the button stays hidden whatever show is.
            if (!JiangliPanel.activeSelf)
            {
                getCoinBtn.gameObject.SetActive(show);
            }
            else
            {
                getCoinBtn.gameObject.SetActive(false);
            }
        }
    }
    public void hideWatchTvBtn()
    {
        getCoinBtn.gameObject.SetActive(false);
    }

    public void openJiangliPanel()
    {
        FKJTObj.SetActive(false);
        JiangliPanel.SetActive(true); 
    }

    /// <summary>
    /// Grants 200 gold and swaps the panels back. The volume is reopened only when oldMusicOff is
    /// true; otherwise the method returns early.
    /// </summary>
    public void clickAwadeBtn()
    {
        AudioManager.instance.PlayFxSound("buttonfx");
        GameController.instace.AddGlods(200);
        JiangliPanel.SetActive(false);
        FKJTObj.SetActive(true);
        if (!oldMusicOff)
        {
            return;
        }
        AudioManager.instance.OpenVolume();
    }
    /// <summary>
    /// Closes the reward panel without a reward and sets StartBtnBool.
    /// </summary>
    public void jinagliAwadeClose()
    {        
        JiangliPanel.SetActive(false);
        GameAttribute.gameAttribute.StartBtnBool = true;
        FKJTObj.SetActive(true);
    }

    //baidu
    private Transform BaiduBtnCon;
    private Transform baiduLoginBtn;
    private Transform switchLoginBtn;
    private Transform mobifLoginBtn;

    public SkeletonAnimation FKJJJTTT;
    public UIButton StartButton;

    public bool oldMusicOff;  
    /// <summary>
    /// Passes the login request to SDKMgr.mInstance.Logic.
    /// </summary>
    public void BaiduLogin()
    {
        SDKMgr.mInstance.Logic();
    }

    public void BaiduSwitch()
    {
    }

    public void BaiduModify()
    {
    }
    /// <summary>
    /// After a successful login, the login button is hidden and the switch and modify buttons are
    /// shown. The string is not read.
    /// </summary>
    public void BaiduLoginSuc(string str)
    {
        baiduLoginBtn.gameObject.SetActive(false);
        switchLoginBtn.gameObject.SetActive(true);
        mobifLoginBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// After a failed login, only the login button is shown.
    /// </summary>
    public void BaiduLoginFail(string str)
    {
        baiduLoginBtn.gameObject.SetActive(true);
        switchLoginBtn.gameObject.SetActive(false);
        mobifLoginBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// A guest login shows the switch button alone.
    /// </summary>
    public void BaiduLoginTourist(string str)
    {
        baiduLoginBtn.gameObject.SetActive(false);
        switchLoginBtn.gameObject.SetActive(true);
        mobifLoginBtn.gameObject.SetActive(false);
    }
}
