// Stand-in for the NGUI UI library: the base of its tweens. A tween plays while enabled: each
// Update moves its factor by Time.deltaTime / duration toward 1 (forward) or 0 (reverse) and
// applies it. Once stops at the end, disables itself and runs onFinished; Loop wraps.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    bool forward = true;

    public void PlayForward()
    {
        forward = true;
        enabled = true;
    }

    public void PlayReverse()
    {
        forward = false;
        enabled = true;
    }

    // Back to the start of the current direction (0 forward, 1 reverse), applied at once.
    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        Apply(factor);
    }

    public void AddOnFinished(EventDelegate.Callback callback)
    {
        EventDelegate.Add(onFinished, callback);
    }

    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor += forward ? step : -step;
        if (style == Style.Loop)
        {
            factor -= Mathf.Floor(factor);
        }
        else if (forward ? factor >= 1f : factor <= 0f)
        {
            factor = Mathf.Clamp01(factor);
            Apply(factor);
            // Disabled first, so a finished callback may play the tween again.
            enabled = false;
            foreach (EventDelegate d in new List<EventDelegate>(onFinished)) d.Execute();
            return;
        }
        Apply(factor);
    }

    protected abstract void Apply(float factor);
}
