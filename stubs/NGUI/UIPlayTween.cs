// Part of the stand-in for the NGUI library: plays the tweens of a target when clicked.
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// On a click, while enabled, plays every tween on tweenTarget (this object when unset).
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;

    void OnClick()
    {
        if (!enabled)
            return;

        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tween in target.GetComponents<UITweener>())
        {
            if (playDirection == Direction.Reverse)
                tween.PlayReverse();
            else
                tween.PlayForward();
        }
    }
}
