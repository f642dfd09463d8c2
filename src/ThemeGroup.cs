/*
 * Builds the list of scene theme buttons and keeps the selection frame on the one that matches the
 * saved scene. Start creates count items from a template, numbers their scene types from 1 and
 * then highlights the current scene. OnEnable re-highlights it each time the panel is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeGroup : MonoBehaviour
{
    [Header("场景Item")]
    public GameObject themeItemObj;

    public int count = 5;

    public List<ThemeItem> themeItems = new List<ThemeItem>();

    /// <summary>
    /// Set once this group has generated its items.
    /// </summary>
    private bool isCreate = false;


    private void OnEnable()
    {
        SelectImage(SkinMgr.Instance.GetSceneType());
    }

    // Use this for initialization
    void Start ()
    {
        if (isCreate)
        {
            return;
        }

        GenerateThemeItem();

        SelectImage(SkinMgr.Instance.GetSceneType());
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// 当前Theme联动题目中的Image
    /// </summary>
    /// <param name="sceneType"></param>
    public void SelectImage(SceneType sceneType)
    {
        // Items are numbered from 1, so item i is selected when the ID equals i + 1. For example,
        // SnowField (2) lights index 1, and None (0) lights no item.
        int selectID = (int)sceneType;

        for(int i = 0; i < themeItems.Count; i++)
        {
            if(selectID == i + 1)
            {
                themeItems[i].selectImage.SetActive(true);

            }
            else
            {
                themeItems[i].selectImage.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 生成主题Item
    /// </summary>
    public void GenerateThemeItem()
    {
        for (int i = 0; i < count; i++)
        {
            GameObject itemObj = Instantiate(themeItemObj);
            // Copies are activated explicitly so they show even when the template is inactive.
            itemObj.SetActive(true);
            itemObj.transform.SetParent(transform);
            // Scale is reset to one after reparenting under the group.
            itemObj.transform.localScale = Vector3.one;

            ThemeItem item = itemObj.GetComponent<ThemeItem>();
            // Scene types run from 1 to count. Refresh indexes the item's sprites with that value
            // minus one, so each item needs at least count sprites.
            item.sceneType = (SceneType)(i + 1);
            item._themeGroup = this;
            item.Refresh();
            themeItems.Add(item);
        }

        isCreate = true;
    }
}
