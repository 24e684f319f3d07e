/*
 * Bridges Unity and the Android activity: UnityCallAndroid calls the current activity's
 * UnityCallAndroid method with the first argument as text, SDKCallBack maps a numeric code to an
 * ADTYPE value and forwards it, and AndroidCallUnity turns "1" and "0" into sdkCallBack(true) or
 * sdkCallBack(false).
 */
using UnityEngine;

public class PlatformControl : MonoBehaviour
{
    #region 单例
    public static PlatformControl Instance { get; private set; }
    #endregion

    #region 回调事件
    public delegate void ADSDKDelegate(bool result);
    #endregion

    public ADSDKDelegate sdkCallBack;

    void Awake()
    {
        // Every copy is kept across scene loads, while only the first becomes Instance.
        DontDestroyOnLoad(gameObject);
        //单例设置    
        if (Instance == null)
        {
            Instance = this;
        }

    }

    /// <summary>
    /// 获取设备Java
    /// </summary>
    /// <returns></returns>
    public AndroidJavaObject GetAndroidObject()
    {
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //Unity获取Android安卓类 
        return ajc.GetStatic<AndroidJavaObject>("currentActivity");   //Unity获取Android这个类的实例，通常是Unity中跟Android交互的类，通常需要写一个中间服务类用于交互
    }

    /// <summary>
    /// 安卓回调Unity
    /// </summary>
    public void SDKCallBack(params object[] args)
    {
        // args[0] must be a boxed int or the cast throws; 999 is checked first, then -3 sends
        // REWARD, 5 sends INTER and 0 sends nothing.
        if ((int)args[0] == 999)//banner成功打开
        {
            UnityCallAndroid(ADTYPE.BANNER);
        }
        else if ((int)args[0] < 0)
        {
            UnityCallAndroid(ADTYPE.REWARD);
        }
        else if ((int)args[0] > 0)
        {
            UnityCallAndroid(ADTYPE.INTER);
        }
    }

    /// <summary>
    /// Unity调用安卓
    /// </summary>
    public void UnityCallAndroid(params object[] args)
    {
        GetAndroidObject().Call("UnityCallAndroid", args[0].ToString());
    }


    /// <summary>
    /// 安卓调用Unity
    /// </summary>
    /// <param name="value"></param>
    public void AndroidCallUnity(string value)
    {
        // Other strings are ignored; sdkCallBack must be assigned before "1" or "0" arrives, or
        // the call throws.
        switch (value)
        {
            case "1":
                sdkCallBack(true);
                break;
            case "0":
                sdkCallBack(false);
                break;
        }

    }
}
