using System;
using UnityEngine;

/// <summary>
/// The running hero's model. The models of all heroes are children of the RoleLogic object, each
/// with a Hero component naming its hero; the one of GameRunningData.CurHeroType is shown and
/// wired to the runner, and the others are hidden.
/// </summary>
public class ModelLogic
{
    public ModelLogic(Transform _modelRoot)
    {
        modelRoot = _modelRoot;
    }

    /// <summary> 当前模型切换后通知（参数为新模型） </summary>
    public static event Action<GameObject> OnModelChangeEvent;

    private Transform modelRoot;
    private int curModelType = -1;
    private GameObject currentModel;

    /// <summary>
    /// The current hero's model; it follows a change of the current hero at once, so a suit put on
    /// right after a hero switch lands on the new model.
    /// </summary>
    public GameObject CurrentModel
    {
        get
        {
            SyncCurHero();
            return currentModel;
        }
    }

    public void SyncCurHero()
    {
        if (curModelType != GameRunningData.m_pIns.CurHeroType)
        {
            changeModel(GameRunningData.m_pIns.CurHeroType);
        }
    }

    /// <summary>
    /// Shows the hero's model in its current suit, hands its clips to RoleControl and its
    /// transform and anim events to RoleLogic, then tells the listeners.
    /// </summary>
    private void changeModel(int _heroType)
    {
        curModelType = _heroType;
        for (int i = 0; i < modelRoot.childCount; i++)
        {
            GameObject _model = modelRoot.GetChild(i).gameObject;
            Hero _hero = _model.GetComponent<Hero>();
            if (_hero == null)
            {
                continue;
            }
            _model.SetActive(_hero.HeroType == _heroType);
            if (_hero.HeroType == _heroType)
            {
                currentModel = _model;
            }
        }

        currentModel.GetComponent<HeroSuitManager>().ChangeSuit(Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(_heroType));
        RoleControl.m_pIns.SetCurHeroType(_heroType);
        RoleControl.m_pIns.m_animation = currentModel.animation;
        RoleLogic.m_pIns.LogicInfoInit();

        if (OnModelChangeEvent != null)
        {
            OnModelChangeEvent(currentModel);
        }
    }

    /// <summary>
    /// Turns on every renderer of the model, the parts of a suit just put on included.
    /// </summary>
    public void SetHeroRender()
    {
        foreach (Renderer _renderer in CurrentModel.GetComponent<RoleTexture>().GetModelRendererLst())
        {
            if (_renderer != null)
            {
                _renderer.enabled = true;
            }
        }
    }
}
