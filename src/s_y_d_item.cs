using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character slot: plain text, or a tone image when a tone is given.
/// </summary>
public class s_y_d_item : MonoBehaviour
{
    public Text text;
    //辞在前 词在后
    public Text ci;
    //分词字典图片
    public Image image;
    //分词声调
    public Image diao;
    //声调图片
    public List<Sprite> diaoList;

    public void Clear()
    {
        text.text = "";

        if (ci != null) {
            ci.text = "";
        }

        if (ci != null)
        {
            ci.color = Color.black;
        }
        text.color = Color.black;

        if (diao != null)
        {
            diao.color = Color.black;
            diao.gameObject.SetActive(false);
        }
    }

    public void SetText(string content, EmDiaoType type) {
        text.text = content;

        // NoNe and Max mean no tone. Any other tone hides the text and shows sprite (int)type-1,
        // so diaoList holds the tones in enum order starting at index 0.
        if (diao != null && (type != EmDiaoType.EmDiaoType_NoNe && type != EmDiaoType.EmDiaoType_Max))
        {
            text.text = "";
            diao.gameObject.SetActive(true);
            diao.sprite = diaoList[(int)type-1];
        }

            
    }

    public void SetColor(Color c) {
        if (ci != null)
        {
            ci.color = c;
        }
        text.color = c;
        if (diao)
        {
            diao.color = c;
        }
    }

}
