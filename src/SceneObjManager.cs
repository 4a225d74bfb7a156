/*
 * Keeps a table from SceneObj_ID to scenery pieces, filled once when the shared instance is first
 * built. Each piece has a single part at its spot's origin, and GetSceneObj looks pieces up by ID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The roadside scenery pieces SceneBuilder places beside each section, by SceneObj_ID.
/// </summary>
public class SceneObjManager
{
    private IDictionary<SceneObj_ID, SceneObj> m_SceneObjMap;

    public SceneObjManager()
    {
        // Several IDs share one base type and differ only in scale, so the ID, not the type, picks
        // a piece.
        m_SceneObjMap = new Dictionary<SceneObj_ID, SceneObj>();
        add(SceneObj_ID.BUILDING_1, SceneObj_Base_Type.OBJ_PIRATEBOAT, 1.0f);    // 海盗船
        add(SceneObj_ID.BUILDING_2, SceneObj_Base_Type.OBJ_BIRD, 1.0f);
        add(SceneObj_ID.BIRD_1, SceneObj_Base_Type.OBJ_CARROUSEL, 1.0f);         // 摩天轮
        add(SceneObj_ID.TREE_LARGE_1, SceneObj_Base_Type.OBJ_TREE, 1.0f);
        add(SceneObj_ID.TREE_LARGE_2, SceneObj_Base_Type.OBJ_TREE, 1.3f);
        // TREE_LARGE_3 is the tree scaled to (1.6, 1.6, 1.6).
        add(SceneObj_ID.TREE_LARGE_3, SceneObj_Base_Type.OBJ_TREE, 1.6f);
        add(SceneObj_ID.STONE_SMALL_1, SceneObj_Base_Type.OBJ_STONE1, 0.6f);
        add(SceneObj_ID.STONE_MIDDLE_1, SceneObj_Base_Type.OBJ_STONE1, 1.0f);
        add(SceneObj_ID.STONE_LARGE_1, SceneObj_Base_Type.OBJ_STONE2, 1.0f);
        add(SceneObj_ID.STONE_LARGE_2, SceneObj_Base_Type.OBJ_STONE2, 1.4f);
        add(SceneObj_ID.TORCH_SMALL_1, SceneObj_Base_Type.OBJ_TORCH, 0.7f);
        add(SceneObj_ID.TORCH_MIDDLE_1, SceneObj_Base_Type.OBJ_TORCH, 1.0f);
        add(SceneObj_ID.CRYSTAL_1, SceneObj_Base_Type.OBJ_CRYSTAL, 1.0f);
    }

    /// <summary>
    /// A one-part piece at the origin of its spot, scaled evenly.
    /// </summary>
    private void add(SceneObj_ID _id, SceneObj_Base_Type _type, float _scale)
    {
        // Dictionary.Add throws on a repeated ID, so each ID may be added only once.
        m_SceneObjMap.Add(_id, new SceneObj(new SceneObj_Base_Type[] { _type }, new Vector3[] { Vector3.zero },
            new Vector3[] { Vector3.one * _scale }));
    }

    public static SceneObjManager GetSingleTon()
    {
        return Singleton<SceneObjManager>.Instance;
    }

    public SceneObj GetSceneObj(SceneObj_ID _id)
    {
        // Null is passed as the default value for the lookup.
        return ExMethod.GetValueByKey(m_SceneObjMap, _id, null);
    }
}
