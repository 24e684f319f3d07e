/*
 * Shows one letter or tone-mark ball using the skin of the player's chosen card, and keeps the
 * data it was built from. SetData has to run before the ball is shown, because it loads the
 * sprites and sizes both the visuals and the collider. QiQiuData stores the letters, and its Zimu
 * getter gives the tone mark instead whenever diaoType is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class QiQiu : MonoBehaviour,IPointerEnterHandler,IPointerDownHandler{
    //类型
    public EmZiMuType type;
    public QiQiuData data;
    //控件
    public Image img;
    public Text lable;
    //球背景
    public Image bg;
    //碟
    public List<Sprite> diaoList;
    public ButtonClickScale btclickScale;
    private void Start ()
    {
         // Registers this object as a sound source with the audio manager.
         Single<AudioSoundMgr>.Instance.AddMusicSound(EmAudioType.EmAudioType_Sound, gameObject);
    }

    //设置球状态
    public void SetData(QiQiuData data)
    {
        this.data = data;
        type = data.type;
        lable.text = data.Zimu;
        var item = GameMgr.instance.GetItemDataById(PlayerMgr.player_Self.kaPaiId);
        if (item != null) {
            // The card item's path names the normal sprite; adding "_h" gives the highlight
            // sprite.
            bg.sprite = Resources.Load<Sprite>(item.path);
            btclickScale.hightKuang.GetComponent<Image>().sprite = Resources.Load<Sprite>(item.path + "_h");
            btclickScale.hightKuang.GetComponent<Image>().SetNativeSize();
        }
        bg.SetNativeSize();
        // The collider matches the sprite's pixel size, so the hit area follows the chosen skin.
        bg.transform.GetComponent<BoxCollider2D>().size = bg.sprite.rect.size;
        img.gameObject.SetActive(false);
        // Only Diao balls go on; others keep the label and a hidden image.
        if (type != EmZiMuType.EmType_Diao) return;
        // NoNe shows the text. Other tone types show an image from diaoList, which must hold at
        // least four sprites.
        lable.gameObject.SetActive(data.diaoType == EmDiaoType.EmDiaoType_NoNe);
        img.gameObject.SetActive(!lable.gameObject.activeSelf);
        switch(data.diaoType)
        {
            case EmDiaoType.EmDiaoType_One:
                img.sprite = diaoList[0];
                break;
            case EmDiaoType.EmDiaoType_Two:
                img.sprite = diaoList[1];
                break;
            case EmDiaoType.EmDiaoType_Three:
                img.sprite = diaoList[2];
                break;
            case EmDiaoType.EmDiaoType_Four:
                img.sprite = diaoList[3];
                break;
        }
        // Sized after the sprite is set, so it fits the new tone mark.
        img.SetNativeSize();
    }
    public void OnPointerEnter(PointerEventData eventData) {

    }
    public void OnPointerDown(PointerEventData eventData) {
    }

    public void PlaySound() {
        GetComponent<MusicSoundPlay>().PlaySound(ClipName.ClipName_huadong);
    }
}
//球数据
public class QiQiuData
{
    //类型
    public EmZiMuType type;
    //字母
    private string ziMu;

    public string Zimu
    {
        get
        {
            // Whenever diaoType isn't Max, the stored letters are overwritten with the mark for
            // its number, where 0 to 4 map to marks and anything else gives an empty string.
            if(diaoType != EmDiaoType.EmDiaoType_Max)
            {
                ziMu = GetShenDiao((int)diaoType);
            }
            return ziMu;
        }
        set
        {
            ziMu = value;
        }
    }
    //图标
    public string icon;
    //碟
    public EmDiaoType diaoType = EmDiaoType.EmDiaoType_Max;

    public QiQiuData(EmZiMuType type,string zimu,EmDiaoType diaoType,int icon)
    {
        this.type = type;
        // This is set before diaoType, so the raw letters are stored first and the getter replaces
        // them later.
        Zimu = zimu;
        this.diaoType = diaoType;
        // If the icon id has no item, icon stays null.
        if(GameMgr.instance.GetItemDataById(icon) == null) {
            return;
        }
        this.icon = GameMgr.instance.GetItemDataById(icon).name;
    }

    //碟
    string GetShenDiao(int index)
    {
        if (index == 0) return "轻声";else if(index == 1) return "ˉ";
        else if(index == 2) return "ˊ";else if(index == 3) return "ˇ";
        else if(index == 4) return "ˋ";else 
            return string.Empty;
    }
}
