// Part of the stand-in for the NGUI library: tweens the transform's local position.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float _factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, _factor);
    }
}
