// Part of the stand-in for the NGUI library: plays the tweens of its object when clicked.
using UnityEngine;

/// <summary>
/// On a click, while enabled, plays every tween on this object forward.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    void OnClick()
    {
        if (!enabled)
            return;

        foreach (UITweener tween in gameObject.GetComponents<UITweener>())
            tween.PlayForward();
    }
}
