/// <summary>
/// What a bounce pad does: how high it throws the runner and the runner's speed along the road while
/// in the air (below zero throws it back).
/// </summary>
public class BounceInfo
{
    public float YHeight;
    public float ZSpeed;

    public BounceInfo(float _yHeight, float _zSpeed)
    {
        YHeight = _yHeight;
        ZSpeed = _zSpeed;
    }
}
