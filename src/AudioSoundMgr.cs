/*
 * Tracks the music and sound players registered for the current scene and applies the stored
 * volumes to them. Setting CurMusicValue or CurSoundvalue stores the value and pushes it to every
 * remaining player of that kind, and players registered later get the stored value at once. Clear
 * empties both lists for a scene change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音乐音效管理 记录场景里的音源 统一设置音量
/// </summary>
public class AudioSoundMgr : Single<AudioSoundMgr>
{
    List<MusicSoundPlay> musicList = new List<MusicSoundPlay>();
    List<MusicSoundPlay> soundList = new List<MusicSoundPlay>();
    float musicValue = 1;
    float soundValue = 1;

    public float CurMusicValue
    {
        get { return musicValue; }
        set { musicValue = value; SetVolume(musicList, value); }
    }

    public float CurSoundvalue
    {
        get { return soundValue; }
        set { soundValue = value; SetVolume(soundList, value); }
    }

    static void SetVolume(List<MusicSoundPlay> list, float value)
    {
        // The Unity object check skips players whose objects have been destroyed.
        foreach (var item in list)
            if (item) item.SetVolume(value);
    }

    /// <summary>
    /// 场景开始 播放背景音乐
    /// </summary>
    public void Init()
    {
        foreach (var item in musicList)
            if (item) item.PlayMusic();
    }

    /// <summary>
    /// 切换场景前清除
    /// </summary>
    public void Clear()
    {
        musicList.Clear();
        soundList.Clear();
    }

    public void AddMusicSound(EmAudioType type, GameObject go)
    {
        MusicSoundPlay play = go.GetComponent<MusicSoundPlay>();
        // An existing player is reused, but registering the same object twice adds it to the list
        // twice.
        if (play == null)
            play = go.AddComponent<MusicSoundPlay>();
        if (type == EmAudioType.EmAudioType_Music)
        {
            musicList.Add(play);
            play.SetVolume(musicValue);
            // Music starts playing as soon as it is registered; sounds only receive their volume.
            play.PlayMusic();
        }
        else
        {
            soundList.Add(play);
            play.SetVolume(soundValue);
        }
    }

    public void StopMusic()
    {
        foreach (var item in musicList)
            if (item) item.Stop();
    }
}
