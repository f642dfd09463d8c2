/*
 * Tween component that rotates its transform by interpolating each Euler component between from
 * and to and then building a quaternion. Begin starts it from the current rotation, and the
 * context-menu methods copy or apply the endpoints in the editor.
 */
using UnityEngine;

[AddComponentMenu("SUGUI/Tween/Tween Rotation")]
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    Transform mTrans;
    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }
    public Quaternion value { get { return cachedTransform.localRotation; } set { cachedTransform.localRotation = value; } }
    /// <summary>
    /// Each angle is interpolated on its own rather than by Slerp, so a y rotation from 350 to 10
    /// sweeps 340 degrees instead of 20.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished)
    { value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor))); }
    /// <summary>
    /// Start the tweening process.
    /// </summary>
    static public TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        // eulerAngles returns values in 0..360, so both endpoints are normalized before the tween
        // runs.
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        // A zero or negative duration samples the end state at once and disables the component.
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
    [ContextMenu("设置当前值为From的值")]
    public override void SetStartToCurrentValue() { from = value.eulerAngles; }
    [ContextMenu("设置当前值为To的值")]
    public override void SetEndToCurrentValue() { to = value.eulerAngles; }
    [ContextMenu("切换到From值状态")]
    void SetCurrentValueToStart() { value = Quaternion.Euler(from); }
    [ContextMenu("切换到To值状态")]
    void SetCurrentValueToEnd() { value = Quaternion.Euler(to); }
}
