/*
 * Runs a tutorial in the BeiKao fight scene: three frames after Start it opens the UI mask,
 * gathers the balloons whose Zimu equals one of the first BeiKao question's zhengqueList strings,
 * and points a pulsing hand at them one at a time. Each target is moved under this object while
 * shown, and OnClickOpt puts it back under its old parent and moves to the next. The static
 * curClickIndex and isGuide carry progress between the static call and the instance; after the
 * last target the guide hides, saves player data and shows a tip two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 新手引导
/// </summary>
public class Guide : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the static OnClickOpt can reach the scene's guide; the latest Awake wins.
    /// </summary>
    static Guide instance;
    /// <summary>
    /// 需要点击的气球列表
    /// </summary>
    [HideInInspector]
    public List<QiQiu> targetQiQiuList = new List<QiQiu>();
    /// <summary>
    /// 手 
    /// </summary>
    public Transform hand;
    /// <summary>
    /// 气球原来的父类
    /// </summary>
    private Transform oriParent;
    /// <summary>
    /// 当前点击的索引
    /// </summary>
    public static int curClickIndex = -1;
    /// <summary>
    /// 是否处于新手引导
    /// </summary>
    public static bool isGuide = true;
    /// <summary>
    /// 根节点
    /// </summary>
    public GameObject root; 

	// Use this for initialization
	void Awake () {
        instance = this;
	}
	
	void Start () {
        #region 调试时候为了方便直接屏蔽新手的引导
        if (DebugConfig.OpenDebug)
        {
            isGuide = false;
            root.SetActive(false);
        }
        #endregion
        // isGuide is static, so once a guide finishes it stays off for later fight scenes in the
        // same run.
        if (isGuide && FightSceneMgr.sceneType == EmFightType.EmSceneType_BeiKao)
        {
            root.SetActive(true);
            StartCoroutine(Launch());
        }

    }

    private void ShowHand()
    {
        // Increments first, so the starting value of -1 shows index 0 on the first call.
        curClickIndex++;
        // Only the current balloon's parent is kept, so OnClickOpt must restore it before ShowHand
        // moves the next one.
        oriParent = targetQiQiuList[curClickIndex].transform.parent;
        targetQiQiuList[curClickIndex].transform.parent = this.transform;
        targetQiQiuList[curClickIndex].transform.SetSiblingIndex(2);
        hand.parent.parent = targetQiQiuList[curClickIndex].transform;
        hand.parent.localPosition = Vector3.zero;
        hand.parent.gameObject.SetActive(true);
        // Killing running tweens and resetting scale stops pulses from the previous balloon
        // stacking on the new one.
        hand.DOKill();
        hand.localScale = Vector3.one;
        hand.DOScale(0.5f, 0.8f).SetLoops(-1).OnComplete(() => {
            hand.DOScale(1, 0.8f);
        });
    }

    /// <summary>
    /// 点击播报按钮
    /// </summary>
    public static void OnClickOpt()
    {
        // The list is also empty when no guide ran, so calls outside the tutorial return here.
        if (instance.targetQiQiuList.Count == 0)
            return;
        instance.targetQiQiuList[curClickIndex].transform.parent = instance.oriParent;
        // Reaching the last index ends the guide: with three targets, the click at index 2 ends
        // it.
        if (curClickIndex >= instance.targetQiQiuList.Count-1)
        {
            Guide.isGuide = false;
            instance.EndGuide();
        }
        else
        {
            instance.ShowHand();
        }
    }
    /// <summary>
    /// 引导结束
    /// </summary>
    public void EndGuide()
    {
        root.SetActive(false);
        // The hand's holder is destroyed rather than hidden, so ShowHand cannot run again on this
        // object.
        Destroy(hand.parent.gameObject);
        Invoke("ShowTips" , 2);
        Single<UIMgr>.Instance.CloseMask();
        PlayerMgr.Instance.SavePlayerData();
    }

    void ShowTips()
    {
        TiShiTips tips = Single<UIMgr>.Instance.GetOneTips();
        tips.SetData("还有4个读音，加油哟!", new Color(221f / 255, 207f / 255, 169f / 255, 1), 2, 1);
        tips.Open();
    }

    /// <summary>
    /// 开始引导
    /// </summary>
    /// <returns></returns>
    IEnumerator Launch()
    {
        yield return null;
        yield return null;
        yield return null;
        Single<UIMgr>.Instance.OpenMask();
        // Only the first entry of GetBeiKaoList is used for the tutorial.
        DuoYingZiData duoYingZiData = FightSceneMgr.Instance.curGuanQiaData.GetBeiKaoList()[0];
        int foundCount = 0;
        //本组所有的正确读音
        foreach (var str in duoYingZiData.zhengqueList)
        {
            // Every correct string is compared with every balloon; the three branches accept the
            // same match and differ only by type, so balloons of any other type are skipped.
            foreach (var item in FightSceneMgr.Instance.QiQiuList)
            {
                if (item.data.Zimu.CompareTo(str) == 0 && item.data.type == EmZiMuType.EmType_Shen)
                {
                    foundCount++;
                    targetQiQiuList.Add(item);
                }
                else if (item.data.Zimu.CompareTo(str) == 0 && item.data.type == EmZiMuType.EmType_Yun)
                {
                    foundCount++;
                    targetQiQiuList.Add(item);
                }
                else if (item.data.Zimu.CompareTo(str) == 0 && item.data.type == EmZiMuType.EmType_Diao)
                {
                    foundCount++;
                    targetQiQiuList.Add(item);
                } 
            }
        }
        // The hand is shown only when exactly three balloons match, one each for initial, final
        // and tone. Any other count empties the list, so clicks are ignored, and leaves the mask
        // open with no hand.
        if (foundCount == 3)
        {
            ShowHand();
        }
        else
        {
            targetQiQiuList.Clear();
        }
    }

}
