using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The prefabs the road builders place, held in the scene as a Unity scene object holds its
/// references. Prefabs asked for by an enum are found in their list by name: the prefab is named
/// after the enum member (SECTION_NORMAL_COMPLETE, COIN_ONE, STILL_CAR, TRIGGER_ENTER_SNOW, Normal).
/// Prefabs asked for by a number are at that index of their list. A kind with no prefab gives null.
/// </summary>
public class PrefabInterface : MonoBehaviour
{
    public static PrefabInterface m_pIns = null;

    /// <summary>
    /// Holder of grouped pieces (a road, its coin groups, its scenery); tagged CEmpty, so
    /// SceneBuilder recycles what it holds.
    /// </summary>
    public GameObject m_EmptyObj;

    public List<GameObject> SectionPrefabLst;       // by SectionType
    public List<GameObject> CoinPrefabLst;          // by CoinListLevel
    public List<GameObject> ObstaclePrefabLst;      // by ObstacleType
    public List<GameObject> RoadBlockPrefabLst;     // by BlockID
    public List<GameObject> RoadCurvePrefabLst;     // by RoadCurveType
    public List<GameObject> RoadSideMonsterPrefabLst;   // by RoadSideMonsterType's value
    public List<GameObject> ItemPrefabLst;          // by item index (SceneBuilder.getItemIndex)
    public List<GameObject> StudyItemPrefabLst;     // by study item index (SceneBuilder.GetStudyItemIndex)
    public List<GameObject> SceneObjPrefabLst;      // scenery parts, by SceneObj_Base_Type
    public List<GameObject> RoadStuffPrefabLst;     // wall ornaments

    public GameObject AccelerateTrickPrefab;
    public GameObject DecelerateTrickPrefab;
    public GameObject BounceTrickPrefab;
    public GameObject DeBounceTrickPrefab;
    public GameObject MudTrickPrefab;

    /// <summary>
    /// [0] lightning (LightingBuild), [1] landing dust (RoleControl).
    /// </summary>
    public List<GameObject> m_EffectList;

    /// <summary>
    /// Seconds a PlayEffectOneShot effect lives.
    /// </summary>
    public float OneShotLife = 1.0f;

    void Awake()
    {
        m_pIns = this;
    }

    private GameObject findByName(List<GameObject> _lst, string _name)
    {
        for (int i = 0; i < _lst.Count; i++)
        {
            if (null != _lst[i] && _lst[i].name == _name)
            {
                return _lst[i];
            }
        }
        return null;
    }

    private GameObject getByIndex(List<GameObject> _lst, int _index)
    {
        if (_index < 0 || _index >= _lst.Count)
        {
            return null;
        }
        return _lst[_index];
    }

    public GameObject getSceneObject(SectionType _type)
    {
        return findByName(SectionPrefabLst, _type.ToString());
    }

    public GameObject getCoinPrefab(CoinListLevel _level)
    {
        return findByName(CoinPrefabLst, _level.ToString());
    }

    public GameObject getRoadObstacle(ObstacleType _type)
    {
        return findByName(ObstaclePrefabLst, _type.ToString());
    }

    public GameObject getRoadBlock(BlockID _id)
    {
        return findByName(RoadBlockPrefabLst, _id.ToString());
    }

    public GameObject GetRoadCurvePrefab(RoadCurveType _type)
    {
        return findByName(RoadCurvePrefabLst, _type.ToString());
    }

    public GameObject GetRoadSideMonster(int _type)
    {
        return getByIndex(RoadSideMonsterPrefabLst, _type);
    }

    public GameObject GetItem(int _index)
    {
        return getByIndex(ItemPrefabLst, _index);
    }

    public GameObject GetStudyItem(int _index)
    {
        return getByIndex(StudyItemPrefabLst, _index);
    }

    /// <summary>
    /// Scenery stands on the ground only: sections over water (high) and in the sky (plane) get
    /// none. The side needs no prefab of its own, SceneBuilder mirrors the left one.
    /// </summary>
    public GameObject GetSceneObj(SceneObj_Base_Type _type, SectionType _sectionType, bool _isLeft)
    {
        if (_sectionType == SectionType.SECTION_PLANE || _sectionType.ToString().StartsWith("SECTION_HIGH"))
        {
            return null;
        }
        return getByIndex(SceneObjPrefabLst, (int)_type - 1);
    }

    /// <summary>
    /// A wall ornament for a section on the ground, picked at random.
    /// </summary>
    public GameObject getRoadStuff(SectionType _type)
    {
        if (RoadStuffPrefabLst.Count == 0 || _type == SectionType.SECTION_PLANE
            || _type.ToString().StartsWith("SECTION_HIGH"))
        {
            return null;
        }
        return RoadStuffPrefabLst[UnityEngine.Random.Range(0, RoadStuffPrefabLst.Count)];
    }

    /// <summary>
    /// Plays effect _index of m_EffectList once at _pos; it is destroyed after OneShotLife.
    /// </summary>
    public GameObject PlayEffectOneShot(int _index, Vector3 _pos)
    {
        GameObject effect = (GameObject)Instantiate(m_EffectList[_index], _pos, Quaternion.identity);
        Destroy(effect, OneShotLife);
        return effect;
    }
}
