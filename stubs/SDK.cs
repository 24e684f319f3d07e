// Stand-in for the ad SDK (SDK): an ad service is not rebuilt here. Each call is logged and
// answered as an ad that played; exitGame ends the game.
using System;
using UnityEngine;

public static class SDK
{
    static void Log(string call) => Debug.Log("SDK " + call);

    public static void showBanner() => Log("showBanner");
    public static void hideBanner() => Log("hideBanner");
    public static void hideNative() => Log("hideNative");
    public static bool checkCanPlayVideoAtPos(int pos) { Log("checkCanPlayVideoAtPos " + pos); return true; }
    public static void playScreenAd(int pos, Action<bool> callBack) { Log("playScreenAd " + pos); callBack(true); }
    public static void playVideoAd(int pos, Action<bool> callBack) { Log("playVideoAd " + pos); callBack(true); }
    public static void playNative(int pos, int x, int y, int width, int height, Action<bool> callBack) { Log("playNative " + pos); callBack(true); }
    public static void exitGame() { Log("exitGame"); Engine.Quit(); }
}
