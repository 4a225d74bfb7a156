using System.Collections.Generic;

/// <summary>
/// Picks the scene the roads change to. The scenes in rotation are SceneList, as RoadShapeType
/// values; the next scene is one of them, other than the current one, that a transition road shape
/// leads to from the current one (ROAD_WALL_TO_SNOW = 14 leads from 1 to 4).
/// </summary>
public class SceneTools
{
    public static SceneTools m_pIns { get { return Singleton<SceneTools>.Instance; } }

    /// <summary>
    /// The land and the snow: the two scenes the road tables have roads for.
    /// </summary>
    private readonly IList<RoadShapeType> SceneList = new List<RoadShapeType>() { RoadShapeType.ROAD_WALL, RoadShapeType.ROAD_SNOW };

    /// <summary>
    /// -1 when no scene in the list can follow.
    /// </summary>
    public int RandNextSceneList(int _curSceneIndex)
    {
        List<int> nextLst = new List<int>();
        for (int i = 0; i < SceneList.Count; i++)
        {
            int next = (int)SceneList[i];
            if (next != _curSceneIndex && System.Enum.IsDefined(typeof(RoadShapeType), ((RoadShapeType)_curSceneIndex).GetTransType(SceneList[i])))
            {
                nextLst.Add(next);
            }
        }
        if (nextLst.Count == 0)
        {
            return -1;
        }
        return nextLst[UnityEngine.Random.Range(0, nextLst.Count)];
    }
}
