/*
 * Drives a three-tab shop panel. Start finds the ShopPanel object, caches the role, cube and props
 * tab sprites, wires every tab and back button to OnClickButton, and hides the panel's bg child.
 * Each tab switch highlights one sprite with the btchose name and depth 2, leaves the others
 * btnormal at depth 1, plays its scale tween and stores the tab in IAPManager's Page (0 role, 1
 * cube, 2 props). OnClickShopButton and ShowBuyCoinPage open the panel from outside, the back
 * buttons close it, and purchases go through OnClickBuyButton to IAPManager. Call returns the
 * instance that Awake stores, so Awake must run before Call is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour
{
    private GameObject mShopPanel;
    UIGrid mGrid;
    private UISprite rolebtSpr;
    private UISprite cubebtSpr;
    private UISprite propsbtSpr;

    /// <summary>
    /// Awake sets this to the instance that woke most recently, so a second ShopManager would
    /// replace the first.
    /// </summary>
    public static ShopManager _ShopManager;

    static  Dictionary<string, int> dx = new Dictionary<string, int>(){};
    static  Dictionary<string, int> dy = new Dictionary<string, int>(){};
    //初始化单件
    public static ShopManager Call()
    {
        // Returns null until some ShopManager has run Awake.
        return _ShopManager;
    }
    /// <summary>
    /// 创建实例
    /// </summary>
    void Awake()
    {
        _ShopManager = this;//创建自身实例
    }
    void Start()
    {
        // GameObject.Find needs an active object named ShopPanel in the scene, and every child
        // path below must exist, or the chained GetComponent and gameObject calls throw.
        mShopPanel = GameObject.Find("ShopPanel");

        rolebtSpr = mShopPanel.transform.FindChild("bg/rolebt").GetComponent<UISprite>();
        cubebtSpr = mShopPanel.transform.FindChild("bg/cubebt").GetComponent<UISprite>();
        propsbtSpr = mShopPanel.transform.FindChild("bg/propsbt").GetComponent<UISprite>();
        rolebtSpr.spriteName = "btchose";
        cubebtSpr.spriteName = "btnormal";
        propsbtSpr.spriteName = "btnormal";

        // All six buttons share one handler, which tells them apart by GameObject name, so
        // renaming a child breaks its case in OnClickButton.
        UIEventListener.Get(rolebtSpr.gameObject).onClick = OnClickButton;          //点击商店按钮
        UIEventListener.Get(cubebtSpr.gameObject).onClick = OnClickButton;          //点击商店按钮
        UIEventListener.Get(propsbtSpr.gameObject).onClick = OnClickButton;          //点击商店按钮
        UIEventListener.Get(mShopPanel.transform.FindChild("bg/backbt").gameObject).onClick = OnClickButton;               //返回按钮
        UIEventListener.Get(mShopPanel.transform.FindChild("bg/backbt2").gameObject).onClick = OnClickButton;               //返回按钮
        UIEventListener.Get(mShopPanel.transform.FindChild("bg/backbt3").gameObject).onClick = OnClickButton;               //返回按钮
                
        mGrid=mShopPanel.transform.FindChild("bg/Panel/Grid").GetComponent<UIGrid>();
        // Only bg is hidden, so the shop starts closed while this component and its cached
        // references stay live for later opening.
        mShopPanel.transform.FindChild("bg").gameObject.SetActive(false);
    }

    public void OnClickBuyButton(GameObject go)
    {
        // Page 1 is the cube tab, so the clicked item is compared with the cube in use; on every
        // other page it is compared with the role in use. A match skips the purchase call, while
        // the click sound plays either way.
        if (IAPManager.Call().Page == 1)
        {
            if (go.name.CompareTo(GameData.LoadCurrentUsedCube()) != 0)
                IAPManager.Call().OnClickBuyButton(go.name);
        }
        else
        {
            if (go.name.CompareTo(GameData.LoadCurrentUsedRole()) != 0)
                IAPManager.Call().OnClickBuyButton(go.name);
        }
        
        AudioManager.instance.PlayFxSound("buttonfx");
    }
   
    //显示商店界面
    public void OnClickShopButton()
    { 
        AudioManager.instance.PlayFxSound("buttonfx");
        // If IAPManager reports buying unavailable, the panel stays closed and only the sound
        // plays.
        if (IAPManager.Call().IsProductBuyAvailable())
        {
          
            cubebtSpr.spriteName = "btnormal";
            propsbtSpr.spriteName = "btnormal";
            rolebtSpr.spriteName = "btchose";
            rolebtSpr.depth = 2;
            cubebtSpr.depth =1;
            propsbtSpr.depth = 1;
            ScaleToLarge(rolebtSpr.gameObject);
            // Opening always starts on the role tab, page 0.
            IAPManager.Call().Page = 0;
            MakeSpritePerfect();
            // Hides the menu and the player's green boy while the shop is visible; the back
            // buttons undo both.
            MemuPanelCon.instance.CloseMemuPanel(false);
            PlayerController.instace.setGreenBoy(false);
            mShopPanel.transform.FindChild("bg").gameObject.SetActive(true);
            ShowCoins();
        }
    }
    void Updata()
    {
        
    }
    //在商店界面时显示可用的金币数量
    public void ShowCoins()
    {
        // Shows the saved gold total as text, then refreshes the in-game gold label and has
        // IAPManager re-check affordability; its result is not read here.
        mShopPanel.transform.FindChild("bg/coin/Label").GetComponent<UILabel>().text = GameData.LoadGolds().ToString();
        GameController.instace.UpdateGlodsLabel();
        IAPManager.Call().IsCoinsEnoughToBuy();
    }
    /// <summary>
    /// Selects the cube tab as page 1 without playing its tween; OnClickButton adds the tween for
    /// cubebt.
    /// </summary>
    void Reset()
    {
        cubebtSpr.spriteName = "btchose";
        propsbtSpr.spriteName = "btnormal";
        rolebtSpr.spriteName = "btnormal";
        rolebtSpr.depth = 1;
        cubebtSpr.depth = 2;
        propsbtSpr.depth = 1;
        IAPManager.Call().Page = 1;
    }
    public void ShowBuyCoinPage()
    {
        cubebtSpr.spriteName = "btnormal";
        propsbtSpr.spriteName = "btchose";
        rolebtSpr.spriteName = "btnormal";
        rolebtSpr.depth = 1;
        cubebtSpr.depth = 1;
        propsbtSpr.depth = 2;
        // Sets the props button back to unit scale before its child Sprite tween starts.
        propsbtSpr.gameObject.transform.localScale = new Vector3(1,1,1);

        ScaleToLarge(propsbtSpr.gameObject);
        MakeSpritePerfect();
        // Locks the role and cube tabs so this page cannot be switched away from by tab; only the
        // back buttons re-enable their colliders.
        SetButtonCollider(false);
        IAPManager.Call().Page = 2;
        PlayerController.instace.setGreenBoy(false);
        mShopPanel.transform.FindChild("bg").gameObject.SetActive(true);
        ShowCoins();
    }

    /// <summary>
    /// Only the role and cube buttons are toggled, so the props button stays clickable.
    /// </summary>
    private void SetButtonCollider(bool isActive)
    {
        rolebtSpr.gameObject.GetComponent<Collider>().enabled=isActive;
        cubebtSpr.gameObject.GetComponent<Collider>().enabled=isActive;
    }
    private void MakeSpritePerfect()
    {
        cubebtSpr.MakePixelPerfect();
        propsbtSpr.MakePixelPerfect();
        rolebtSpr.MakePixelPerfect();
    }
    private void ScaleToLarge(GameObject go)
    {
        // Rewinding before Play makes the enlarge tween replay from its start each time a tab is
        // chosen, even if it already ran.
        go.transform.FindChild("Sprite").GetComponent<TweenScale>().ResetToBeginning();
        go.transform.FindChild("Sprite").GetComponent<TweenScale>().Play();
        Debug.Log(go.name);
    }
    /// <summary>
    /// Given the tab whose tween finished, shrinks the child Sprite of the other two tabs to 0.8
    /// scale; any other name leaves them unchanged.
    /// </summary>
    public void FinishScale(GameObject go)
    {
        switch (go.name)
        {
            case "rolebt":
                cubebtSpr.gameObject.transform.FindChild("Sprite").localScale = new Vector3(0.8f,0.8f,0.8f);
                propsbtSpr.gameObject.transform.FindChild("Sprite").localScale = new Vector3(0.8f,0.8f,0.8f);
                break;
            case "cubebt":
                rolebtSpr.gameObject.transform.FindChild("Sprite").localScale = new Vector3(0.8f,0.8f,0.8f);
                propsbtSpr.gameObject.transform.FindChild("Sprite").localScale = new Vector3(0.8f,0.8f,0.8f);
                break;
            case "propsbt":
                cubebtSpr.gameObject.transform.FindChild("Sprite").localScale = new Vector3(0.8f, 0.8f, 0.8f);
                rolebtSpr.gameObject.transform.FindChild("Sprite").localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
        }
    }
    private void OnClickButton(GameObject go)
    {

        // Every button, back buttons included, rewinds the item list: the scroll view is reset,
        // the clip offset is zeroed and the panel's x is set to 0, so a newly chosen tab shows its
        // list from the start.
        transform.FindChild("bg/Panel").GetComponent<UIScrollView>().ResetPosition();
        transform.FindChild("bg/Panel").GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        Vector3 v = transform.FindChild("bg/Panel").localPosition;
        v.x = 0;
        transform.FindChild("bg/Panel").localPosition = v;

        switch (go.name)
        {
            case "rolebt":
                AudioManager.instance.PlayFxSound("buttonfx");
                cubebtSpr.spriteName = "btnormal";
                propsbtSpr.spriteName = "btnormal";
                rolebtSpr.spriteName = "btchose";
                rolebtSpr.depth = 2;
                cubebtSpr.depth = 1;
                propsbtSpr.depth = 1;
                IAPManager.Call().Page = 0;
                ScaleToLarge(go);
                MakeSpritePerfect();
                break;
            case "cubebt":
                AudioManager.instance.PlayFxSound("buttonfx");
                Reset();
                MakeSpritePerfect();
                ScaleToLarge(go);
                break;
            case "propsbt":   
                AudioManager.instance.PlayFxSound("buttonfx");
                cubebtSpr.spriteName = "btnormal";
                propsbtSpr.spriteName = "btchose";
                rolebtSpr.spriteName = "btnormal";
                rolebtSpr.depth = 1;
                cubebtSpr.depth = 1;
                propsbtSpr.depth = 2;
                MakeSpritePerfect();
                ScaleToLarge(go);
                IAPManager.Call().Page = 2;
                break;
            case "backbt":
            case "backbt2":
            case "backbt3":
                mShopPanel.transform.FindChild("bg").gameObject.SetActive(false);
                SetButtonCollider(true);
                MemuPanelCon.instance.CloseMemuPanel(true);
                PlayerController.instace.setGreenBoy(true);
                // Closing reverses the opening: bg is hidden and the tab colliders, menu, green
                // boy and ResPanel's cloButton are restored.
                ResPanel.instance.cloButton.gameObject.SetActive(true);  //great病开始button被关掉 需要打开
                break;
        }
                              
    }
}
