/*
 * Drives two tweens with hand-run frames and checks halfway values, exact end values and disabling
 * at the end, and an immediate jump when the duration is zero.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TweenTests
{
    [Fact]
    public void BeginOverADurationIsHalfwayOnTheWayAndEndsAtTo()
    {
        GameObject go = new GameObject("tween", typeof(RectTransform));
        RectTransform rect = (RectTransform)go.transform;
        rect.sizeDelta = new Vector2(100, 20);
        TweenWidth width = TweenWidth.Begin(rect, 1f, 200);
        TweenRotation rotation = TweenRotation.Begin(go, 1f, Quaternion.Euler(new Vector3(0, 90, 0)));

        // Two quarter-second frames make half of the one-second duration, so the width going from
        // 100 to 200 is expected at 150 and the rotation going from 0 to 90 at 45 degrees, both
        // still running.
        EngineHost.Frame(0.25f);
        EngineHost.Frame(0.25f);
        Assert.Equal(150, width.value);
        Assert.Equal(45f, go.transform.localEulerAngles.y, 3);
        Assert.True(width.enabled);

        EngineHost.Frame(0.25f);
        EngineHost.Frame(0.25f);
        Assert.Equal(200, width.value);
        // Only the width is tweened, so the height of 20 must stay as it was.
        Assert.Equal(20f, rect.sizeDelta.y);
        Assert.Equal(90f, go.transform.localEulerAngles.y, 3);
        Assert.False(width.enabled);
        Assert.False(rotation.enabled);
        Object.Destroy(go);
    }

    [Fact]
    public void ZeroDurationJumpsAtOnceAndDisables()
    {
        GameObject go = new GameObject("tween", typeof(RectTransform));
        TweenWidth width = TweenWidth.Begin((RectTransform)go.transform, 0f, 300);
        TweenRotation rotation = TweenRotation.Begin(go, 0f, Quaternion.Euler(new Vector3(0, 0, 30)));
        // No frame runs, so the zero-duration Begin calls must set the end values themselves.
        Assert.Equal(300, width.value);
        Assert.Equal(30f, go.transform.localEulerAngles.z, 3);
        Assert.False(width.enabled);
        Assert.False(rotation.enabled);
        Object.Destroy(go);
    }
}
