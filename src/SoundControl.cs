/*
 * Plays one-shot sound effects and honours a sound on/off setting read from SoundManager. Awake
 * publishes the component as a static instance and pools every AudioSource already on the object.
 * PlaySound maps a SoundType to one of the inspector clips and passes it to PlayAudioClip.
 * PlayAudioClip plays the clip on the first idle source, or adds a new source when all are busy,
 * so the pool only grows. The setting is cached, so Refresh must run after it changes, as the main
 * window's sound button does.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundControl : MonoBehaviour
{
    /// <summary>
    /// ---------------------------------------------------------------------
    /// 一般音效
    /// ---------------------------------------------------------------------
    /// </summary>
    //-------Group Normal-------------
    //死亡
    public AudioClip die;

    // 弹弹弹 12 个
    public AudioClip perfect_1;
    public AudioClip perfect_2;
    public AudioClip perfect_3;
    public AudioClip perfect_4;
    public AudioClip perfect_5;
    public AudioClip perfect_6;
    public AudioClip perfect_7;
    public AudioClip perfect_8;
    public AudioClip perfect_9;
    public AudioClip perfect_10;
    public AudioClip perfect_11;
    public AudioClip perfect_12;
    
    public AudioClip _button;
    public AudioClip flyOut;

    //  跳跃音效
    public AudioClip jump;

    // 通过一条线
    public AudioClip passLine;

    // Perfect棒子掉下
    public AudioClip unPerfectDown;

    // 获得宝石
    public AudioClip eatJewel;
    #region
    /// <summary>
    /// ---------------------------------------------------------------------
    /// 字典管理
    /// ---------------------------------------------------------------------
    /// </summary>  
    /// <summary>
    /// 高级：字典管理
    /// </summary>
    private Dictionary<SoundType, AudioSource> _dic;

    /// <summary>
    /// 简单：列表管理(常用)
    /// </summary>
    private List<AudioSource> listAudioSource;

    #endregion
    /// <summary>
    /// Set in Awake, so the last SoundControl to wake is the one callers reach.
    /// </summary>
    public static SoundControl Instance;

    /// <summary>
    /// Cached sound setting. It is true until Refresh first runs from OnEnable.
    /// </summary>
    private bool isSoundStatus = true;

    private void Awake()
    {
        Instance = this;

        Init();
    }

    private void OnEnable()
    {
        // Re-read on every enable so a setting changed while disabled takes effect.
        Refresh();
    }

    public void Refresh()
    {
        isSoundStatus = SoundManager.Instance.GetCurrentVoiceState();
    }

    /// <summary>
    /// 初始化---将组件中所有的Audio添加进列表中管理
    /// </summary>
    private void Init() {
        // The null check keeps an existing list instead of replacing it.
        if (listAudioSource == null)
        {
            listAudioSource = new List<AudioSource>();
        }
        // Sources added to the object in the editor form the starting pool. With none, the first
        // PlayAudioClip call creates one.
        AudioSource[] audios = this.GetComponents<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            listAudioSource.Add(audios[i]);
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound(SoundType type, float volume = 1f, float pitch = 1f)
    {
        // With sound off, nothing plays and no source is added.
        if (!isSoundStatus)
        {
            return;
        }

        AudioClip clip = null;
        switch (type)
        {
            // None and any unmatched value leave clip null, and the null is still passed on to
            // PlayAudioClip.
            case SoundType.None:
                break;
            case SoundType.Die:
                clip = die;          
                break;

            case SoundType.Perfect_1:
                clip = perfect_1;
                break;
            case SoundType.Perfect_2:
                clip = perfect_2;
                break;
            case SoundType.Perfect_3:
                clip = perfect_3;
                break;
            case SoundType.Perfect_4:
                clip = perfect_4;
                break;
            case SoundType.Perfect_5:
                clip = perfect_5;
                break;
            case SoundType.Perfect_6:
                clip = perfect_6;
                break;
            case SoundType.Perfect_7:
                clip = perfect_7;
                break;
            case SoundType.Perfect_8:
                clip = perfect_8;
                break;
            case SoundType.Perfect_9:
                clip = perfect_9;
                break;
            case SoundType.Perfect_10:
                clip = perfect_10;
                break;
            case SoundType.Perfect_11:
                clip = perfect_11;
                break;
            case SoundType.Perfect_12:
                clip = perfect_12;
                break;
            case SoundType.Button:
                clip = _button;
                break;
            case SoundType.FlyOut:
                clip = flyOut;
                break;
            case SoundType.Jump:
                clip = jump;
                break;
            case SoundType.PassLine:
                clip = passLine;
                break;
            case SoundType.UnPerfectDown:
                clip = unPerfectDown;
                break;
            case SoundType.EatJewel:
                clip = eatJewel;
                break;
            default:
                break;
        }




        PlayAudioClip(clip, volume, pitch);
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayAudioClip(AudioClip clip, float volume = 1f, float pitch = 1f)
    {
        bool isHasAudio = false;
        // A source counts as free when isPlaying is false. The scan stops at the first free one,
        // so earlier sources are reused first.
        for (int i = 0; i < listAudioSource.Count; i++)
        {
            if (!listAudioSource[i].isPlaying)
            {
                isHasAudio = true;
                listAudioSource[i].PlayOneShot(clip);
                // Volume and pitch are set after PlayOneShot and stay on the source for later
                // clips played through it.
                listAudioSource[i].volume = volume;         //调整音量
                listAudioSource[i].pitch = pitch;           //调整音调

                break;
            }
        }
        // Every source is busy, for example a third overlapping clip on a two-source pool. A third
        // AudioSource is added and kept for later reuse.
        if (!isHasAudio)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            listAudioSource.Add(source);
            source.PlayOneShot(clip);
            source.pitch = pitch;           //调整音调
            source.volume = volume;         //调整音量
        }
    }
}
