/*
 * Central window and tip switcher. Start builds dictionaries from the inspector arrays of windows
 * and tips, keyed by their IDs. ChangeWindow then shows one window and hides the rest, and ShowTip
 * opens a tip with optional parameters. Update listens for Escape or Space, shows the exit ad and,
 * when the Android exit call returns zero, shows the exit confirmation tip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [Header("Window")]
    public UIWindow[] uiWindow;

    [Header("Tip")]
    public UITip[] uiTip;

    private Dictionary<UIWindowID, UIWindow> _dicWindow = new Dictionary<UIWindowID, UIWindow>();

    private Dictionary<UITipID, UITip> _dicTip = new Dictionary<UITipID, UITip>();

    public static UIManager Instance;

    /// <summary>
    /// Global switch read by the windows. When true, they hide ad-driven buttons and grant revival
    /// without an ad.
    /// </summary>
    public static bool isNoAdvertisement = false;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        StartCoroutine(UpdateWindow());

    }

    // Update is called once per frame
    void Update () {
        // GetKeyDown is true only on the frame the key goes down, so a held key asks once.
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) || UnityEngine.Input.GetKeyDown(KeyCode.Space))
        {
            ADControl.Instance.ShowAD(ADLocation.ExitGame);

            if (AndroidUtil.Instance.OnExit() == 0)
            {
                ShowTip(UITipID.ExitGame);
            }
            else
            {
                Debug.LogError("Android退出.............");
            }
            
        }
	}


    IEnumerator UpdateWindow() {
        // Dictionaries are filled at Start. Before that, ChangeWindow finds nothing to switch and
        // ShowTip throws on the missing key.
        Init();
        yield return new WaitForSeconds(0.1f);

    }


    /// <summary>
    /// Window:放到字典里，方便读取
    /// </summary>
    public void Init()
    {
        //Window
        for (int i = 0;i < uiWindow.Length;i++)
        {
            UIWindow window = uiWindow[i];
            UIWindowID key = window.windowID;
            // The first window with a given ID wins, and later duplicates in the array are
            // ignored.
            if (!_dicWindow.TryGetValue(key, out window))
            {
                _dicWindow[key] = uiWindow[i];
            }
        }

        //Tip
        for (int i = 0; i < uiTip.Length; i++)
        {
            UITip tip = uiTip[i];
            UITipID key = tip.tipID;
            if (!_dicTip.TryGetValue(key, out tip))
            {
                _dicTip[key] = uiTip[i];
            }
        }
    }

    /// <summary>
    /// 切换Window
    /// </summary>
    /// <param name="id"></param>
    public void ChangeWindow(UIWindowID id)
    {
        foreach(UIWindowID wid in _dicWindow.Keys)
        {
            if(wid == id)
            {
                _dicWindow[wid].Show();
            }
            else
            {
                _dicWindow[wid].Hide();
            }
        }
    }

    /// <summary>
    /// 展示Tip
    /// </summary>
    /// <param name="id"></param>
    public void ShowTip(UITipID id, Params.Params p = null)
    {
        // Throws KeyNotFoundException if no tip with this ID was registered.
        _dicTip[id].Show();
        _dicTip[id].GetComponent<UITip>().SetParam(p);
    }
}
