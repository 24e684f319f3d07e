/*
 * Shows one shop entry. SetData sets the price and icon and toggles the owned, equipped and locked
 * markers. When stageId is set, it also shows the rank that stageId names. A click on an owned
 * item applies it through SetDataByShop and refreshes the main and shop screens. For an item not
 * yet owned, a click opens the buy confirmation if CanBuyItem allows it, and the other tip screen
 * if not.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemUI : MonoBehaviour
{
	private ItemData data;

	public EmItemType type;

	public Text lockTxt;

	public GameObject hadGet;

	public GameObject weijiesuo;

	public GameObject yizhuangban;

	public Text prices;

	public Image icon;

	public Button BuyBut;

	public GameObject obj1;

	public GameObject obj2;


	public ItemData GetData()
	{
		return this.data;
	}

	public void SetData(ItemData data)
	{
		if (data == null)
			return;
		
		this.data = data;

		prices.text = data.price.ToString ();

		type = data.type;

		icon.sprite = Resources.Load<Sprite> (data.path);

		if (data.stageId != 0) {
			// A nonzero stageId is cast directly to the rank enum to find the rank shown on obj2.
			DuanWeiData duanWeiData = GameMgr.instance.GetDuanWeiData ((EmDuanWeiType)data.stageId);
			if (duanWeiData != null) {
				obj2.transform.Find ("icon/name").GetComponent<Text> ().text = duanWeiData.name;
				obj2.transform.Find ("icon").GetComponent<Image>().sprite = Resources.Load<Sprite> (duanWeiData.iconPath);
			}
		}
		if (PlayerMgr.player_Self.IsHadItem (data.id)) {
			weijiesuo.SetActive (false);
			// For an owned item, the equipped marker and the "had" marker are opposites, and the
			// parent of obj1 is hidden.
			yizhuangban.SetActive (PlayerMgr.player_Self.IsZhuangBan (data.id));
			hadGet.SetActive (!yizhuangban.activeSelf);
			this.obj1.transform.parent.gameObject.SetActive (false);
		} else {
			weijiesuo.SetActive (true);
			// For an unowned item, obj1 shows when there is no stageId and obj2 when there is one.
			obj1.gameObject.SetActive (data.stageId == 0);
			obj2.gameObject.SetActive (data.stageId != 0);
		}
	}

	public void Refresh()
	{
		// Reruns SetData with the stored item; before the first SetData, data is null and nothing
		// changes.
		this.SetData (this.data);
	}

	public void OnClickBut()
	{
		// Stored in the static ShopUI.curSelectedItem before branching, so it is set for whichever
		// screen opens below.
		ShopUI.curSelectedItem = this;
		if (PlayerMgr.player_Self.IsHadItem (data.id)) {
			PlayerMgr.player_Self.SetDataByShop (data);
			Single<UIMgr>.Instance.mainUI.Refresh ();
			Single<UIMgr>.Instance.shopUI.Refresh ();
			return;
		}
		if (PlayerMgr.player_Self.CanBuyItem (data.id)) {
			Single<UIMgr>.Instance.buyOkUI.Open ();
		} else {
			Single<UIMgr>.Instance.tishiUI2.Open ();
		}
	}
}
