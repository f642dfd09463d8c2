/*
 * Holds whether background music and sound effects are on, in static flags shared by every caller,
 * and persists them in PlayerPrefs as 1 or 0. Init must run to load the saved values; until then
 * both flags default to on.
 */
using UnityEngine;

public class SoundManager
{
    private static SoundManager _instance;

    private readonly string Key_BGMusicStatus = "KeyBGMusicStatus";

    private readonly string Key_SoundEffectStatus = "KeySoundEffectStatus";

    private static bool isBGMusicOpen = true;

    private static bool isSoundEffectOpen = true;

    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SoundManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 获取背景音乐状态
    /// </summary>
    public bool GetBGMusicStatus
    {
        get { return isBGMusicOpen; }
    }

    /// <summary>
    /// 获取音效状态
    /// </summary>
    public bool GetSoundEffectStatus
    {
        get { return isSoundEffectOpen; }
    }

    /// <summary>
    /// 设置初始化数据
    /// </summary>
    public void Init()
    {
        // A missing key reads as 1, so sound is on by default; only a stored 0 turns a flag off.
        int BGMusicStatus = PlayerPrefs.GetInt(Key_BGMusicStatus, 1);
        int SoundEffectStatus = PlayerPrefs.GetInt(Key_SoundEffectStatus, 1);
        if (BGMusicStatus == 0)
        {
            isBGMusicOpen = false;
        }
        else
        {
            isBGMusicOpen = true;
        }
        if (SoundEffectStatus == 0)
        {
            isSoundEffectOpen = false;
        }
        else
        {
            isSoundEffectOpen = true;
        }
    }
    

    /// <summary>
    /// 设置音效
    /// </summary>
    public void SetSoundEffectStatus()
    {
        // Toggles and saves at once: turning effects off stores 0, and turning them back on stores
        // 1.
        isSoundEffectOpen = !isSoundEffectOpen;
        int status = 1;
        if (isSoundEffectOpen)
        {
            status = 1;
        }
        else
        {
            status = 0;
        }
        PlayerPrefs.SetInt(Key_SoundEffectStatus, status);
    }
    
    /// <summary>
    /// 获取当前音效状态
    /// </summary>
    public bool GetCurrentVoiceState()
    {
        // Returns the same flag as GetSoundEffectStatus.
        if (isSoundEffectOpen)
        {
            return true;
        }
        return false;
    }
    

}
