/*
 * Keeps one hero model, selection circle, position animator and suit manager per role, stored at
 * role type minus 1, and routes display calls to the single CharacterBase set by Init.
 * ShowCurHeroModel and ShowHeroDetailInfoModel hide every model, hand the chosen role's objects to
 * CharacterBase.ShowModel and then show or hide that role's wing. The model list is copied from
 * RoleModel in Start. The circle list has to be filled through SetHeroCircleLst in the same role
 * order before any model is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;

public class CharacterManager : MonoBehaviour
{

    public static CharacterManager m_pIns = null;

    private CharacterBase Character;
    private List<GameObject> HeroCircleLst = new List<GameObject>();
    private List<GameObject> HeroModelLst = new List<GameObject>();
    private IList<CharacterPanelRolePossAnim> HeroPosAnimLst = new List<CharacterPanelRolePossAnim>();
    private IList<HeroSuitManager> HeroSuitLst = new List<HeroSuitManager>();
    private int curShowRoleType;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        // RoleModel.m_pIns must already be set by its Awake, and each model needs
        // CharacterPanelRolePossAnim and HeroSuitManager components; slot i of every list then
        // belongs to role i + 1.
        HeroModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
        for (int i = 0; i < HeroModelLst.Count; ++i)
        {
            HeroPosAnimLst.Add(HeroModelLst[i].GetComponent<CharacterPanelRolePossAnim>());
            HeroSuitLst.Add(HeroModelLst[i].GetComponent<HeroSuitManager>());
            HeroPosAnimLst[i].Init(i + 1);
        }
    }

    public void Init(CharacterBase _character)
    {
        Character = _character;
    }

    public int CurShowRoleType
    {
        get
        {
            return curShowRoleType;
        }
        private set
        {
            curShowRoleType = value;
        }
    }

    public void SetHeroCircleLst(IList<GameObject> _lst)
    {
        HeroCircleLst.AddRange(_lst);
    }

    /// <summary>
    /// Takes a 0-based list index, unlike the show, wing and suit methods, which take a 1-based
    /// role type.
    /// </summary>
    public GameObject this[int _index]
    {
        get
        {
            return HeroModelLst[_index];
        }
    }

    public CharacterPanelRolePossAnim GetPosAnim(int _index)
    {
        return HeroPosAnimLst[_index];
    }

    public int GetHeroCount()
    {
        return HeroModelLst.Count;
    }

    public void ShowCurHeroModel(int _curShowRoleType)
    {
        CurShowRoleType = _curShowRoleType;
        HideAll();
        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType], HeroCircleLst[CurShowRoleType - 1],
            HeroModelLst[CurShowRoleType - 1], HeroPosAnimLst[CurShowRoleType - 1]);
        // The wing shows when the role is at max level or its full-level preview flag is 1, so the
        // preview also gets the max-level look.
        if (GameRunningData.m_pIns.RoleLevelMax(CurShowRoleType) || LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel"+CurShowRoleType, 0) == 1)
        {
            ShowHeroWing();
        }
        else
        {
            HideHeroWing();
        }
    }

    public void ShowHeroWing()
    {
        HeroPosAnimLst[CurShowRoleType - 1].ShowWing();
    }
    public void HideHeroWing()
    {
        HeroPosAnimLst[CurShowRoleType - 1].HideWing();
    }

    /// <summary>
    /// Takes a 1-based hero type, so it can hide the wing of a role other than the one shown.
    /// </summary>
    public void HideThisHeroWing(int _heroIndex)
    {
        HeroPosAnimLst[_heroIndex - 1].HideWing();
    }

    public void ShowFullSee()
    {
        Character.FullSeeHide();
    }

    public void ResetFullSee()
    {
        Character.ShowSkillDescTxt();
    }

    public void ChangeThisSuit(int _role, int _index)
    {
        HeroSuitLst[_role - 1].ChangeSuit(_index);
    }

    public void ChangeOneRoleSuit(int _hero, int _index)
    {
        HeroSuitLst[_hero - 1].ChangeSuit(_index);
    }

    public Transform GetCurRole()
    {
        return Character.RoleModelObj.transform;
    }

    public void HideAll()
    {
        Character.HideModel();
        for (int i = 0; i < HeroModelLst.Count; i++)
        {
            HeroModelLst[i].SetActive(false);
        }
    }

    public void ChangeModel()
    {
        Character.ChangeModel();
    }

    public void ResetModel()
    {
        Character.ResetModel();
    }

    public void ShowHeroDetailInfoModel(int _roleType, bool _isMaxLevel, string _decorateInfo)
    {
        CurShowRoleType = _roleType;
        HideAll();
        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType], HeroCircleLst[CurShowRoleType - 1],
            HeroModelLst[CurShowRoleType - 1], HeroPosAnimLst[CurShowRoleType - 1]);
        if (_isMaxLevel)
        {
            ShowHeroWing();
        }
        else
        {
            HideHeroWing();
        }
        // _decorateInfo must hold a whole number; otherwise int.Parse throws FormatException after
        // the model is already on screen.
        ChangeOneRoleSuit(CurShowRoleType, int.Parse(_decorateInfo));
    }
}
