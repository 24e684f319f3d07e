using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class QiPaoItem : MonoBehaviour {
    //动效播放后的收回时间
    public float delay = 5f;
    public Text t;
    public Image m;
    public void Launch()
    {
        // Restores full alpha, so a bubble that faded earlier shows again. FadeIn then fades both
        // parts over one second after delay; a fade still pending or running is dropped first.
        CancelInvoke("FadeIn");
        t.DOKill();
        m.DOKill();
        m.color = new Color(m.color.r,m.color.g,m.color.b,1);
        t.color = new Color(t.color.r,t.color.g,t.color.b,1);
        Invoke("FadeIn",delay);
    }

    public void FadeIn()
    {
        t.DOFade(0,1);
        m.DOFade(0,1);
    }
}
