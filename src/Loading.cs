/*
 * Shows the loading screen once per process: the first Start sets GameMgr.IsLoaded, waits
 * loadingInterval, fades every child Graphic to transparent, hides the object and requests a
 * screen ad, while later scenes hide it at once.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 用于Loading逻辑
/// </summary>
public class Loading : MonoBehaviour
{
    /// <summary>
    /// Loading持续时间
    /// </summary>
    [Header("加载时间")]
    public float loadingInterval;
    /// <summary>
    /// 淡入淡出持续时间
    /// </summary>
    [Header("淡出动画时间")]
    public float fadeOutInterval = 1.5f;


    void Start()
    {
        if (!GameMgr.IsLoaded)
        {
            GameMgr.IsLoaded = true;
            //加载效果动画，需要几秒才完成
            StartCoroutine(Load());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
	/// 加载动画
	/// </summary>
	/// <returns></returns>
	private IEnumerator Load()
    {
        yield return new WaitForSeconds(loadingInterval);
        foreach (var graphic in transform.GetComponentsInChildren<Graphic>())
        {
            graphic.DOFade(0, fadeOutInterval);
        }
        // The extra 0.2 seconds lets the fades, which last fadeOutInterval, end before the object
        // is disabled.
        yield return new WaitForSeconds(fadeOutInterval + 0.2f);
        gameObject.SetActive(false);
        SDKMgr.instance.PlayScreenAd(1, () =>
        {

        });
    }

}
