/*
 * Open picks an AI opponent, shows both sides' names, avatars and rank names, and after showTime
 * seconds sets the fight type to ShenXue and loads FightScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 匹配对手 显示双方后进入书写对战
/// </summary>
public class CompareUI : MonoBehaviour, UIBase
{
    public Text player_name;
    public Text ai_name;
    public Image player_icon;
    public Image ai_icon;
    public Text player_duanwei;
    public Text ai_duanwei;
    /// <summary>
    /// 显示双方的时间
    /// </summary>
    public float showTime = 2f;

    public void Open()
    {
        gameObject.SetActive(true);
        PlayerMgr.Instance.GetOneAi();
        Refresh();
        Invoke("StartShenXue", showTime);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        Show(PlayerMgr.player_Self, player_name, player_icon, player_duanwei);
        Show(PlayerMgr.Instance.AI_Data, ai_name, ai_icon, ai_duanwei);
    }

    void Show(PlayerData data, Text name, Image icon, Text duanwei)
    {
        name.text = data.name;
        ItemData item = GameMgr.instance.GetItemDataById(data.touxiangid);
        // When the avatar item or rank data is missing, the previous sprite or text stays.
        if (item != null)
            icon.sprite = Resources.Load<Sprite>(item.path);
        DuanWeiData duanWeiData = GameMgr.instance.GetDuanWeiData(data.duanWeiType);
        if (duanWeiData != null)
            duanwei.text = duanWeiData.name;
    }

    void StartShenXue()
    {
        FightSceneMgr.sceneType = EmFightType.EmSceneType_ShenXue;
        GameMgr.instance.LoadScene("FightScene");
    }
}
