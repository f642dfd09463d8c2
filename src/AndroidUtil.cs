/*
 * Wraps a Java helper object so the game can show and hide ads, open the exit dialog and query
 * state on Android. A lazily created single instance looks up the Java class once and gets its
 * object through the static Instance call. The public methods then go through UtilMethod, which
 * calls the named Java method and falls back to a default value if the call throws.
 */
using UnityEngine;

public class AndroidUtil
{
    private AndroidJavaClass utilClass = null;
    private AndroidJavaObject utilObject = null;
    private static AndroidUtil _instance = null;

    public static AndroidUtil Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidUtil();
            }
            return _instance;
        }
    }

    public AndroidUtil()
    {

        // If the lookup fails, for example outside Android, the error is logged and both fields
        // stay null; every later UtilMethod call then throws inside its try and returns its
        // default.
        try
        {
            utilClass = new AndroidJavaClass("com.util.UtilAPI");
            utilObject = utilClass.CallStatic<AndroidJavaObject>("Instance");
        }
        catch (System.Exception ex)
        {
            Debug.LogError("Exception " + ex.Message);
        }
    }

    /// <summary>  
    /// 此方法仅仅适用于java类里的方法是public修饰并且是static的,其他情况，请使用UtilObjectMethod方法
    /// </summary>  
    private T UtilStaticMethod<T>(T defaultValue, string method, params object[] args)
    {

        T obj = defaultValue;
        // Any exception is swallowed and defaultValue is returned, without logging.
        try
        {
            obj = utilClass.CallStatic<T>(method, args);
        }
        catch (System.Exception)
        {
            obj = defaultValue;
        }
        return obj;

    }

    private T UtilMethod<T>(T defaultValue, string method, params object[] args)
    {

        T obj = defaultValue;
        // On failure it returns defaultValue and logs the method name.
        try
        {
            obj = utilObject.Call<T>(method, args);
        }
        catch (System.Exception)
        {

            obj = defaultValue;
            Debug.LogError("method " + method);
        }
        return obj;
    }


    /// <summary>
    /// 展示广告
    /// </summary>
    /// <param name="id">标记Id</param>
    public void _ShowAD(int id)
    {
        Debug.LogError("ShowAD......." + id);
        // The int that the Java call returns is ignored.
        UtilMethod(0, "ShowAD", id);
    }
    /// <summary>  
    /// 隐藏广告  
    /// </summary>  
    public void HideAD(int id)
    {
        UtilMethod(0, "HideAD", id);
        Debug.LogError("HideAD........." + id);
    }

    /// <summary>
    /// 显示退出游戏对话框
    /// </summary>
    public int OnExit()
    {
        Debug.LogError("ExitGame.........");
        return UtilMethod(0, "ExitGame");
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public int DoExit()
    {
        Debug.LogError("DoExitGame.........");
        return UtilMethod(0, "DoExitGame");
    }

    /// <summary>  
    /// 判断是否已经积分墙购买  
    /// </summary>  
    public int[] HideButton()
    {
        Debug.LogError("HideButton...........");
        // When the Java call fails, the default "0,0,0" is used, giving three zeros.
        string str = UtilMethod<string>("0,0,0", "HideButton");
        string[] strs = str.Split(',');
        int[] strInt = new int[3];
        // A reply of "1,0,1" gives {1,0,1}; a reply with fewer than three parts leaves the
        // remaining slots at 0.
        for (int i = 0; i < strs.Length; i++)
        {
            strInt[i] = int.Parse(strs[i]);
        }
        return strInt;
    }

    /// <summary>
    /// 复活
    /// </summary>
    public int ReviveSelf()
    {
        Debug.LogError("ReviveSelf..............");
        return UtilMethod(0, "ReviveSelf");
    }

}
