using UnityEngine;

/// <summary>
/// 抽象窗体
/// </summary>
public class AbstractUIWindow : MonoBehaviour
{

    /// <summary>
    /// 显示
    /// </summary>
    public virtual void Show()
    {
        // Showing and hiding simply set the GameObject's active state.
        gameObject.SetActive(true);

    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
