/*
 * Plays UI sounds through one MusicSoundPlay on a GameObject that is made on the first call and
 * kept across scene loads; the volume is read again from AudioSoundMgr before every sound.
 */
using UnityEngine;

/// <summary>
/// 界面音效
/// </summary>
public class SoundMgr : Single<SoundMgr>
{
    MusicSoundPlay play;

    public void PlaySound(ClipName clip)
    {
        if (play == null)
        {
            GameObject go = new GameObject("SoundMgr");
            Object.DontDestroyOnLoad(go);
            play = go.AddComponent<MusicSoundPlay>();
        }
        play.SetVolume(Single<AudioSoundMgr>.Instance.CurSoundvalue);
        play.PlaySound(clip);
    }
}
