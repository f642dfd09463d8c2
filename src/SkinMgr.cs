/*
 * Tracks owned skins, the current skin and the current scene theme, and persists them in
 * PlayerPrefs. Skin ownership lives in dicSkins, keyed by skin number, which LoadSkinStatus
 * rebuilds from a saved string. AddSkin, SwitchSkin and TaskToGetSkin check the number against the
 * skin config, update the dictionary or current index and save at once. The config is read from
 * StartGame.Instance when the single instance is first created, and LoadSkinStatus must run before
 * anything that reads dicSkins.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤
/// </summary>
public class SkinMgr
{
    private static SkinMgr _instance;

    private static readonly string Key_SkinStatus = "Key_StackJump_SkinStatus";

    private static readonly string Key_CurSkinIndex = "Key_StackJump_CurSkinIndex";

    private static string Key_SceneElementData = "Key_SceneElementData";

    /// <summary>
    /// key:皮肤编号  value:皮肤状态
    /// </summary>
    public Dictionary<int, int> dicSkins;

    /// <summary>
    /// 皮肤配置管理器
    /// </summary>
    private SkinConfig _skinConfig;

    /// <summary>
    /// Skin numbers start at 1, which is also the value used when none is saved.
    /// </summary>
    private int _curSkinIndex = 1;

    private SkinMgr()
    {
        _skinConfig = StartGame.Instance._skinConfig;
    }

    public static SkinMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkinMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 获取当前皮肤编号
    /// </summary>
    public int CurSkinIndex
    {
        get {
            return _curSkinIndex;
        }
    }

    /// <summary>
    /// 加载皮肤数据
    /// </summary>
    public void LoadSkinStatus()
    {
        dicSkins = new Dictionary<int, int>();
        // On first launch skin 1 is granted, which also makes it current and saves "1:1,1;" before
        // the stored string is read back below.
        if (StartGame.isFirstGame)
        {
            AddSkin(1);
        }
        string data = PlayerPrefs.GetString(Key_SkinStatus, string.Empty);
        // With checkExist true, numbers already present are skipped, so the skin 1 added above
        // does not make Dictionary.Add throw.
        ParseSkinByString(data, ref dicSkins, true);
        // The current skin comes from its own key, not from the prefix of the status string, and
        // defaults to 1.
        _curSkinIndex = PlayerPrefs.GetInt(Key_CurSkinIndex, 1);
    }

    /// <summary>
    /// 添加皮肤
    /// </summary>
    public void AddSkin(int skinIndex)
    {
        // A number missing from the config is ignored and nothing is saved.
        if (_skinConfig.GetSkinInfo(skinIndex) == null)
        {
            return;
        }

        if (!dicSkins.ContainsKey(skinIndex))
        {
            dicSkins.Add(skinIndex, (int)SkinStatus.Have);
        }
        // Adding a skin also makes it current, even when it was already owned.
        _curSkinIndex = skinIndex;
        SaveStatus();
    }

    /// <summary>
    /// 保存皮肤数据
    /// </summary>
    public void SaveStatus()
    {
        // Format is "current:index,status;". For example, current skin 2 owning skins 1 and 2
        // gives "2:1,1;2,1;", where 1 is (int)SkinStatus.Have.
        string data = string.Format("{0}:", _curSkinIndex);
        foreach (KeyValuePair<int, int> tempItem in dicSkins)
        {
            data += string.Format("{0},{1};", tempItem.Key, tempItem.Value);
        }
        PlayerPrefs.SetInt(Key_CurSkinIndex, _curSkinIndex);
        PlayerPrefs.SetString(Key_SkinStatus, data);
    }

    /// <summary>
    /// 切花皮肤
    /// </summary>
    public void SwitchSkin(int skinIndex)
    {
        if (_skinConfig.GetSkinInfo(skinIndex) == null)
        {
            return;
        }
        _curSkinIndex = skinIndex;
        SaveStatus();
    }

    /// <summary>
    /// 获取总的皮肤数
    /// </summary>
    public int GetTotalSkinNumber()
    {
        return _skinConfig.GetSkinNum();
    }

    /// <summary>
    /// 根据编号获取皮肤Item配置信息
    /// </summary>
    public SkinItemInfo GetSkinItemInfo(int index)
    {
        return _skinConfig.GetSkinInfo(index);
    }
    /// <summary>
    /// 任务领取皮肤
    /// </summary>
    /// <param name="skinIndex">皮肤编号</param>
    public void TaskToGetSkin(int skinIndex)
    {
        Debug.LogError("TaskToGetSkin" + skinIndex);
        // Unlike AddSkin, asking for the skin already in use returns at once without saving.
        if (skinIndex == _curSkinIndex)
        {
            return;
        }
        if (_skinConfig.GetSkinInfo(skinIndex) == null)
        {
            return;
        }

        if (!dicSkins.ContainsKey(skinIndex))
        {
            dicSkins.Add(skinIndex, (int)SkinStatus.Have);
        }
        _curSkinIndex = skinIndex;
        SaveStatus();
    }

    /// <summary>
    /// 是否拥有皮肤
    /// </summary>
    public bool IsOwnSkin(int skinIndex)
    {
        // Ownership is only membership in dicSkins; the stored status value is not checked.
        if (dicSkins.ContainsKey(skinIndex))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 保存场景元素信息
    /// </summary>
    public void InitData()
    {
        // Sets the saved theme to SceneType.First.
        PlayerPrefs.SetInt(Key_SceneElementData, (int)SceneType.First);
    }

    /// <summary>
    /// 设置当前场景(皮肤的区别在于场景的区别)
    /// </summary>
    /// <param name="type">场景类型</param>
    public void SetSceneType(SceneType type)
    {
        PlayerPrefs.SetInt(Key_SceneElementData, (int)type);
    }

    /// <summary>
    /// 获取当前场景
    /// </summary>
    /// <returns>当前场景</returns>
    public SceneType GetSceneType()
    {
        // Returns the enum value for 0 when no theme was ever saved.
        return (SceneType)PlayerPrefs.GetInt(Key_SceneElementData);
    }

    /// <summary>
    /// 检查场景是否已被使用
    /// </summary>
    public bool IsOwnTheme(SceneType themeType)
    {
        // A theme counts as owned only when it is the one currently set.
        if (GetSceneType() == themeType)
        {
            return true;
        }
        return false;
    }
    private void ParseSkinByString(string data, ref Dictionary<int, int> dic, bool checkExist)
    {
        if (data == null || data.Length == 0)
        {
            return;
        }
        // For "2:1,1;2,1;" the part after ':' is "1,1;2,1;"; a string with no ':' is read entirely
        // as entries.
        string[] itemArr = data.Split(new char[] { ':' }, System.StringSplitOptions.RemoveEmptyEntries);
        string itemStr = string.Empty;
        if (itemArr.Length >= 2)
        {
            itemStr = itemArr[1];
        }
        else
        {
            itemStr = itemArr[0];
        }
        if (itemStr == null)
        {
            return;
        }
        string[] valArr = itemStr.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string valItem in valArr)
        {
            // Each entry is "number,status". Entries with fewer than two fields are skipped, and
            // non-numeric fields make int.Parse throw.
            string[] tmpArr = valItem.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (tmpArr.Length >= 2)
            {
                int skinIndex = int.Parse(tmpArr[0]);
                int skinStatus = int.Parse(tmpArr[1]);
                //不能被替换
                if (!checkExist || !dic.ContainsKey(skinIndex))
                {
                    // With checkExist false, a number already in dic makes Dictionary.Add throw.
                    dic.Add(skinIndex, skinStatus);
                }
            }
        }
    }
}
