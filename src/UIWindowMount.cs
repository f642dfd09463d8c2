/*
 * Creates windows on demand from fixed resource paths and parents them under one mount object.
 * ChangeWindows creates the requested window through UIWindow.Create if it is not yet mounted, and
 * Create calls back into Mount. It then shows that window and hides the others. The static
 * instance is set in Awake, so Mount needs a UIWindowMount that has already woken.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWindowMount : AbstractUIWindow
{
    private static UIWindowMount instance;

    private Dictionary<UIWindowID, UIWindow> windows = new Dictionary<UIWindowID, UIWindow>();

    private Dictionary<UIWindowID, string> windowsPath = new Dictionary<UIWindowID, string>
    {
        { UIWindowID.MainWindow, "Prefabs/UI/Window/MainWindow" },
        { UIWindowID.GameWindow, "Prefabs/UI/Window/GameWindow" },
        { UIWindowID.ResultWindow, "Prefabs/UI/Window/ResultWindow" },
        { UIWindowID.SkinWindow, "Prefabs/UI/Window/SkinWindow" },
    };

    private void Awake()
    {
        instance = this;
    }

    public static void Mount(UIWindowID id, UIWindow w)
    {
        instance.MountWindow(id, w);
    }

    public void MountWindow(UIWindowID id, UIWindow w)
    {
        // A second window for the same ID is logged and not parented, so the first one stays in
        // use.
        if (windows.ContainsKey(id))
        {
            Debug.LogError(id + ".......");
            return;
        }
        windows.Add(id, w);
        w.transform.SetParent(transform);
        ResetVector(w.transform);
    }

    private void ResetVector(Transform trans)
    {
        // Zeroed so the window sits exactly on the mount after SetParent.
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.localEulerAngles = Vector3.zero;
    }

    public void ChangeWindows(UIWindowID id, string name)
    {
        if (!instance.windows.ContainsKey(id))
        {
            UIWindow.Create(instance.windowsPath[id]);
        }
        instance.ChangeWindow(id);
    }

    private void ChangeWindow(UIWindowID id)
    {
        foreach (UIWindowID wid in windows.Keys)
        {
            UIWindow window = windows[wid];
            if (wid == id)
            {
                window.Show();
            }
            else
            {
                window.Hide();
            }
        }
    }
}
