/*
 * Shows the player's rank screen: current and next rank, a progress bar toward the next rank, and
 * two reward slots. Open calls Refresh for a still view of the current state. OnShenLi handles a
 * finished match. Refresh_BeforeShenLi reads PlayerMgr.Instance.IsLevelUpDuanWei (1 for a rise, -1
 * for a fall, anything else for no rank change) to pick the shown ranks and the bar's start and
 * end values. The Refresh_OnShenLi coroutine then moves the bar between them and refreshes,
 * through PlayAnim on a rank change. The stored callBack runs once at the end, and
 * IsLevelUpDuanWei is set back to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;


public class DuanWeiUI : MonoBehaviour, UIBase
{
	public Text curDuanWei_Txt;
	public Text nextDuanWei_Txt;
	public Image curDuanWei_Icon;
	public Image nextDuanWei_Icon;

	public Slider duanwei_slider;

	public Text slider_txt;

	/// <summary>
	/// Slot 0 shows the rank's bonus percentage and slot 1 the reward item's icon. Each slot's
	/// first child is switched on or off, and the paths "root/Text" and "root/icon" must exist
	/// under them.
	/// </summary>
	public List<Image> duanwei_reward_iconList = new List<Image>();

	public GameObject back;

	[HideInInspector]
	public GameObject scaleTarget;
		
	/// <summary>
	/// Set by OnShenLi; whichever of the coroutine or DelayCallBack finishes the sequence invokes
	/// it once and clears it.
	/// </summary>
	private Action callBack;

	void Start()
	{
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, back);
	}

	public void Open()
	{
		this.gameObject.SetActive (true);
		Refresh ();
	}

	public void Close()
	{
		this.gameObject.SetActive (false);
	}

	public void Refresh()
	{
		DuanWeiData data = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType);
		if (data == null)
			return;
		
		curDuanWei_Icon.sprite = Resources.Load<Sprite> (data.iconPath);
		curDuanWei_Txt.text = data.name;
		// The top rank has no next rank, so the bar is hidden; its rewards are shown below.
		if (PlayerMgr.player_Self.duanWeiType == EmDuanWeiType.EmDuanWeiType_BoShiShen_4) {
			this.duanwei_slider.gameObject.SetActive (false);
		} else {
			// The next rank is taken as the enum value one higher than the player's current rank.
			DuanWeiData nextData = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType + 1);
			// A missing next rank returns here, before the reward slots below are updated.
			if (nextData == null)
				return;
			nextDuanWei_Icon.sprite = Resources.Load<Sprite> (nextData.iconPath);
			nextDuanWei_Txt.text = nextData.name;

			// Multiplying by 1f makes this a floating-point division, so 3 of 5 wins gives 0.6
			// rather than 0.
			duanwei_slider.value = PlayerMgr.player_Self.curDuanweiLevelUpNum / (data.duanweiLevelUpCount * 1f);
			slider_txt.text = PlayerMgr.player_Self.curDuanweiLevelUpNum+"/"+data.duanweiLevelUpCount;
		}

		// A missing reward item hides slot 1's content instead of leaving the previous icon.
		ItemData _data = GameMgr.instance.GetItemDataById (data.getItemId);
		if (_data == null) {
			duanwei_reward_iconList [1].transform.GetChild (0).gameObject.SetActive (false);
		} else {
			duanwei_reward_iconList [1].transform.GetChild (0).gameObject.SetActive (true);
			duanwei_reward_iconList [1].transform.Find ("root/icon").GetComponent<Image>().sprite = Resources.Load<Sprite> (_data.path);
		}

		duanwei_reward_iconList [0].transform.GetChild (0).gameObject.SetActive (true);
		duanwei_reward_iconList [0].transform.Find ("root/Text").GetComponent<Text> ().text = data.JiaChen()+"%";

	}

	public void OnClickBackBut()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_off);
		Close ();
	}


	public void OnShenLi(Action callBack = null)
	{
		this.callBack = callBack;
		float f1, f2; 
		// Must run before the coroutine starts, because it sets the labels and the slider's
		// starting value that the animation moves from.
		this.Refresh_BeforeShenLi (out f1, out f2);
		StartCoroutine(Refresh_OnShenLi(f1, f2));
	}

	IEnumerator  Refresh_OnShenLi(float f1, float f2)
	{
		// Each frame adds (f2 - f1) / 50, so the bar takes about 50 frames whatever the distance.
		// For example, 0 to 0.2 moves 0.004 per frame.
		float speed = 50f;
		float f = f1;

		// The sign chooses which comparison clamps f to f2, so the bar never overshoots in either
		// direction.
		float sign = Mathf.Sign (f2 - f1);

		// Equal values (a rise to the top rank, a fall to the lowest) skip the bar and only finish.
		while (f1 != f2) {
			yield return null;
			f+= (f2 - f1) / speed;
			if (sign > 0) {
				if (f >= f2) {
					f = f2;
					duanwei_slider.value = f;
					break;
				}
			}else if(sign < 0){
				if (f <= f2) {
					f = f2;
					duanwei_slider.value = f;
					break;
				}
			}
			duanwei_slider.value = f;
		}

		// A rank change plays the icon pulse instead. That path refreshes and fires the callback
		// through DelayCallBack.
		if (PlayerMgr.Instance.IsLevelUpDuanWei != 0) {
			// PlayAnim only starts tweens and returns, so the reset below happens before the pulse
			// has finished.
			PlayAnim ();
		}
		else{
			Refresh ();
			yield return new WaitForSeconds (1f);
			if (callBack != null) {
				callBack ();
				callBack = null;
			}
		}
		// Cleared so that a later OnShenLi without a new rank change takes the same-rank branch.
		PlayerMgr.Instance.IsLevelUpDuanWei = 0;

	}

	/// <summary>
	/// Both icons grow to 1.3 over 0.5 s. When the current icon's growth ends, Refresh switches the
	/// screen to the new rank. Both icons then shrink back after a 0.3 s delay, and 1 s after the
	/// current icon's shrink ends, DelayCallBack fires the callback.
	/// </summary>
	private void PlayAnim()
	{
		Tweener t1 = curDuanWei_Icon.transform.DOScale (1.3f, 0.5f);
		Tweener t2 = nextDuanWei_Icon.transform.DOScale (1.3f, 0.5f);
		t1.OnComplete(() =>
			{
				Refresh();
				Tweener _t = curDuanWei_Icon.transform.DOScale(1f, 0.5f);
				_t.SetDelay(0.3f);
				_t.OnComplete(() =>
				{
					// Invoke finds the method by name, so this string must match DelayCallBack.
					Invoke("DelayCallBack", 1f);	
				});
				_t.Play();

				Tweener _t2 = nextDuanWei_Icon.transform.DOScale(1f, 0.5f);
				_t2.SetDelay(0.3f);
				_t2.Play();
			});

		t1.Play ();
		t2.Play ();


	}

	private void DelayCallBack()
	{
		if (callBack != null) {
			callBack ();
			callBack = null;
		}
	}


	/// <summary>
	/// Fills the screen from the rank held before the match and returns the bar's start and end
	/// values. The labels are not changed during the animation.
	/// </summary>
	private void Refresh_BeforeShenLi(out float f1, out float f2)
	{
		f1 = 0f; f2 = 0f;
		DuanWeiData data = null; 	DuanWeiData nextData = null;
		if (PlayerMgr.Instance.IsLevelUpDuanWei == 1) {
			// On a rise, data is the rank that was left (enum minus one) and nextData is the new
			// rank. The bar goes from 0 to one step of the new rank, for example 0 to 0.2 when it
			// needs 5.
			data = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType-1);//升级前的
			nextData = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType);//升级后的

			// Reaching the top rank shows that rank on both sides with the bar at 1, so no bar
			// movement happens.
			if (PlayerMgr.player_Self.duanWeiType == EmDuanWeiType.EmDuanWeiType_BoShiShen_4) {
				data = nextData;
				f1 = 1;
				f2 = 1;
			} else {
				f1 = 0;	
				f2 = 1f / (nextData.duanweiLevelUpCount * 1f);
			}

		} else if(PlayerMgr.Instance.IsLevelUpDuanWei == -1) {
			// On a fall, data is the rank that was left (enum plus one). The bar drops from 1 to
			// (count - 1) / count of the current rank, for example 1 to 0.75 when count is 4.
			data = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType+1);
			nextData = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType);
			// At the lowest rank there is nothing below, so the screen shows that rank and the one
			// above, with the bar fixed at 0.
			if (PlayerMgr.player_Self.duanWeiType == EmDuanWeiType.EmDuanWeiType_XueQianBan_0) {
				data = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType);
				nextData = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType+1);
				f1 = 0;
				f2 = 0;
			} else {
				f1 = 1;	
				f2 = (nextData.duanweiLevelUpCount - 1) / (nextData.duanweiLevelUpCount * 1f);
			}
		}else{
			data = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType);
			// The top rank has no next rank, so it is shown as its own next, as on the rise to it.
			nextData = GameMgr.instance.GetDuanWeiData (PlayerMgr.player_Self.duanWeiType+1) ?? data;
			// With no rank change, a win moves the bar up one step and a loss moves it down one
			// step. For example, 3 of 5 after a win goes 0.4 to 0.6, and after a loss goes 0.8 to
			// 0.6.
			if (PlayerMgr.player_Self.IsShenLi (PlayerMgr.Instance.AI_Data.score)) {
				f1 = (PlayerMgr.player_Self.curDuanweiLevelUpNum - 1)/ (data.duanweiLevelUpCount * 1f);
				f2 = PlayerMgr.player_Self.curDuanweiLevelUpNum / (data.duanweiLevelUpCount * 1f);
			} else {
				f2 = PlayerMgr.player_Self.curDuanweiLevelUpNum / (data.duanweiLevelUpCount * 1f);
				f1 = (PlayerMgr.player_Self.curDuanweiLevelUpNum + 1)/ (data.duanweiLevelUpCount * 1f);
			}
		}
		curDuanWei_Icon.sprite = Resources.Load<Sprite> (data.iconPath);
		curDuanWei_Txt.text = data.name;

		nextDuanWei_Icon.sprite = Resources.Load<Sprite> (nextData.iconPath);
		nextDuanWei_Txt.text = nextData.name;

		duanwei_slider.value = f1;
		// The label shows the starting count recovered from f1, for example 0.4 × 5 gives "2/5".
		slider_txt.text = (int)(f1 * data.duanweiLevelUpCount)+"/"+data.duanweiLevelUpCount;

		// The reward slots reflect data, which is the rank before the change, until the final
		// Refresh replaces them.
		ItemData _data = GameMgr.instance.GetItemDataById (data.getItemId);
		if (_data == null) {
			duanwei_reward_iconList [1].transform.GetChild (0).gameObject.SetActive (false);
		} else {
			duanwei_reward_iconList [1].transform.GetChild (0).gameObject.SetActive (true);
			duanwei_reward_iconList [1].transform.Find ("root/icon").GetComponent<Image>().sprite = Resources.Load<Sprite> (_data.path);
		}

		duanwei_reward_iconList [0].transform.GetChild (0).gameObject.SetActive (true);
		duanwei_reward_iconList [0].transform.Find ("root/Text").GetComponent<Text> ().text = data.JiaChen()+"%";

	}

}
