/*
 * Wraps the SDK class's banner, ad and exit calls in one component that persists across scene
 * loads. With the static OpenSDK flag false, banner and exit calls do nothing and the ad methods
 * run their callback at once as a success. With it true, each ad callback runs only when the SDK
 * reports success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SDKMgr : MonoBehaviour
{

    public static SDKMgr instance;
    public List<Transform> testList;
    void Awake()
    {
        // Only the first instance is stored and kept across scene loads; a later one changes
        // nothing here.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    static bool OpenSDK = true;//发布时true 自测false

    public void ShowBanner()
    {
        if (!OpenSDK)
            return;
        SDK.showBanner();
    }

    public void HideBanner()
    {
        if (!OpenSDK)
            return;
        SDK.hideBanner();
    }

    public void PlayScreenAd(int pos, Action callBack)
    {
        if (!OpenSDK)
        {
            callBack();
            return;
        }
        // On failure only a log line is written, and callBack is not run.
        SDK.playScreenAd(pos, (bool b) =>
        {
            if (b)
            {
                callBack();
                DebugToolsUI.LogSDK("播放插屏广告成功pos=" + pos + "---回调");
            }
            else
                DebugToolsUI.LogSDK("播放插屏广告失败pos=" + pos + "---回调");
        });
    }


    public void PlayVedio(int pos, Action callBack)
    {
        if (!OpenSDK)
        {
            callBack();
            return;
        }
        // If the SDK has no video for pos, the method returns after a log line, with no callback
        // and no tip.
        if (!SDK.checkCanPlayVideoAtPos(pos))
        {
            DebugToolsUI.LogSDK("播放视频广告失败pos=" + pos + "---无法检测到pos");
            return;
        }
        SDK.playVideoAd(pos, (bool b) =>
        {
            if (b)
            {
                DebugToolsUI.LogSDK("播放视频广告成功pos=" + pos + "---回调");
                callBack();
            }
            else
            {
                DebugToolsUI.LogSDK("播放视频广告失败pos=" + pos + "---回调");
                TiShiTips tips = Single<UIMgr>.Instance.GetOneTips();
                tips.SetData("暂无广告，请稍后再试!", Color.red);
                tips.Open();
            }
        });
    }

    public void PlayNative(int pos, RectTransform target, Action<bool> callback)
    {
        if (!OpenSDK)
        {
            callback(true);
            return;
        }

        // 转换屏幕坐标系与unity坐标
        Vector2 pivotInScreen = target.position;
        // Both sides are scaled by Screen.width over 720, and x, y move from the rect's position
        // to its lower-left corner, as if the pivot were centred. For example, a 360 by 200 rect
        // on a 1080-wide screen becomes 540 by 300, and at (540, 960) it yields x 270, y 810.
        int width = (int)(target.rect.width * (Screen.width / 720f));
        int height = (int)(target.rect.height * (Screen.width / 720f));
        int x = (int)(pivotInScreen.x) - (width / 2);
        int y = (int)(pivotInScreen.y) - (height / 2);

        SDK.playNative(pos, x, y, width, height, (bool b) =>
        {
            if (b)
            {
                DebugToolsUI.LogSDK("播放原生视频广告成功pos=" + pos + "---回调");
                // The native ad is hidden right after the callback; on failure the callback is
                // never called.
                callback(true);
                SDK.hideNative();
            }
            else
            {
                DebugToolsUI.LogSDK("播放原生视频广告失败pos=" + pos + "---回调");
            }
        });//大图
    }

    //关闭当前游戏
    public void GameExit()
    {
        if (!OpenSDK)
            return;
        SDK.exitGame();
    }
}
