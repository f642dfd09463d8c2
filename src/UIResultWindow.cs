/*
 * End-of-game screen showing the last score and the best score, with a button back to the main
 * menu. The result ad shows on every third opening. The count is kept in a saved preference, so it
 * survives restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIResultWindow : MonoBehaviour
{
    [Header("当前分数")]
    public Text scoreCur;

    [Header("历史最高分")]
    public Text heigestScore;

    private static readonly string Key_StackJump_ResultTimes = "Key_StackJump_ResultTimes";

    private void OnEnable()
    {
        // Filled on every opening, so each game shows its own scores.
        Refresh();
        ThreeTimesShowAD(Key_StackJump_ResultTimes, ADLocation.ResultWindow);
    }

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Btn_OnStartClick() {
        SoundControl.Instance.PlaySound(SoundType.Button);
        UIManager.Instance.ChangeWindow(UIWindowID.MainWindow);
    }

    #region 刷新方法
    void Refresh() {
        scoreCur.text = ScoreMgr.Instance.PlayerScore.ToString();
        heigestScore.text = ScoreMgr.Instance.GetHistoryScore().ToString();
    }

    void ThreeTimesShowAD(string str, ADLocation adLocation)
    {
        // A missing key reads as 0. The first opening stores 1 and the second stores 2. The third
        // reaches 3, shows the ad and stores 0 again.
        int resultTimes = PlayerPrefs.GetInt(str);
        resultTimes++;

        if (resultTimes >= 3)
        {
            ADControl.Instance.ShowAD(adLocation);
            resultTimes = 0;
        }

        PlayerPrefs.SetInt(str, resultTimes);
    }
    #endregion

}
