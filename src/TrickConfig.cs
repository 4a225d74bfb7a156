using System.Collections.Generic;

/// <summary>
/// Strength of each kind of pad. A higher number is a stronger pad: accelerate pads speed up by 1.5
/// to 2.5 times and give 50 to 250 points, decelerate pads slow down to 0.7 to 0.3 and take 20 to 100
/// points, mud takes 1 to 3 seconds to wipe off.
/// </summary>
public class TrickConfig
{
    public static TrickConfig Instance { get { return Singleton<TrickConfig>.Instance; } }

    public IDictionary<AccelerateType, SpeedTrickInfo> AccelerateTrickInfoMap { get; private set; }
    public IDictionary<DecelerateType, SpeedTrickInfo> DecelerateTrickInfoMap { get; private set; }
    public IDictionary<BounceType, BounceInfo> BounceTrickInfoMap { get; private set; }
    public IDictionary<MudTrpType, float> MudTrickInfoMap { get; private set; }

    public TrickConfig()
    {
        AccelerateTrickInfoMap = new Dictionary<AccelerateType, SpeedTrickInfo>();
        foreach (AccelerateType type in System.Enum.GetValues(typeof(AccelerateType)))
        {
            int n = (int)type;
            AccelerateTrickInfoMap.Add(type, new SpeedTrickInfo(1.25f + 0.25f * n, 2.0f, 50 * n));
        }

        DecelerateTrickInfoMap = new Dictionary<DecelerateType, SpeedTrickInfo>();
        foreach (DecelerateType type in System.Enum.GetValues(typeof(DecelerateType)))
        {
            int n = (int)type;
            DecelerateTrickInfoMap.Add(type, new SpeedTrickInfo(0.8f - 0.1f * n, 2.0f, -20 * n));
        }

        MudTrickInfoMap = new Dictionary<MudTrpType, float>();
        foreach (MudTrpType type in System.Enum.GetValues(typeof(MudTrpType)))
        {
            MudTrickInfoMap.Add(type, 0.5f + 0.5f * (int)type);
        }

        BounceTrickInfoMap = new Dictionary<BounceType, BounceInfo>()
        {
            {BounceType.Bounce1, new BounceInfo(3.0f, 14.0f)},
            {BounceType.Bounce2, new BounceInfo(4.0f, 16.0f)},
            {BounceType.Bounce3, new BounceInfo(5.0f, 18.0f)},
            {BounceType.DeBounce1, new BounceInfo(2.5f, -4.0f)},
            {BounceType.DeBounce2, new BounceInfo(3.5f, -6.0f)},
        };
    }
}
