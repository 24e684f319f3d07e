/*
 * Tests single components on their own. Each test builds its own GameObject, steps the engine in
 * fixed 0.05-second frames and checks the effect. It then destroys what it made, so the shared
 * started game sees no leftovers. Log captures Console.Error so messages the components write can
 * be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DormeRio.UIExtensions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("started game")]
public class PartsTests
{
    /// <summary>
    /// Swaps Console.Error for a buffer during the action and restores it in finally, so an action
    /// that throws cannot leave later output captured.
    /// </summary>
    static string Log(Action action)
    {
        var log = new StringWriter();
        TextWriter old = Console.Error;
        Console.SetError(log);
        try { action(); } finally { Console.SetError(old); }
        return log.ToString();
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(0.05f); }

    [Fact]
    public void ThePlatformBridgeSendsTheAdTypeAndHandsResultsOn()
    {
        // Each code is checked only by the ad type the bridge writes, and code 0 must write
        // nothing.
        Assert.Contains("UnityCallAndroid(BANNER)", Log(() => StartedGame.Run("call PlatformControl SDKCallBack 999")));
        Assert.Contains("UnityCallAndroid(REWARD)", Log(() => StartedGame.Run("call PlatformControl SDKCallBack -3")));
        Assert.Contains("UnityCallAndroid(INTER)", Log(() => StartedGame.Run("call PlatformControl SDKCallBack 5")));
        Assert.Equal("", Log(() => StartedGame.Run("call PlatformControl SDKCallBack 0")));
        var bridge = new GameObject("bridge").AddComponent<PlatformControl>();
        var results = new List<bool>();
        // AndroidCallUnity turns "1" into true and "0" into false and passes the result to
        // sdkCallBack.
        bridge.sdkCallBack = results.Add;
        bridge.AndroidCallUnity("1");
        bridge.AndroidCallUnity("0");
        Assert.Equal(new[] { true, false }, results);
        UnityEngine.Object.Destroy(bridge.gameObject);
    }

    [Fact]
    public void ABezierRunsBetweenItsEndsAndMeasuresItsLength()
    {
        var curve = new BezierUtils(new Vector2(1, 2), new Vector2(3, 5), new Vector2(6, 5), new Vector2(8, 2));
        // A cubic curve passes through its first point at t = 0 and its last at t = 1.
        Assert.Equal(new Vector2(1, 2), curve.getPosition(0));
        Assert.Equal(new Vector2(8, 2), curve.getPosition(1));
        var line = new BezierUtils(0, 0, 1, 0, 2, 0, 3, 0);
        // Four points on the x axis from 0 to 3 form a straight line of length 3, checked to three
        // decimals.
        Assert.Equal(3f, line.getTotalLength(), 3);
    }

    [Fact]
    public void AnAnimationShowsItsSpritesInTurnEachGap()
    {
        var go = new GameObject("anim");
        Image image = go.AddComponent<Image>();
        var anim = go.AddComponent<Player_Anim>();
        anim.list = Enumerable.Range(0, 3).Select(i => new Sprite { name = "s" + i }).ToList();
        var shown = new List<string>();
        // 60 frames of 0.05 seconds cover 3 seconds, and only changes of sprite are recorded.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame(0.05f);
            if (image.sprite != null && (shown.Count == 0 || shown.Last() != image.sprite.name)) shown.Add(image.sprite.name);
        }
        Assert.Equal(new[] { "s0", "s1", "s0", "s1", "s0" }, shown.Take(5));
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void ADragStretchesAndTurnsTheImage()
    {
        var go = new GameObject("drag");
        var script = go.AddComponent<NewBehaviourScript>();
        script.image = (RectTransform)new GameObject("image").transform;
        Input.mousePosition = new Vector3(460, 640);
        Input.mouseHeld = true;
        // The press puts the image at the press point.
        Frames(1);
        Assert.Equal(new Vector3(460, 640), script.image.position);
        Input.mousePosition = new Vector3(360, 740);
        Frames(1);
        Input.mouseHeld = false;
        Frames(1);
        // The height is the drag length from (460, 640) to (360, 740): sqrt(100² + 100²) =
        // 141.42136.
        Assert.Equal(new Vector2(10, 141.42136f), script.image.sizeDelta);
        Assert.Equal(90f, script.image.eulerAngles.z, 3);
        UnityEngine.Object.Destroy(go);
        UnityEngine.Object.Destroy(script.image.gameObject);
    }

    [Fact]
    public void APositionLoggerLogsEveryFrame()
    {
        var go = new GameObject("logger");
        go.transform.position = new Vector3(3, 4);
        go.AddComponent<NewBehaviourScript1>();
        string log = Log(() => Frames(3));
        // The number of split pieces minus one gives one position line per frame.
        Assert.Equal(3, log.Split("ERROR (3.0, 4.0, 0.0)").Length - 1);
        UnityEngine.Object.Destroy(go);
        // Unity defers Destroy to the end of a frame, so this extra frame removes the logger
        // before later tests capture output.
        Frames(1);
    }

    [Fact]
    public void AThrownNumberDestroysItselfWhenItsMoveEnds()
    {
        var go = new GameObject("number");
        var anim = go.AddComponent<ItemAnim>();
        anim.lab = go.AddComponent<Text>();
        go.AddComponent<DOTweenAnimation>().animationType = DOTweenAnimationType.LocalMove;
        anim.SetData(5, "-", "S");
        // SetData joins the sign, the number and the suffix into the label.
        Assert.Equal("-5S", anim.lab.text);
        var thrown = UnityEngine.Object.Instantiate(anim);
        // The copy, launched with true, must destroy itself when its move ends. The original,
        // launched without it, stays.
        thrown.Launch(true);
        anim.Launch();
        Frames(10);
        // Destroyed objects compare as false, so the copy must be alive after 0.5 seconds and gone
        // by 1.1 seconds.
        Assert.True(thrown);
        Frames(12);
        Assert.False(thrown);
        Assert.True(anim);
        UnityEngine.Object.Destroy(go);
    }
}
