/*
 * Asset holding the player model prefabs. Deserialize indexes them by object name, and
 * GetPlayerMode returns a new instance of the named prefab, or logs an error and returns null when
 * no prefab matches. Deserialize has to run first, because the lookup reads the dictionary it
 * builds.
 */
using System.Collections.Generic;
using UnityEngine;



//playerMode配置表SO
public class PlayerModeListConfig : ScriptableObject
{
    [Header("模型资源")]
    public List<GameObject> playerModeList;

    public Dictionary<string, GameObject> _dicPlayerMode;



    /// <summary>
    /// 初始化字典
    /// </summary>
    public void Deserialize()
    {
        _dicPlayerMode = new Dictionary<string, GameObject>();
        if (playerModeList != null)
        {
            foreach (var item in playerModeList)
            {
                if (item)
                {
                    // Null entries are skipped, and a later prefab with the same name replaces the
                    // earlier one instead of throwing.
                    _dicPlayerMode[item.name] = item;
                }
            }
        }
    }

    /// <summary>
    /// 获得playerMode
    /// </summary>
    public GameObject GetPlayerMode(string name)
    {
        GameObject val = null;
        _dicPlayerMode.TryGetValue(name, out val);
        if (!val)
        {
            Debug.LogError("Cannot find gameObject with name " + name);
            return null;
        }
        else
        {
            // Each call creates a fresh copy, which the caller then owns.
            return GameObject.Instantiate(val);
        }
    }

}
