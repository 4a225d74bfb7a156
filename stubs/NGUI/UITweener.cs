// Part of the stand-in for the NGUI library: the base of the tweens, played on the frame loop.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a factor from 0 to 1 (forward) or 1 to 0 (reverse) over duration seconds while enabled,
/// then disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float factor;
    private int direction = 1;

    public void PlayForward()
    {
        play(1);
    }

    public void PlayReverse()
    {
        play(-1);
    }

    private void play(int _direction)
    {
        direction = _direction;
        enabled = true;
    }

    /// <summary>
    /// Goes back to the start of the current direction: from when forward, to when reverse.
    /// </summary>
    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        OnUpdate(factor);
    }

    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + direction * step);
        OnUpdate(factor);

        if (factor == (direction > 0 ? 1f : 0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>
    /// Applies the tween at this factor (0 is from, 1 is to).
    /// </summary>
    protected abstract void OnUpdate(float _factor);
}
