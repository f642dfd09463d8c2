/*
 * Builds one SkinItem per configured skin under this object and marks which one is current. Skin
 * numbers start at 1 while list positions start at 0, so the item for skin n sits at position n-1,
 * and SelectItem is given the skin number minus one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤组的管理
/// </summary>
public class SkinGroup : MonoBehaviour {
    [Header("item预设")]
    public GameObject itemPrefab;

    public List<SkinItem> skinItems = new List<SkinItem>();

    private bool isCreate;

    void OnEnable()
    {
        // On the first enable this runs before Start, while the list is still empty, so it marks
        // nothing; later enables refresh the mark.
        SelectItem(SkinMgr.Instance.CurSkinIndex - 1);
    }

    // Use this for initialization
    void Start ()
    {
        // Skips generation if GenerateSkinItem has already run.
        if(isCreate)
        {
            return;
        }
        GenerateSkinItem();
        SelectItem(SkinMgr.Instance.CurSkinIndex - 1);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// 编号
    /// </summary>
    /// <param name="index"></param>
    public void SelectItem(int index)
    {
        for (int i = 0; i < skinItems.Count; i++)
        {
            // An index outside the list turns every mark off.
            if (index == i)
            {
                skinItems[i].selectImage.SetActive(true);
            }
            else
            {
                skinItems[i].selectImage.SetActive(false);
            }
        }
    }
   

    #region private 

    /// <summary>
    /// 生成皮肤Item
    /// </summary>
    public void GenerateSkinItem()
    {
        int totalNum = SkinMgr.Instance.GetTotalSkinNumber();
        for (int i = 0; i < totalNum; i++)
        {
            GameObject itemObj = Instantiate(itemPrefab);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(transform);
            itemObj.transform.localScale = Vector3.one;
            SkinItem item = itemObj.GetComponent<SkinItem>();
            // Config entries are numbered from 1, so position i holds skin i+1.
            SkinItemInfo info = SkinMgr.Instance.GetSkinItemInfo(i + 1);
            item.index = info.index;
            item.skinGroup = this;
            item.Refresh();
            skinItems.Add(item);
        }
        isCreate = true;
    }

   
    #endregion
}
