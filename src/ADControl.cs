/*
 * Relays rewarded-ad requests from game code to the Android layer and turns the Android reply back
 * into an event. ShowAD passes the location's integer value to AndroidUtil. The reply arrives
 * later as the text "id,flag" in AndroidCallBack, which maps id 1, 2 or 3 to an EventCode and
 * fires it through the shared event dictionary with the success flag.
 */
using UnityEngine;

/// <summary>
/// 对应ADSDK的回调
/// 01==复活
/// 02==免费钻石
/// 03==Shop Free
/// </summary>
public class ADControl : MonoBehaviour {
    public static ADControl Instance;

    EventDictionary<EventCode, bool> mEventDic;

    private void Awake()
    {
        Instance = this;
        // Keeps this object alive across scene loads, so the static Instance stays valid when
        // callbacks arrive.
        DontDestroyOnLoad(this);
    }
    /// <summary>
    /// 显示广告
    /// </summary>
    /// <param name="adLocation">广告位置</param>
    public void ShowAD(ADLocation adLocation)
    {
        Debug.LogError("ADLocation......" + (int)adLocation);
        AndroidUtil.Instance._ShowAD((int)adLocation);
    }
    /// <summary>
    /// 调用Android回调的方法
    /// </summary>
    /// <param name="result">调用结果 1,1代表 id,是否成功</param>
    public void AndroidCallBack(string result)
    {


        string[] strSplit = result.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        int id = int.Parse(strSplit[0]);
        // Only the exact text "1" counts as success: "2,1" fires FreeJewel with true, and "2,0"
        // fires it with false.
        bool isSuccess = strSplit[1] == "1";
        Debug.LogError("AndroidCallBack : id = " + id + " isSuccess = " + isSuccess);
        switch (id)
        {
            case 1:
                mEventDic.Execute(EventCode.Revive, isSuccess);
                break;
            case 2:
                mEventDic.Execute(EventCode.FreeJewel, isSuccess);
                break;
            case 3:
                mEventDic.Execute(EventCode.ShopFreeJewel, isSuccess);
                break;
            // Ids outside 1 to 3 land here and fire nothing.
            default:

                break;
        }
     
    }


    public EventDictionary<EventCode, bool> EventDic
    {
        get
        {
            if (mEventDic == null)
            {
                // The dictionary is created on first access, so listeners register through this
                // property.
                mEventDic = EventDictionary<EventCode, bool>.Create();
            }
            return mEventDic;
        }
    }

}
