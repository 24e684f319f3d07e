/*
 * Handles the rename dialog: OnClickOk checks the typed name and either shows a red tip and resets
 * the field to the current name, or stores the new name on the player, saves, refreshes the main
 * UI and closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 修改名称
/// </summary>
public class InputName : MonoBehaviour , UIBase {

    /// <summary>
    /// 输入控件
    /// </summary>
    public InputField input;

    /// <summary>
    /// 点击OK按钮
    /// </summary>
    public void OnClickOk()
    {
        TiShiTips tishi = Single<UIMgr>.Instance.GetOneTips();
        if (GameMgr.instance.IsMingGanCi(input.text))
        {
            tishi.SetData("输入不符合规范!", Color.red);
            tishi.Open();
            Refresh();
            return;
        }
        if (String.IsNullOrEmpty(input.text))
        {
            tishi.SetData("输入名称为空!", Color.red);
            tishi.Open();
            Refresh();
            return;
        }
        // Submitting the unchanged current name is rejected.
        if (input.text.Equals(PlayerMgr.player_Self.name))
        {
            tishi.SetData("名称已存在!", Color.red);
            tishi.Open();
            Refresh();
            return;
        }
        // Length counts UTF-16 code units, so seven Chinese characters pass and an eighth fails.
        if (input.text.Length > 7)
        {
            tishi.SetData("名称最多七个字!", Color.red);
            tishi.Open();
            Refresh();
            return;
        }
        tishi.SetData("改名成功!", Color.red);
        tishi.Open();
        PlayerMgr.player_Self.name = input.text;
        PlayerMgr.Instance.SavePlayerData();
        Single<UIMgr>.Instance.mainUI.Refresh();
        Close();
    }

    /// <summary>
    /// 点击No按钮
    /// </summary>
    public void OnClickNo()
    {
        Close();
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
        // Each Open refills the field with the current name.
        Refresh();
    }

    public void Refresh()
    {
        input.text = PlayerMgr.player_Self.name;
    }
}
