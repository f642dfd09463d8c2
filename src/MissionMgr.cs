/*
 * Stores mission counters in PlayerPrefs under fixed keys and keeps the set of reward ids already
 * claimed. Init resets every key to empty or zero. LoadRecord fills the in-memory set from
 * comma-separated text, and SaveRecord writes the set back in the same form.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务奖励 --领取状态
/// </summary>
public class MissionMgr
{
    public static readonly string Key_RecordGot = "KeyRecordGot";

    public static readonly string Key_PlayGameTimes = "KeyPlayGameTimes";

    public static readonly string Key_PlayScoreTotal = "KeyPlayScoreTotal";

    public static readonly string Key_PrefabsTimes = "KeyPrefabsTimes";

    public static readonly string Key_ReviveTimes = "KeyReviveTimes";

    public static readonly string Key_RegisterGame = "KeyRegisterGame";


    /// <summary>
    /// A HashSet holds each reward id at most once.
    /// </summary>
    public HashSet<int> _recordGot = new HashSet<int>();


    private static MissionMgr _instance;

    public static MissionMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MissionMgr();
            }
            return _instance;
        }
    }

    public void Init()
    {
        PlayerPrefs.SetString(Key_RecordGot, string.Empty);
        PlayerPrefs.SetInt(Key_PlayGameTimes, 0);
        PlayerPrefs.SetInt(Key_PlayScoreTotal, 0);
        PlayerPrefs.SetInt(Key_PrefabsTimes, 0);
        PlayerPrefs.SetInt(Key_RegisterGame, 0);
        PlayerPrefs.SetInt(Key_ReviveTimes, 0);
    }



    public void LoadRecord()
    {
        string record = PlayerPrefs.GetString(Key_RecordGot);

        // LoadRecord adds to the set without clearing it, so ids already held stay.
        if (!string.IsNullOrEmpty(record))
        {
            // Empty pieces are dropped, so the trailing comma that SaveRecord writes does no harm;
            // a non-numeric piece makes int.Parse throw.
            string[] strReward = record.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strReward.Length; i++)
            {
                int id = int.Parse(strReward[i]);
                _recordGot.Add(id);
            }
        }
    }

    public void SaveRecord()
    {
        string record = string.Empty;

        foreach (int id in _recordGot)
        {
            // Each id is followed by a comma, so the set {3, 7} is saved as "3,7," in the set's
            // enumeration order.
            record += string.Format("{0},", id);
        }

        PlayerPrefs.SetString(Key_RecordGot, record);
    }
}
