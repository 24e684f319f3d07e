/*
 * Wraps a single AudioSource that is added on first use and shared by PlayMusic and PlaySound, so
 * playing a sound replaces whatever clip was on it, including the looping music. Clips come from
 * Resources by path, and Resources.Load returns null when no clip is found.
 */
using UnityEngine;

/// <summary>
/// 音源 背景音乐循环播放 音效对象播放点击音
/// </summary>
public class MusicSoundPlay : MonoBehaviour
{
    AudioSource source;

    AudioSource Source()
    {
        if (source == null)
            source = gameObject.AddComponent<AudioSource>();
        return source;
    }

    public void SetVolume(float value)
    {
        Source().volume = value;
    }

    public void PlayMusic()
    {
        Source().clip = Resources.Load<AudioClip>("Sound/bgm");
        Source().loop = true;
        Source().Play();
    }

    public void PlaySound(ClipName clip)
    {
        Source().clip = Resources.Load<AudioClip>("Sound/" + clip);
        Source().Play();
    }

    public void Stop()
    {
        Source().Stop();
    }
}
