/// <summary>
/// A trigger box laid across a road at m_Depth along it. The box's height and the section shape come
/// from its prefab, so the table's values for them are not kept.
/// </summary>
public class RoadBlock
{
    private BlockID m_ID;
    public float m_Depth;

    public RoadBlock(BlockID _id, float _depth, float _height, SectionShapeType _shapeType)
    {
        m_ID = _id;
        m_Depth = _depth;
    }

    public BlockID GetBlockID()
    {
        return m_ID;
    }
}
