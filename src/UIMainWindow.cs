/*
 * Main menu showing the best score, jewel count, sound state and a one-time free jewel offer, with
 * buttons to the game and the skin window. Refresh gathers all of this and also reinitialises the
 * player and applies the saved scene theme. It runs on enable, after the sound toggle and after
 * the free jewel reward. The reward arrives through the FreeJewel ad event, which is registered
 * while the window is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainWindow : MonoBehaviour
{
    [Header("最高分")]
    public Text heighestScore;

    [Header("声音关")]
    public GameObject closeObj;

    [Header("钻石数量")]
    public Text jewelText;

    [Header("免费钻石")]
    public GameObject freeJewel;

    private void OnEnable()
    {
        Refresh();

        ADControl.Instance.ShowAD(ADLocation.MainWindowBanner);

        ADControl.Instance.EventDic.RegistEvent(EventCode.FreeJewel, CallBack);
    }

    private void OnDisable()
    {
        ADControl.Instance.EventDic.RemoveEvent(EventCode.FreeJewel, CallBack);
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Btn_OnSkinWindowClick()
    {
        SoundControl.Instance.PlaySound(SoundType.Button);
        UIManager.Instance.ChangeWindow(UIWindowID.SkinWindow);
    }


    public void Btn_OnStartClick()
    {
        SoundControl.Instance.PlaySound(SoundType.Button);
        PlayerControl.Instance.Init();
        PlayerControl.Instance.state = PlayerState.Idle;
        UIManager.Instance.ChangeWindow(UIWindowID.GameWindow);

    }

    public void Btn_OnSetClick()
    {
        // Order matters here: the setting flips first, SoundControl re-reads it, and only then
        // does the click sound play. Turning sound on is therefore heard, and turning it off is
        // silent.
        SoundManager.Instance.SetSoundEffectStatus();

        SoundControl.Instance.Refresh();

        SoundControl.Instance.PlaySound(SoundType.Button);

        Refresh();
    }

    public void Btn_OnFreeJewelClick()
    {
        ADControl.Instance.ShowAD(ADLocation.FreeJewel);
    }

    private void CallBack(bool isSuccess) {
        if (!isSuccess)
        {
            return;
        }
        UIManager.Instance.ShowTip(UITipID.FreeJewel, Params.Factory.Create(10));
        JewelMgr.Instance.AddJewel(10);

        // Setting this key to 1 hides the free jewel button on every later Refresh.
        PlayerPrefs.SetInt(StartGame.Key_StackJump_SignInGame, 1);

        Refresh();
    }

    void Refresh() {
        ScoreMgr.Instance.SaveHistoryScore();
        heighestScore.text = ScoreMgr.Instance.GetHistoryScore().ToString();

        PlayerControl.Instance.Init();

        //声音状态
        if (SoundManager.Instance.GetCurrentVoiceState())
        {
            closeObj.SetActive(false);
        }
        else
        {
            closeObj.SetActive(true);
        }

        //钻石
        jewelText.text = JewelMgr.Instance.Jewel.ToString();

        ThemeSystem.Instance.SetThemeComponent(SkinMgr.Instance.GetSceneType());

        freeJewel.SetActive(PlayerPrefs.GetInt(StartGame.Key_StackJump_SignInGame) == 0 && !UIManager.isNoAdvertisement);
    }
}
