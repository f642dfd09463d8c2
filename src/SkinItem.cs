/*
 * Represents one skin button. Refresh shows its icon and price and lifts the mask once the skin is
 * owned. The click handler either switches to an owned skin or buys a jewel-priced one; both paths
 * save the choice in SkinMgr, move the group's selection mark, apply the skin through
 * PlayerModeSystem and refresh the skin window.
 */
using UnityEngine;
using UnityEngine.UI;
using Params;

/// <summary>
/// 皮肤Item
/// </summary>
public class SkinItem : MonoBehaviour
{

    [Header("皮肤icon")]
    public Image skinIcon;

    [Header("选中图标")]
    public GameObject selectImage;

    [Header("蒙版")]
    public GameObject hideBroad;

    [Header("价格")]
    public Text price;

    public int index;

    [HideInInspector]
    public SkinGroup skinGroup;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        // This only hides the mask; nothing here masks an item again.
        if (SkinMgr.Instance.IsOwnSkin(index))
        {
            hideBroad.SetActive(false);
        }

        SkinItemInfo skinIteminfo = SkinMgr.Instance.GetSkinItemInfo(index);
        skinIcon.sprite = StartGame.Instance._skinImageConfig.GetSkinIocn(skinIteminfo.iconName);
        // A price of 200 shows as "x200".
        price.text = "x" + skinIteminfo.price;
    }

    /// <summary>
    /// 皮肤的点击选择
    /// </summary>
    public void Btn_OnSkinSelectClick()
    {
        SoundControl.Instance.PlaySound(SoundType.Button, 1.0f, 1.0f);
        SkinItemInfo item = SkinMgr.Instance.GetSkinItemInfo(index);
        //已经拥有
        if (SkinMgr.Instance.IsOwnSkin(index))
        {
            SkinMgr.Instance.SwitchSkin(index);
            skinGroup.SelectItem(index - 1);
            PlayerModeSystem.Instance.SetSkinComponent(index);
            Refresh();
        }
        else
        {
            int price = item.price;
            //购买 通过钻石
            if (item.getType == SkinType.Jewel)
            {
                // The callback receives the purchase result. On success the skin is added, made
                // current and shown in a BuySuccess tip with its icon; on failure a JewelNotEnough
                // tip appears.
                ExpendMgr.Instance.Buy(price, (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        Debug.LogError("购买成功.........");
                        SkinMgr.Instance.AddSkin(index);
                        SkinMgr.Instance.SwitchSkin(index);
                        skinGroup.SelectItem(index - 1);
                        PlayerModeSystem.Instance.SetSkinComponent(index);
                        Refresh();
                        UIManager.Instance.ShowTip(UITipID.BuySuccess, Factory.Create(skinIcon.sprite));
                    }
                    else
                    {
                        Debug.LogError("金币不足......");
                        UIManager.Instance.ShowTip(UITipID.JewelNotEnough, null);
                    }
                });

            }
        }
        // Runs on every click, whichever branch was taken.
        UISkinWindow.Instance.Refresh();
    }
}
