using UnityEngine;

/// <summary>
/// Base of the SUGUI tweens: moves a factor from 0 to 1 over duration seconds of game time,
/// samples each step, and disables itself once it has sampled 1 as finished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    [Header("持续时间")]
    public float duration = 1f;

    private float mFactor = 0f;

    void Update()
    {
        mFactor += duration > 0f ? Time.deltaTime / duration : 1f;
        if (mFactor >= 1f)
        {
            Sample(1f, true);
            enabled = false;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public virtual void SetStartToCurrentValue()
    {
    }

    public virtual void SetEndToCurrentValue()
    {
    }

    /// <summary>
    /// Gets or adds T on go, restarts it from factor 0 and enables it.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }
}
