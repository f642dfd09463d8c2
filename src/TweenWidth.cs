/*
 * Tween component that animates a RectTransform's width through sizeDelta.x and leaves the height
 * untouched. cachedWidget fetches the RectTransform on first use. Begin starts the tween from the
 * current width toward the requested one.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(RectTransform))]
[AddComponentMenu("SUGUI/Tween/Tween Width")]
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    public bool updateTable = false;

    RectTransform mRectTransform;

    public RectTransform cachedWidget
    {
        get
        {
            if (mRectTransform == null)
            {
                mRectTransform = GetComponent<RectTransform>();
            }
            return mRectTransform;
        }
    }

    /// <summary>
    /// The getter truncates, so 120.7 reads as 120. sizeDelta.x equals the width only when the
    /// horizontal anchors coincide.
    /// </summary>
    public int value { get { return (int)cachedWidget.sizeDelta.x; } set { cachedWidget.sizeDelta = new Vector2(value, cachedWidget.sizeDelta.y); }}

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Linear blend rounded to an int: from 100 to 200 at factor 0.333 gives 133.3, which
        // becomes 133.
        value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }
    
    static public TweenWidth Begin(RectTransform rectTransform, float duration, int  width)
    {
        TweenWidth comp = UITweener.Begin<TweenWidth>(rectTransform.gameObject, duration);
        // The start width is the current sizeDelta.x truncated to an int.
        comp.from = (int)rectTransform.sizeDelta.x;
        comp.to = width;
        // A zero or negative duration applies the final width at once and disables the tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
    [ContextMenu("设置当前值为From的值")]
    public override void SetStartToCurrentValue() { from = value; }
    [ContextMenu("设置当前值为To的值")]
    public override void SetEndToCurrentValue() { to = value; }
    [ContextMenu("切换到From值状态")]
    void SetCurrentValueToStart() { value = from; }
    [ContextMenu("切换到To值状态")]
    void SetCurrentValueToEnd() { value = to; }
}
