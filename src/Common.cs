using UnityEngine;

/// <summary>
/// Constants and small helpers of the run: physics layers, the runner's start and parking
/// positions, road heights and the mirroring of road sections.
/// </summary>
public static class Common
{
    #region Layers
    public const int DEFAULT_LAYER = 0;
    /// <summary>
    /// Coins; the shadow's ground ray skips this layer.
    /// </summary>
    public const int COIN_LAYER = 8;
    /// <summary>
    /// Trigger volumes on the road (slow-motion zones, portals, sea and snow entries).
    /// </summary>
    public const int ROAD_TRIGGER = 9;
    /// <summary>
    /// Obstacles that hurt the runner when hit.
    /// </summary>
    public const int ROAD_BLOCK_COLLIDER = 10;
    /// <summary>
    /// Buildings and trees beside the road; touching one kills the runner.
    /// </summary>
    public const int OFF_ROAD_BUILDING_COLLIDER = 11;
    #endregion

    /// <summary>
    /// Units per second at which pulled coins and drops fly to the runner.
    /// </summary>
    public const float COIN_SORB_SPEED = 15f;

    /// <summary>
    /// The runner's start on the first road: middle lane, at the road's origin.
    /// </summary>
    public static readonly Vector3 START_POS = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Far below the world, where a dead runner or an idle chest monster is parked.
    /// </summary>
    public static readonly Vector3 ROLE_DEAD_POS = new Vector3(0f, -1000f, 0f);

    // Height of the road surface above the road's origin, per plain shape.
    private const float HIGH_ROAD_HEIGHT = 3f;
    private const float LOW_ROAD_HEIGHT = 1.5f;
    // A body put back on a road starts this far above the surface and falls onto it.
    private const float DROP_HEIGHT = 0.5f;

    /// <summary>
    /// Start speed of a jump that peaks at _height under _gravity (v = sqrt(2gh)).
    /// </summary>
    public static float CalculateJumpVerticalSpeed(float _height, float _gravity)
    {
        return Mathf.Sqrt(2f * _height * _gravity);
    }

    /// <summary>
    /// Height to add when a body is put back on a road of this shape: above the higher end of the
    /// road, so that it falls onto the surface and never under it.
    /// </summary>
    public static float CorrectHeight(RoadShapeType _shape)
    {
        // A transition's value holds its two ends, from in the tens and to in the units.
        int _from = (int)_shape / 10;
        int _to = (int)_shape % 10;
        if (_from == 0)
        {
            _from = _to;
        }
        return Mathf.Max(surfaceHeight((RoadShapeType)_from), surfaceHeight((RoadShapeType)_to)) + DROP_HEIGHT;
    }

    /// <summary>
    /// Height of a road's coin holder: the surface height where the road begins.
    /// </summary>
    public static float GetCoinrootHeight(RoadShapeType _shape)
    {
        int _from = (int)_shape >= 10 ? (int)_shape / 10 : (int)_shape;
        return surfaceHeight((RoadShapeType)_from);
    }

    private static float surfaceHeight(RoadShapeType _shape)
    {
        if (_shape == RoadShapeType.ROAD_HIGH)
        {
            return HIGH_ROAD_HEIGHT;
        }
        if (_shape == RoadShapeType.ROAD_LOW)
        {
            return LOW_ROAD_HEIGHT;
        }
        return 0f;
    }

    /// <summary>
    /// Whether a section takes randomly picked scenery beside it: the straight full sections do;
    /// turns, links, slopes, broken and special sections get the fixed landmarks instead.
    /// </summary>
    public static bool GenerateSceneObj(SectionType _type)
    {
        return _type == SectionType.SECTION_NORMAL_COMPLETE
            || _type == SectionType.SECTION_HIGH_COMPLETE
            || _type == SectionType.SECTION_LOW_COMPLETE
            || _type == SectionType.SECTION_SNOW_COMPLETE;
    }

    /// <summary>
    /// The mirror image of a section, for a road built the other way round: left and right swap,
    /// every other section stays.
    /// </summary>
    public static SectionType OppositeSectionType(SectionType _type)
    {
        switch (_type)
        {
            case SectionType.SECTION_NORMAL_LEFT_BROKEN:
                return SectionType.SECTION_NORMAL_RIGHT_BROKEN;
            case SectionType.SECTION_NORMAL_RIGHT_BROKEN:
                return SectionType.SECTION_NORMAL_LEFT_BROKEN;
            case SectionType.SECTION_NORMAL_LEFT_TURNING:
                return SectionType.SECTION_NORMAL_RIGHT_TURNING;
            case SectionType.SECTION_NORMAL_RIGHT_TURNING:
                return SectionType.SECTION_NORMAL_LEFT_TURNING;
            case SectionType.SECTION_HIGH_LEFT_TURNING:
                return SectionType.SECTION_HIGH_RIGHT_TURNING;
            case SectionType.SECTION_HIGH_RIGHT_TURNING:
                return SectionType.SECTION_HIGH_LEFT_TURNING;
            case SectionType.SECTION_LOW_LEFT_TURNING:
                return SectionType.SECTION_LOW_RIGHT_TURNING;
            case SectionType.SECTION_LOW_RIGHT_TURNING:
                return SectionType.SECTION_LOW_LEFT_TURNING;
            default:
                return _type;
        }
    }
}
