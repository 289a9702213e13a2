/*
 * Plays named clips on the AudioSources of the object named AudioManager, which Instance finds on
 * first use. Common sounds use the first source and special sounds the second, so one of each can
 * sound at the same time, while a new sound on a source cuts off whatever was playing there.
 */
using UnityEngine;

/**
 * 富饶之地_音效播放管理
 * */
public class Cita_AudioManager : MonoBehaviour
{
    private static Cita_AudioManager instance = null;

    /// <summary>
    /// 按名字查找的音效, 名字即播放时给出的声音名
    /// </summary>
    public AudioClip[] audioClips;

    public static Cita_AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.Find("AudioManager").GetComponent<Cita_AudioManager>();
            }
            return instance;
        }
    }

    /*
     * 播放游戏中的通用音效(按钮等), 用第1个音源
     * */
    public void PlaySoundGameCommon(string soundFile)
    {
        Play(0, soundFile);
    }

    /*
     * 播放特殊音效(倒计时等), 用第2个音源
     * */
    public void PlaySpecialSound(string soundFile)
    {
        Play(1, soundFile);
    }

    private void Play(int sourceIndex, string soundFile)
    {
        if (!CommonFunc.EnablePlayAudio())
        {
            return;
        }
        // This object needs at least two AudioSources, since special sounds use index 1.
        AudioSource audioSource = GetComponents<AudioSource>()[sourceIndex];
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.clip = GetAudioClip(soundFile);
        audioSource.Play();
    }

    private AudioClip GetAudioClip(string audioName)
    {
        // Returns null when no clip has that name, and the source is then given that null clip to
        // play.
        foreach (AudioClip clip in audioClips)
        {
            if (clip != null && clip.name.Equals(audioName))
            {
                return clip;
            }
        }
        return null;
    }
}
