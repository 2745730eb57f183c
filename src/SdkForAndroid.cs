using UnityEngine;

public class SdkForAndroid : SDKBase
{
    private AndroidJavaClass Jc;
    public static AndroidJavaObject mContext;

    public SdkForAndroid()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
#if UNITY_ANDROID
        Jc = new AndroidJavaClass("com.Jalnerel.sdk.API");
#endif
    }

    public override void Init(string flag)
    {
        if (Jc != null)
        {
            Jc.CallStatic("Init", flag);
        }
    }
    public override void Logic()
    {
        if (Jc != null)
        {
            Jc.CallStatic("Logic");
        }
    }

    public override void LogOut()
    {
        if (Jc != null)
        {
            Jc.CallStatic("LogOut");
        }
    }

    public override void Pay(string jonString)
    {
        if (Jc != null)
        {
            Jc.CallStatic("Pay", jonString);
        }
    }

    public override void OpenBoard()
    {
        Debug.Log("OpenBoard1");
        if (Jc != null)
        {
            Jc.CallStatic("OpenBoard");
        }
    }

    public override void UploadScore(int score)
    {
        if (Jc != null)
        {
            Jc.CallStatic("UploadScore", score);
        }
    }

    public override void GamePause()
    {
        if (Jc != null)
        {
            Jc.CallStatic("GamePause");
        }
    }
}
