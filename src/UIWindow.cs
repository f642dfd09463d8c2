/*
 * A window identified by windowID. Create loads its prefab from Resources, instantiates it
 * inactive and mounts it under UIWindowMount by that ID.
 */
using UnityEngine;

public class UIWindow : AbstractUIWindow
{
    [SerializeField]
    public UIWindowID windowID;

    public static UIWindow Create(string path)
    {
        GameObject windowObj = Instantiate(GetPrefabs(path));
        windowObj.SetActive(false);
        UIWindow window = windowObj.GetComponent<UIWindow>();
        UIWindowMount.Mount(window.windowID, window);
        return window;
    }

    public static GameObject GetPrefabs(string path)
    {
        return Resources.Load<GameObject>(path);
    }
}
