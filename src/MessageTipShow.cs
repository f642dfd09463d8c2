/*
 * Fills a tip popup with a skin image taken from the parameters of the UITip on the same object,
 * and closes or quits from its buttons. Awake must find the UITip first, because the change
 * handler is attached only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageTipShow : MonoBehaviour {

    [Header("皮肤图片")]
    public Image skinIcon;

    UITip tip;

    private void Awake()
    {
        tip = GetComponent<UITip>();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a hidden tip keeps no handler on the UITip.
        tip.onParamChange += cb_updateParam;
    }

    private void OnDisable()
    {
        tip.onParamChange -= cb_updateParam;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void cb_updateParam(Params.Params p)
    {
        UpDataInfo(p);
    }

    void UpDataInfo(Params.Params param)
    {
        // A null parameter leaves the previous sprite in place.
        if (param != null)
        {
            skinIcon.sprite = param.GetSprite();
        }
    }

    /// <summary>
    /// 确定按钮的点击
    /// </summary>
    public void Btn_OnSureClick()
    {
        SoundControl.Instance.PlaySound(SoundType.Button, 1.0f, 1.0f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void Btn_OnExitGame()
    {
        Debug.LogError("ExitGame...........");
        SoundControl.Instance.PlaySound(SoundType.Button, 1.0f, 1.0f);
        Application.Quit();
    }
}
