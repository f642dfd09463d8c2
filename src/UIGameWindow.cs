/*
 * In-game screen that shows the live score every frame and offers revival once the player is
 * waiting after death. On enable it hides the revive panel, shows the banner ad and registers for
 * the Revive ad result. A successful result hides the panel and revives the player. With ads
 * turned off, the revive button reports success itself instead of waiting on an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGameWindow : MonoBehaviour
{
    [Header("当前分数")]
    public Text scoreCur;

    [Header("复活")]
    public GameObject revive;

    public GameObject reviveImage;

    public GameObject reviveText;

    private void OnEnable()
    {
        revive.SetActive(false);
        ADControl.Instance.ShowAD(ADLocation.GameWindowBanner);

        ADControl.Instance.EventDic.RegistEvent(EventCode.Revive, CallBack);

        reviveImage.SetActive(!UIManager.isNoAdvertisement);
        reviveText.SetActive(UIManager.isNoAdvertisement);
    }

    private void OnDisable()
    {
        ADControl.Instance.EventDic.RemoveEvent(EventCode.Revive, CallBack);
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        Refresh();
    }

    void Refresh() {
        scoreCur.text = ScoreMgr.Instance.PlayerScore.ToString();
        // The panel is only switched on here. OnEnable and the success callback switch it off.
        if(PlayerControl.Instance.state == PlayerState.DieWait)
        {
            revive.SetActive(true);
        }
    }

    public void Btn_OnReviveClick() {
        SoundControl.Instance.PlaySound(SoundType.Button);

        //广告
        ADControl.Instance.ShowAD(ADLocation.Revive);
        if (UIManager.isNoAdvertisement)
        {
            ADControl.Instance.AndroidCallBack("1,1");
        }
    }

    public void Btn_OnNextClick()
    {
        UIManager.Instance.ChangeWindow(UIWindowID.ResultWindow);
        SoundControl.Instance.PlaySound(SoundType.Button);
    }

    private void CallBack(bool isSuccess) {
        if (!isSuccess)
        {
            return;
        }

        revive.SetActive(false);
        PlayerControl.Instance.Revive();
    }
}
