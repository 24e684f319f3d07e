/*
 * Plays every DOTweenAnimation on this object from its start. With isAutoDes set, the object
 * destroys itself when a LocalMove tween completes; otherwise OnFinished can deactivate it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using UnityEngine.Events;

public class ItemAnim : MonoBehaviour {

    public Text lab;

    public void Launch(bool isAutoDes = false) {
        gameObject.SetActive(true);
        var anims = GetComponents<DOTweenAnimation>();
        foreach (var item in anims)
        {
            item.DORestart();
            item.DOPlay();
            if(isAutoDes&& item.animationType == DOTweenAnimationType.LocalMove)
            {
                item.onComplete.AddListener(CallBack);
            }
        }
    }

    void CallBack() {
        Destroy(gameObject);
    }

    public void OnFinished() {
        gameObject.SetActive(false);
    }

    public void SetData(int score,string opt = "+",string opt2 = "") {
        
        // The label is prefix, number, suffix, so SetData(5, "-", "S") shows -5S.
        lab.text = opt+score + opt2;
    }



}
