/// <summary>
/// Kinds of accelerate pad; TrickConfig.AccelerateTrickInfoMap gives each its strength.
/// </summary>
public enum AccelerateType
{
    Accelerate1 = 1,
    Accelerate2,
    Accelerate3,
    Accelerate4,
    Accelerate5,
}
