/*
 * Shop screen that switches between the player skin list and the scene theme list, shows the jewel
 * count and offers free jewels through the ShopFreeJewel ad. A successful ad grants ten jewels and
 * saves the current time. Update then counts down five minutes from that time and keeps the baffle
 * shown until it ends. With ads turned off, Update hides the free jewel object and skips the
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class UISkinWindow : MonoBehaviour
{
    [Header("角色皮肤选择")]
    public GameObject playerSkinObj;

    [Header("角色皮肤选择蒙版")]
    public GameObject playerSkinObj_hide;

    [Header("场景列表")]
    public GameObject themeObj;

    [Header("场景列表蒙版")]
    public GameObject themeObj_hide;

    [Header("金币数量")]
    public Text jewelText;


    [Header("挡板")]
    public GameObject baffle;

    [Header("倒计时")]
    public Text countDownText;

    public GameObject freeJewelObj;

    private int countDownT;

    /// <summary>
    /// isShowSkin stays false, so SetButton(!isShowSkin) passes true and opens the skin list, while
    /// the theme button passes false.
    /// </summary>
    private static bool isShowSkin = false;

    public static UISkinWindow Instance;

    private void OnEnable()
    {
        SetButton(!isShowSkin);
        Refresh();

        ADControl.Instance.EventDic.RegistEvent(EventCode.ShopFreeJewel, CallBack);
    }

    private void OnDisable()
    {
        ADControl.Instance.EventDic.RemoveEvent(EventCode.ShopFreeJewel, CallBack);
    }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        baffle.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (UIManager.isNoAdvertisement)
        {
            freeJewelObj.SetActive(!UIManager.isNoAdvertisement);

            return;
        }
        CountDownTime();
    }

    public void Refresh() {
        jewelText.text = JewelMgr.Instance.Jewel.ToString();
    }

    #region 按钮点击
    public void Btn_OnReturnClick() {
        SoundControl.Instance.PlaySound(SoundType.Button);

        UIManager.Instance.ChangeWindow(UIWindowID.MainWindow);
    }

    public void Btn_OnSkinListClick() {
        SoundControl.Instance.PlaySound(SoundType.Button);

        SetButton(!isShowSkin);
    }

    public void Btn_OnThemeListClick()
    {
        SoundControl.Instance.PlaySound(SoundType.Button);

        SetButton(isShowSkin);
    }

    public void Btn_OnFreeJewelClick()
    {
        ADControl.Instance.ShowAD(ADLocation.ShopFreeJewel);
    }
    #endregion

    #region 广告回调
    private void CallBack(bool isSuccess)
    {
        if (!isSuccess)
        {
            return;
        }
        UIManager.Instance.ShowTip(UITipID.FreeJewel, Params.Factory.Create(10));
        JewelMgr.Instance.AddJewel(10);

        Refresh();
        PlayerPrefs.SetString(StartGame.Key_StackJump_CountDownTime, DateTime.Now.ToString());
    }
    #endregion

    /// <summary>
    /// True shows the skin list and masks the theme list, and false does the reverse.
    /// </summary>
    public void SetButton(bool isSkin) {
        playerSkinObj.SetActive(isSkin);
        playerSkinObj_hide.SetActive(!isSkin);
        themeObj.SetActive(!isSkin);
        themeObj_hide.SetActive(isSkin);
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    public void CountDownTime()
    {
        // The stored string was written by CallBack with DateTime.Now.ToString(), and it is parsed
        // back with the current culture.
        TimeSpan ts1 = DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString(StartGame.Key_StackJump_CountDownTime));

        if (ts1.TotalSeconds < 5 * 60)
        {
            // For example, 70 seconds after the reward, 300 - 70 = 230 seconds remain, shown as
            // 03:50.
            countDownT = (int)(5 * 60 - ts1.TotalSeconds);

            countDownText.text = string.Format("{0:D2}:{1:D2}", countDownT / 60, countDownT % 60);

            baffle.SetActive(true);
        }
        else
        {
            baffle.SetActive(false);
            countDownText.text = "00:00";
        }

    }

}
