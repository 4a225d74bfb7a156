/*
 * Switches the scene's global look between ground, snow, portal and sea modes. It rewrites
 * RenderSettings fog and skybox, the CameraFocus quality preset, and visCamera's field of view and
 * pitch, and records the mode in CurSceneType. Each mode method overwrites the same settings, so
 * the last one called decides the look. The sea mode creates the water prefab once and reuses it;
 * the other modes hide it and the underwater effects through hideWaterRoot. visCamera, SeaEffect
 * and CameraFocus.m_pIns must be set before any mode is applied.
 */
using UnityEngine;

public class ConditionController : MonoBehaviour
{

    #region 成员定义

    /// <summary>
    /// Set in Awake to the instance that woke most recently; the object is kept across scene loads.
    /// </summary>
    public static ConditionController m_pIns;
    public Material m_pSkyNormal;//* 正常图片设定 *//
    public Material m_pSkyProtal;//* 传送门图片设定 *//
    public Material m_pSkySea;//* 海洋图片设定 *//
    /// <summary>
    /// Created by SetSeaCondition and only toggled active afterwards, so it stays null until the
    /// first switch to sea.
    /// </summary>
    [HideInInspector]
    public GameObject m_pWaterRoot;//* 海洋预设体 *//
    //* 海底场景特供效果 *//
    public GameObject[] SeaEffect;
    public Camera visCamera;

    #endregion

    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }

    #region 重置应用环境

    /// <summary>
    /// 当前地图状态类型
    /// </summary>
    public SceneType CurSceneType { get; private set; }

    /// <summary>
    /// 重置环境
    /// </summary>
    public void ResetAllCondition()
    {
        // Reset and ground share the Normal type and a 70-degree view; reset uses white fog and a
        // level camera.
        CurSceneType = SceneType.Normal;

        //* 重置雾颜色 *//
        RenderSettings.fogColor = new Color(1.0f, 1.0f, 1.0f);
        //* 重置雾起始值 *//
        RenderSettings.fogStartDistance = 40;
        //* 隐藏海洋预设体 *//
        hideWaterRoot();
        //* 重置天空盒子 *//
        RenderSettings.skybox = m_pSkyNormal;
        //* 将画质设置为地面场景 *//
        CameraFocus.m_pIns.ChangeNormalQua();

        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 传送门环境切换
    /// </summary>
    public void SetPortalCondition()
    {
        // The portal reports OutSpace, and black fog starting at 10 units instead of 40 closes in
        // the view.
        CurSceneType = SceneType.OutSpace;

        //* 设置雾颜色 *//
        RenderSettings.fogColor = new Color(0.0f, 0.0f, 0.0f);
        //* 设置雾起始值 *//
        RenderSettings.fogStartDistance = 10;
        //* 设置天空盒子 *//
        RenderSettings.skybox = m_pSkyProtal;
        //* 隐藏海洋 *//
        hideWaterRoot();
        //* 将画质设置为传送门 *//
        CameraFocus.m_pIns.ChangePortalQua();

        visCamera.fieldOfView = 65;
        visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 地面环境切换
    /// </summary>
    public void SetNormalCondition()
    {
        CurSceneType = SceneType.Normal;
        
        //* 设置雾颜色 *//
        RenderSettings.fogColor = new Color(141.0f / 255, 1.0f, 137.0f / 255);
        //* 设置雾起始值 *//
        RenderSettings.fogStartDistance = 40;
        //* 设置天空盒子 *//
        RenderSettings.skybox = m_pSkyNormal;
        //* 隐藏海洋 *//
        hideWaterRoot();
        //* 将画质设置为地面场景 *//
        CameraFocus.m_pIns.ChangeNormalQua();
        visCamera.fieldOfView = 70;
        // A 25-degree downward pitch, shared with snow; reset and portal keep the camera level.
        visCamera.transform.localEulerAngles = new Vector3(25, 0, 0);
    }

    /// <summary>
    /// 海洋
    /// </summary>
    public void SetSeaCondition()
    {
        CurSceneType = SceneType.Sea;

        //* 设置雾颜色 *//
        RenderSettings.fogColor = new Color(0, 193.0f / 255, 244.0f / 255);
        //* 设置雾起始值 *//
        RenderSettings.fogStartDistance = 40;
        //* 设置天空盒子 *//
        RenderSettings.skybox = m_pSkySea;

        //* 阻止其重复创建 *//
        if (m_pWaterRoot == null)
        {
            // Loaded from Resources under Prefabs/WaterRoot; the null check above means this runs
            // only when no water object exists yet.
            m_pWaterRoot = Instantiate(Resources.Load<GameObject>("Prefabs/WaterRoot")) as GameObject;
            //* 设置海洋父物体 *//
            m_pWaterRoot.transform.parent = null;
            // The object has no parent, so these local values are world values: 11.5 units up and
            // turned 180 degrees about z.
            m_pWaterRoot.transform.localPosition = new Vector3(0, 11.5f, 0);
            m_pWaterRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
            m_pWaterRoot.transform.localScale = Vector3.one;
        }

        // Reactivates a water object that an earlier non-sea mode hid.
        m_pWaterRoot.SetActive(true);
        //* 将画质设置为大海 *//
        CameraFocus.m_pIns.ChangeSeaQua();

        for(int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(true);
        }

        // The widest view of all the modes: 101 degrees with a 6-degree pitch.
        visCamera.fieldOfView = 101;
        visCamera.transform.localEulerAngles = new Vector3(6, 0, 0);
    }

    /// <summary>
    /// 雪地场景
    /// </summary>
    public void SetSnowCondition()
    {
        // Snow also reports Normal, so CurSceneType cannot tell snow from ground; only the white
        // fog differs from SetNormalCondition.
        CurSceneType = SceneType.Normal;

        //* 设置雾颜色 *//
        RenderSettings.fogColor = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255);
        //* 设置雾起始值 *//
        RenderSettings.fogStartDistance = 40;
        //* 设置天空盒子 *//
        RenderSettings.skybox = m_pSkyNormal;
        //* 隐藏海洋 *//
        hideWaterRoot();
        //* 将画质设置为地面场景 *//
        CameraFocus.m_pIns.ChangeNormalQua();
        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(25, 0, 0);
    }

    /// <summary>
    /// 隐藏 海洋 预设体
    /// </summary>
    private void hideWaterRoot()
    {
        // The water may not exist before the first sea switch, which is why it is checked for
        // null; the effects array is walked regardless, so it must not be null.
        if (m_pWaterRoot != null)
        {
            m_pWaterRoot.SetActive(false);
        }
        // The underwater effects go with the water.
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
    }

    #endregion
}
