/*
 * Runs the main menu. Refresh shows the avatar, coins, name, rank and whether the double-coin
 * button appears. The buttons open the other screens through the UIMgr singleton, and each also
 * destroys the last coin tip if one exists. Start registers the buttons with AudioSoundMgr and
 * reopens level select when returning from a BeiKao fight. The coin button plays a video whose
 * callback adds 100 coins, stores "GetCoined" and shows a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainUI : MonoBehaviour, UIBase
{
	public Image roleIcon;

	public Text coinTxt; 

	public Text playerName;

	public GameObject doubleCoinBut;

	public RoleUI roleUI;

	public GameObject beikao;

	public GameObject shenxue;

	public GameObject shezhi;

	public GameObject duanwei;

	public GameObject shangcheng;

	public Image duanweiIcon;

	public Text duanweiText;

	/// <summary>
	/// Holds the last tip shown by DoubleCoinCallBack.
	/// </summary>
	TiShiTips tips;

	void  Start()
	{
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, beikao);
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, shenxue);
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, shezhi);
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, duanwei);
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, shangcheng);

		// GameMgr.IsBeiKaoSceneToMain marks a return from a BeiKao fight. GuanQiaSelectUI.Close
		// clears it, as does a level click.
		if (GameMgr.IsBeiKaoSceneToMain) {
			Single<UIMgr>.Instance.guanQiaSelectUI.Open ();
		}

		// The parent object is registered as a music source, unlike the buttons, which are
		// registered as sound sources.
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Music,transform.parent.gameObject);
	}

	public void OnClickGetCoinBut()
	{
		SDKMgr.instance.PlayVedio (-1, () => {
			// The callback goes through UIMgr's mainUI instead of capturing this instance.
			Single<UIMgr>.Instance.mainUI.DoubleCoinCallBack();
		});
	}

	public void DoubleCoinCallBack()
	{
		PlayerMgr.Instance.AddPlayerCoin (100,true);
		// Stores the flag before Refresh, which then rereads the coin count and the double-coin
		// button's visibility.
		Single<DataMgr>.Instance.SaveCacheData_Int ("GetCoined", 1);
		Refresh ();
		tips = Single<UIMgr>.Instance.GetOneTips ();
		tips.SetData ("获得金币+" + 100, Color.white, 3f, 0);
		tips.Open ();
	}

	public void OnClickSetBut()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_UIanniu);
		Single<UIMgr>.Instance.setUI.Open ();
		 
		if(tips != null)
		{
			tips.Des ();
		}
	}

	public void OnClickDuanWeiBut()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_UIanniu);
		Single<UIMgr>.Instance.duanweiUI.Open ();
		if (tips != null) {
			tips.Des ();
		}
	}

	public void OnClickShopBut()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_shop);
		Single<UIMgr>.Instance.shopUI.Open ();

		if (tips != null) {
			tips.Des ();
		}
	}

	public void OnClickBeiKaoBut()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_moshi);
		Single<UIMgr>.Instance.guanQiaSelectUI.Open ();

		if (tips != null) {
			tips.Des ();
		}
	}

	public void OnClickShenXueBut()
	{
		if (tips != null) {
			tips.Des ();
		}
		SoundMgr.Instance.PlaySound (ClipName.ClipName_moshi);
		// ShenXue opens only after curBeiKaoLevel reaches the unlock level; before that, a tip
		// screen opens with an empty message.
		if (DataMgr.curBeiKaoLevel < DataMgr.LEVEL_SHENXUE_UNLOCK_BEIKAO_LEVELS) {
			Single<UIMgr>.Instance.tishiUI.Open (string.Empty);
		} else {
			// Sets the static ShenXueUI.isFromMainEnter before the comparison screen opens.
			ShenXueUI.isFromMainEnter = true;
			Single<UIMgr>.Instance.compareUI.Open();
		}
	}

	public void Refresh()
	{
		ItemData itemData = GameMgr.instance.GetItemDataById (PlayerMgr.player_Self.touxiangid);
		if (itemData != null) {
			roleIcon.sprite = Resources.Load<Sprite> (itemData.path);
		}
		coinTxt.text =  PlayerMgr.player_Self.GetCoins().ToString();
		doubleCoinBut.SetActive (GameMgr.instance.IsShowDoubleCoin ());

		playerName.text = PlayerMgr.player_Self.name;

		itemData = GameMgr.instance.GetItemDataById (PlayerMgr.player_Self.roleId);
		roleUI.Refresh ();


		DuanWeiData duanWei = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType);
		if (duanWei != null) {
			duanweiIcon.sprite = Resources.Load<Sprite> (duanWei.iconPath);
			duanweiText.text = duanWei.name;
		}
	}

	public void Open()
	{
		this.gameObject.SetActive (true);
		// Starts the thought-bubble loop before the display is refreshed.
		roleUI.RoleSikaoAnim ();
		Refresh ();
	}

	public void Close()
	{
		this.gameObject.SetActive (false);
	}
}
