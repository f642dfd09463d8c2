/*
 * Provides only a lazily created single instance, with no scene state or methods of its own.
 */
using UnityEngine;

/// <summary>
/// 管理场景
/// </summary>
public class SceneMgr
{

    private static SceneMgr _instance;

    public static SceneMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneMgr();
            }
            return _instance;
        }
    }
}
