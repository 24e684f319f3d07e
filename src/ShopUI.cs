/*
 * Builds the shop list on the first Refresh, one ShopItemUI per entry of
 * GameMgr.instance.itemDataDic in the dictionary's enumeration order. After that the entries are
 * never rebuilt, and each later Refresh only asks the existing entries to refresh themselves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商城 每个道具一项
/// </summary>
public class ShopUI : MonoBehaviour, UIBase
{
    public static ShopItemUI curSelectedItem;
    public GameObject shopItemPrefab;
    public Transform content;
    private List<ShopItemUI> itemList = new List<ShopItemUI>();

    public void Open()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        if (itemList.Count == 0)
        {
            foreach (var item in GameMgr.instance.itemDataDic.Values)
            {
                ShopItemUI itemUI = Instantiate(shopItemPrefab).GetComponent<ShopItemUI>();
                // The parent is set before the scale is reset to one, so the entry ends up at unit
                // scale inside content.
                itemUI.transform.parent = content;
                itemUI.transform.localScale = Vector3.one;
                itemUI.SetData(item);
                itemList.Add(itemUI);
            }
            return;
        }
        foreach (var item in itemList)
        {
            item.Refresh();
        }
    }
}
