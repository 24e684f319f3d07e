/*
 * Confirmation panel for buying the item selected in ShopUI. OK buys it for the local player,
 * refreshes the item, main and shop UIs, then closes; No just closes.
 */
using UnityEngine;
using UnityEngine.UI;


public class BuyOkUI : MonoBehaviour, UIBase {

    public void Open() {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Close() {
        gameObject.SetActive(false);
    }

    public void Refresh() {

    }

    public void OnClickOkBut() {
        PlayerMgr.player_Self.BuyItem(ShopUI.curSelectedItem.GetData());
        ShopUI.curSelectedItem.Refresh();
        UIMgr.Instance.mainUI.Refresh();
        UIMgr.Instance.shopUI.Refresh();
        Close();
    }

    public void OnClickNoBut() {
        Close();
    }

}
