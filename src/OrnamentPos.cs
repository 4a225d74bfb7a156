/// <summary>
/// An ornament spot of a road (RoadInfo.m_OrnamentPosList); no road table fills the list yet.
/// </summary>
public class OrnamentPos
{
}
