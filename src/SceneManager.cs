using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool of road pieces of the game scene, by tag: SceneBuilder recycles the pieces of a road it
/// leaves behind and takes them back for the roads it builds. Awake also loads the road table, so
/// the roads are known before the first run asks for one.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public static SceneManager m_pIns = null;

    /// <summary>
    /// SceneBuilder only takes wall ornaments from the pool, so Start puts this many of each in it.
    /// </summary>
    public int StuffPoolNum = 4;

    private static bool roadInfoLoaded = false;

    private IDictionary<string, List<GameObject>> poolMap = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        m_pIns = this;
        // The road table is static and outlives the scene, so it is read only once.
        if (!roadInfoLoaded)
        {
            RoadInfoManager.GetSingleton().Init();
            roadInfoLoaded = true;
        }
    }

    void Start()
    {
        for (int i = 0; i < PrefabInterface.m_pIns.RoadStuffPrefabLst.Count; i++)
        {
            for (int j = 0; j < StuffPoolNum; j++)
            {
                GameObject stuff = (GameObject)Instantiate(PrefabInterface.m_pIns.RoadStuffPrefabLst[i]);
                RecycleGameObject(stuff);
            }
        }
    }

    /// <summary>
    /// A pooled object with this tag, taken out of the pool and unparented but still inactive, or
    /// null if none is left.
    /// </summary>
    public GameObject GetGameObj(string _tag)
    {
        List<GameObject> pool;
        if (!poolMap.TryGetValue(_tag, out pool))
        {
            return null;
        }
        while (pool.Count > 0)
        {
            GameObject obj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            // Something may have destroyed a pooled object; it is dropped.
            if (obj != null)
            {
                obj.transform.parent = null;
                return obj;
            }
        }
        return null;
    }

    public void RecycleGameObject(GameObject _obj)
    {
        _obj.SetActive(false);
        _obj.transform.parent = transform;
        List<GameObject> pool;
        if (!poolMap.TryGetValue(_obj.tag, out pool))
        {
            pool = new List<GameObject>();
            poolMap.Add(_obj.tag, pool);
        }
        pool.Add(_obj);
    }
}
