/*
 * Holds the skin table. Reset parses rows of strings into SkinItemInfo entries, InintDict indexes
 * them by their index field, and GetSkinInfo looks one up, building the index on first use.
 * SkinItemInfo.Parse expects the columns in this order: index, icon name, get type, model name and
 * price.
 */
using System.Collections.Generic;
using UnityEngine;
using System;



[Serializable]
public class SkinItemInfo
{
    public int index;
    public string iconName; 
    public SkinType getType;
    public string modeName;
    public int price;

    /// <summary>
    /// Needs at least five columns; int.Parse throws on non-numeric text in columns 0, 2 and 4.
    /// </summary>
    public static SkinItemInfo Parse(List<string> list)
    {
        return new SkinItemInfo()
        {
            index = int.Parse(list[0]),
            iconName=list[1],
            getType=(SkinType)int.Parse(list[2]),
            modeName=list[3],
            price=int.Parse(list[4])
            
        };
    }
}



public class SkinConfig : AbstractConfig
{
    private Dictionary<int, SkinItemInfo> _dic;
    [SerializeField]
    private List<SkinItemInfo> _skinItemInfos;

    /// <summary>
    /// Replaces the list contents but leaves _dic as it was, so InintDict must run again after a
    /// Reset before lookups see the new rows.
    /// </summary>
    public override void Reset(List<List<string>> data)
    {
        if (_skinItemInfos == null)
        {
            _skinItemInfos = new List<SkinItemInfo>();
        }
        else
        {
            _skinItemInfos.Clear();
        }
        foreach (var item in data)
        {
            _skinItemInfos.Add(SkinItemInfo.Parse(item));
        }
    }

    //向字典内添加配置信息
    public override void InintDict()
    {
        if (_dic == null)
        {
            _dic = new Dictionary<int, SkinItemInfo>();
        }
        else
        {
            _dic.Clear();
        }
        foreach (var item in _skinItemInfos)
        {
            // A later row with the same index overwrites an earlier one.
            _dic[item.index] = item;
        }
    }

    public override void GenaralLiat()
    {
    }

    //获得SkinInfo
    public SkinItemInfo GetSkinInfo(int index)
    {
        // Returns null when the index is unknown.
        SkinItemInfo info = null;
        if (_dic == null)
        {
            InintDict();
        }
        if (_dic.ContainsKey(index))
        {
            info = _dic[index];
        }
        return info;
    }

    public int GetSkinNum()
    {
        // Counts list rows, which can exceed the number of distinct indices if any repeat.
        return _skinItemInfos.Count;
    }
}
