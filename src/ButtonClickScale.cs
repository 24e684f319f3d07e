/*
 * Toggles a balloon's selection on pointer down, or on pointer enter while the left button is
 * held, so a drag toggles each balloon it crosses. Each toggle shows or hides hightKuang, sets
 * isClick, plays the balloon's sound and, during the guide, reports the click to Guide.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 气球的点击 按下或按住划过时切换选中和高亮
/// </summary>
public class ButtonClickScale : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    public bool isClick;
    public bool isSelectedStage;
    public GameObject hightKuang;

    public void OnPointerDown(PointerEventData eventData)
    {
        Click();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Input.GetMouseButton(0))
            Click();
    }

    void Click()
    {
        // Entering an already selected balloon deselects it.
        isSelectedStage = !isSelectedStage;
        hightKuang.SetActive(isSelectedStage);
        isClick = true;
        GetComponent<QiQiu>().PlaySound();
        // 新手引导时 手指指着的气球被提到引导节点下
        if (Guide.isGuide && transform.parent.GetComponent<Guide>() != null)
            Guide.OnClickOpt();
    }

    public void CancelSelect()
    {
        isSelectedStage = false;
        hightKuang.SetActive(false);
    }
}
