/*
 * Routes game-side SDK calls through one scene object to a platform backend. SDKMgr's methods each
 * pass their arguments unchanged to an SDKBase, whose virtual methods do nothing, so a backend
 * overrides only what it supports.
 */
using UnityEngine;

public class SDKBase
{
    public SDKBase()
    {

    }
    public virtual void Init(string flag)
    {
    }
    public virtual void Logic()
    {

    }

    public virtual void OpenBoard()
    {
    }

    public virtual void UploadScore(int score)
    {
    }

    public virtual void LogOut()
    {

    }

    public virtual void Pay(string jonString)
    {

    }

    public virtual void GamePause()
    {

    }
}

public class SDKMgr : MonoBehaviour
{
    public static SDKMgr mInstance;

    private SDKBase mSdkApi;

    public static bool valid {
        get {
            // Uses Unity's object-to-bool conversion, so this is false before Awake runs or after
            // the component is destroyed.
            return mInstance;
        }
    }
    public static SDKMgr Instance
    {
        get {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
        // The forwarding methods below need Awake to have run first, since mSdkApi stays null
        // until here.
        mSdkApi = new SdkForAndroid();
    }

    public void Init(string flag)
    {
        mSdkApi.Init(flag);
    }
    public void Logic()
    {
        mSdkApi.Logic();
    }
    public void OpenBoard()
    {
        mSdkApi.OpenBoard();
    }
    public void UploadScore(int score)
    {
        mSdkApi.UploadScore(score);
    }
    public void LogOut()
    {
        mSdkApi.LogOut();
    }

    public void Pay(string jonString)
    {
        mSdkApi.Pay(jonString);
    }
    public void GamePause()
    {
        mSdkApi.GamePause();
    }
}
