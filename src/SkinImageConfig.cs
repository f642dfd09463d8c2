/*
 * Asset holding the skin icon sprites, which Deserialize indexes by sprite name. GetSkinIocn
 * returns the sprite with that name, or logs an error and returns null. It returns the stored
 * sprite itself rather than a new instance, and Deserialize must run before any lookup.
 */
using System.Collections.Generic;
using UnityEngine;



//皮肤图片配置表SO
public class SkinImageConfig : ScriptableObject
{
    [Header("图片资源")]
    public List<Sprite> listSkinImage;

    public Dictionary<string, Sprite> _dicSkin;


    /// <summary>
    /// 初始化字典
    /// </summary>
    public void Deserialize()
    {
        _dicSkin = new Dictionary<string, Sprite>();
        if (listSkinImage != null)
        {
            foreach (var item in listSkinImage)
            {
                if (item)
                {
                    // Null entries are skipped, and a later sprite with the same name replaces the
                    // earlier one.
                    _dicSkin[item.name] = item;
                }
            }
        }
    }

    /// <summary>
    /// 获得皮肤图标
    /// </summary>
    public Sprite GetSkinIocn(string name)
    {
        Sprite val = null;
        _dicSkin.TryGetValue(name, out val);
        if (!val)
        {
            Debug.LogError("Cannot find image with name " + name);
            return null;
        }
        else
        {
            return val;
        }
    }

}
