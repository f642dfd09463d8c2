/*
 * A tip panel identified by tipID that stores its latest parameters and passes them to any
 * onParamChange subscribers. GetPrefable loads a prefab from the Prefabs/UI/ resources folder.
 */
using System;
using UnityEngine;

public class UITip : AbstractUIWindow
{
    [SerializeField]
    public UITipID tipID;

    public Params.Params mParam;

    public event Action<Params.Params> onParamChange;

    private static readonly string folder = "Prefabs/UI/";

    public static GameObject GetPrefable(string path)
    {
        return Resources.Load<GameObject>(folder + path);
    }

    public void SetParam(Params.Params param)
    {
        mParam = param;
        if (onParamChange != null)
        {
            onParamChange(mParam);
        }
    }
}
