/*
 * Drives the hero detail view of a character panel: ShowModel hides the old model, takes the
 * chosen hero's model and circle, switches the unlock, equip or active status box, fills the level
 * and skill text and plays an appear animation picked by the previewed suit. ChangeModel and
 * ResetModel move the shown model between the upgrade and character panel poses and work as a
 * pair. RoleModelObj and CurRoleType are set by ShowModel, so ShowSkillDescTxt and the pose
 * methods depend on a ShowModel call having come first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;

public class CharacterBase : MonoBehaviour
{
    [HideInInspector]
    public GameObject RoleModelObj;
    [HideInInspector]
    public GameObject HeroCircle;

    public GameObject ActiveCharacter;
    public GameObject UnlockCharacter;
    public GameObject EquipCharacter;

    public UILabel HeroNameTxt;
    public UILabel HeroSkillDes;
    public UILabel HeroUnlockDes;
    public UILabel HeroCurLevel;
    public UILabel HeroUnlockGoldText;
    public UILabel HeroUnlockGemText;

    /// <summary>
    /// Hero type of the model last passed to ShowModel; it is -1 until then, and ShowSkillDescTxt
    /// uses it as the key into LoadedHeroInfoMap.
    /// </summary>
    public int CurRoleType
    {
        get { return curRoleType; }
        private set
        {
            if (curRoleType != value)
            {
                curRoleType = value;
            }
        }
    }
    private int curRoleType = -1;

    /// <summary>
    /// Key of roleSuitSpecialAppear; as a struct it compares by field values, so a fresh
    /// roleSuit(1, 2) finds the entry added with the same numbers.
    /// </summary>
    private struct roleSuit
    {
        public int RoleType;
        public int SuitNum;
        public roleSuit(int _r, int _s)
        {
            RoleType = _r;
            SuitNum = _s;
        }
    }
    /// <summary>
    /// Role and suit pairs that use the second appear animation: each listed role previewing suit 2
    /// maps to 2, and getRoleSuit2Appear returns 1 for any pair not listed.
    /// </summary>
    private static readonly IDictionary<roleSuit, int> roleSuitSpecialAppear = new Dictionary<roleSuit, int>
    {
        {new roleSuit(1, 2), 2},
		{new roleSuit(3, 2), 2},
		{new roleSuit(4, 2), 2},
		{new roleSuit(5, 2), 2},
        {new roleSuit(8, 2), 2},
    };

    private IDictionary<int, GameObject> cacheMap = new Dictionary<int, GameObject>();

    /// <summary>
    /// Local pose of the model on the character panel, restored by ResetModel; upgradePanelPos is
    /// the pose ChangeModel sets.
    /// </summary>
    private static readonly Vector3 characterPanelpos = new Vector3(0.21f, -0.85f, 0f);
    private static readonly Vector3 upgradePanelPos = new Vector3(1.28f, 1.1f, 0f);

    public virtual void ShowModel(RoleLogicNew.HeroInfoBase _heroInfo, GameObject _heroCircle, GameObject _heroModel, CharacterPanelRolePossAnim _posAnim)
    {
        // The previous model is hidden before RoleModelObj is replaced, otherwise it would stay
        // visible beside the new one.
        hideRoleModel();
        RoleModelObj = _heroModel;

        HeroNameTxt.SetText(_heroInfo.RoleConfigInfoObj.CurRoleName);

        HeroCircle = _heroCircle;
        if (HeroCircle != null)
        {
            HeroCircle.SetActive(true);
        }
        // Set before ShowSkillDescTxt and getRoleSuit2Appear run, because both read CurRoleType.
        this.CurRoleType = _heroInfo.ThisRoleType;

        showRoleStats(_heroInfo);

        ShowSkillDescTxt();

        RoleModelObj.SetActive(true);

        Animation anim = RoleModelObj.animation;

        // Example: role 3 previewing suit 2 plays Appear2; role 2 in suit 2, or role 3 in suit 1,
        // plays Appear.
        if (getRoleSuit2Appear(this.CurRoleType) == 2)
        {
            anim.Play("Appear2");
        }
        else
        {
            anim.Play("Appear");
        }

        if (_posAnim != null)
        {
            _posAnim.AppearPoss();
        }

    }

    /// <summary>
    /// Asks ChangeSuitManager for the role's preview suit index and returns the table value for
    /// that pair, or 1 when the pair is not listed.
    /// </summary>
    private int getRoleSuit2Appear(int _role)
    {
        int _nowSuit = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_role);

        if (roleSuitSpecialAppear.ContainsKey(new roleSuit(_role, _nowSuit)))
        {
            return roleSuitSpecialAppear[new roleSuit(_role, _nowSuit)];
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// A hero not yet unlocked (LOCK is UNLOCK) shows the unlock panel with its prices.
    /// </summary>
    private void showRoleStats(RoleLogicNew.HeroInfoBase _heroInfo)
    {
        ActiveCharacter.SetActive(false);
        UnlockCharacter.SetActive(false);
        EquipCharacter.SetActive(false);
        switch (_heroInfo.RoleRunningInfoObj.HeroState)
        {
            case HERO_STATE.UNLOCK:
                UnlockCharacter.SetActive(true);
                changeHeroUnlockMoney(_heroInfo.RoleConfigInfoObj.UnlockNeedValue);
                break;
            case HERO_STATE.EQUIP:
                EquipCharacter.SetActive(true);
                break;
            case HERO_STATE.ACTIVE:
                ActiveCharacter.SetActive(true);
                break;
            // Any other state also shows the unlock box, but the price labels are not set, so they
            // keep their previous text.
            default:
                UnlockCharacter.SetActive(true);
                break;
        }
    }

    private void changeHeroUnlockMoney(CurrencyTypeValuePair[] _needCurrencyArr)
    {
        // Both labels are zeroed first so a currency missing from the array shows 0 instead of the
        // previous hero's price.
        HeroUnlockGoldText.SetText(0);
        HeroUnlockGemText.SetText(0);

        CurrencyTypeValuePair _needCurrencyObj = null;
        for (int i = 0, count = _needCurrencyArr.Length; i < count; ++i)
        {
            _needCurrencyObj = _needCurrencyArr[i];
            // Every non-gold currency type is written to the gem label; if one type appears twice,
            // the later entry wins.
            if (_needCurrencyObj.CurrencyType == CURRENCY_TYPE.GOLD)
            {
                HeroUnlockGoldText.SetText(_needCurrencyObj.CurrencyValue);
            }
            else
            {
                HeroUnlockGemText.SetText(_needCurrencyObj.CurrencyValue);
            }
        }
    }

    private void hideRoleModel()
    {
        if (RoleModelObj != null)
        {
            RoleModelObj.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the model and its circle but keeps both references for the next ShowModel.
    /// </summary>
    public virtual void HideModel()
    {
        hideRoleModel();
        if (HeroCircle != null)
        {
            HeroCircle.SetActive(false);
        }
    }

    public void ShowSkillDescTxt()
    {
        RoleLogicNew.HeroConfigInfo _roleConfig = GameRunningData.m_pIns.LoadedHeroInfoMap[CurRoleType].RoleConfigInfoObj;
        RoleLogicNew.RoleRunningInfoBase _roleRunningInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[CurRoleType].RoleRunningInfoObj;
        // The shown level is the HP property level, and the same number keys the skill's
        // LevelEVMap.
        int _curLevel = _roleRunningInfo.GetPropertyCurLevel(RoleLogicNew.RolePropertyType.HP);

        HeroCurLevel.SetText("等级:" + _curLevel);
        SkillUnit _roleCurSkillObj = SkillManager.m_pIns.SkillConfigObj.SkillMap[_roleConfig.SType];
        float _curEffectValue = _roleCurSkillObj.LevelEVMap[_curLevel];
        // The X placeholder gets the level's effect value, e.g. a description with X and a value
        // of 1.5 reads 1.5 in its place.
        HeroSkillDes.SetText(_roleCurSkillObj.SkillDesc.Replace("X", _curEffectValue.ToString()));

        // When this role's full-level preview flag is 1 and the hero is below max level, the real
        // texts are replaced by the preview texts.
        if(LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel"+CurRoleType, 0) == 1 && GameRunningData.m_pIns.RoleLevelMax(CurRoleType) == false)
        {
            FullSeeHide();
        }
    }

    private bool modelShrunk = false;

    public void ChangeModel()
    {
        // A model larger than 3 is shrunk to 0.55 of its size for the upgrade panel. ResetModel
        // restores only a model that was shrunk here, so the two calls must stay paired.
        if (RoleModelObj.transform.localScale.x > 3f)
        {
            RoleModelObj.transform.localScale = RoleModelObj.transform.localScale * 0.55f;
            modelShrunk = true;
        }
        RoleModelObj.transform.localPosition = upgradePanelPos;
        // Rotation is zeroed as well, so any rotation the model had is dropped.
        RoleModelObj.transform.localRotation = Quaternion.identity;
    }

    public void ResetModel()
    {
        if (modelShrunk)
        {
            // Dividing by the same factor undoes the shrink, e.g. a scale of 4 goes to 2.2 and
            // back to 4.
            RoleModelObj.transform.localScale = RoleModelObj.transform.localScale / 0.55f;
            modelShrunk = false;
        }
        RoleModelObj.transform.localPosition = characterPanelpos;
        RoleModelObj.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Writes fixed full-level preview text and level 30 into the skill and level labels;
    /// ShowSkillDescTxt puts the real values back.
    /// </summary>
    public void FullSeeHide()
    {
        HeroSkillDes.SetText("满级预览");
        HeroCurLevel.SetText("等级:30");
       
    }

}
