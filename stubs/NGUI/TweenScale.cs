// Part of the stand-in for the NGUI library: tweens the transform's local scale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float _factor)
    {
        transform.localScale = Vector3.Lerp(from, to, _factor);
    }
}
