/*
 * Runs the settings panel. Refresh copies the music and sound volumes from AudioSoundMgr into the
 * sliders, and the slider handlers write changes back. Close saves game data through GameMgr.
 * Renaming opens the name input and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUI : MonoBehaviour, UIBase
{
	public Slider music;

	public Slider sound;

	public GameObject back;

	public Text playerName;

	public void OnClickGaiMing()
	{
		Single<UIMgr>.Instance.inputName.Open ();
		// Hides the panel directly instead of through Close, so no save happens on this path.
		this.gameObject.SetActive (false);
	}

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
		// Every Close saves, whether it comes from the close button or from another caller.
		GameMgr.instance.SaveData ();
	}

	public void OnClickClose()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_off);
		Close ();
	}

	public void Refresh()
	{
		music.value = Single<AudioSoundMgr>.Instance.CurMusicValue;
		sound.value = Single<AudioSoundMgr>.Instance.CurSoundvalue;

		playerName.text = PlayerMgr.player_Self.name;
	}

	public void OnMusicChange()
	{
		Single<AudioSoundMgr>.Instance.CurMusicValue = music.value;
	}

	public void OnSoundChange()
	{
		Single<AudioSoundMgr>.Instance.CurSoundvalue = sound.value;
	}
}
