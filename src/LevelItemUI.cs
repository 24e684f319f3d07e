/*
 * One level button. SetData shows the level number and a lock sprite. A click on a playable level
 * stores it as the selected level and loads the fight scene. A click on the first locked level
 * offers a video that unlocks it. With DebugConfig.OpenDebug set, the lock checks are skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelItemUI : MonoBehaviour
{
	public Text level;

	public Image lockObj;

	private GuanQiaData data;

	/// <summary>
	/// Index 0 marks open levels, index 1 locked levels, and index 2 the level directly after the
	/// last one reached, so the list needs at least three sprites.
	/// </summary>
	public List<Sprite> spr_list;
	void Start()
	{
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, this.gameObject);
	}
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void SetData(GuanQiaData data)
	{
		if (data == null)
			return;

		this.data = data;
		this.level.text = data.level.ToString ();

		if (!DebugConfig.OpenDebug) {
			this.lockObj.sprite = data.IsLocked (DataMgr.curBeiKaoLevel) ? spr_list [1] : spr_list [0];
			this.level.gameObject.SetActive (!data.IsLocked (DataMgr.curBeiKaoLevel));
			// The next level to unlock gets sprite 2 even though it stays locked. For example,
			// with curBeiKaoLevel 7 this applies to level 8.
			if ((DataMgr.curBeiKaoLevel + 1) == data.level) {
				this.lockObj.sprite = spr_list[2];
			}
		}
	}

	public void OnClickLevelBut()
	{
		if (data == null)
			return;
		
		if (!DebugConfig.OpenDebug && data.IsLocked (DataMgr.curBeiKaoLevel)) {
			if ((DataMgr.curBeiKaoLevel + 1) == data.level) {
				// Once the video finishes, the level is unlocked and the whole grid is refreshed
				// to show it.
				SDKMgr.instance.PlayVedio (-2, () => {
					DataMgr.ForceUnLockNextLevel ();
					Single<UIMgr>.Instance.guanQiaSelectUI.Refresh();
				});
			}
			return;
		}

		DataMgr.curSelectBeiKaoLevel = data.level;
		FightSceneMgr.sceneType = EmFightType.EmSceneType_BeiKao;
		GameMgr.IsBeiKaoSceneToMain = false;
		SoundMgr.Instance.PlaySound (ClipName.ClipName_guanQia);
		GameMgr.instance.LoadScene ("FightScene");
	}
}
