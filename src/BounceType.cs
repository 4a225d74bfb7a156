/// <summary>
/// Kinds of bounce pad; TrickConfig.BounceTrickInfoMap gives each its height and its speed along the
/// road. The DeBounce pads throw the runner back.
/// </summary>
public enum BounceType
{
    Bounce1 = 1,
    Bounce2,
    Bounce3,
    DeBounce1,
    DeBounce2,
}
