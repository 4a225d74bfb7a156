/*
 * Runs the suit preview of the character panel. Choosing a suit dresses the preview model, and
 * also the in-game model when that suit is unlocked for a hero that is not locked. It then stores
 * the preview index in ChangeSuitManager and refreshes every suit box, label and button. Suit data
 * comes from ChangeSuitManager's config map under hero_index keys, and each change button's on or
 * off state is kept per hero in LocalInfoLogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class SuitPreviewLogic : MonoBehaviour
{
    public static SuitPreviewLogic m_pIns = null;

    public GameObject AttributeBoxObj;  //勾选和血量提升展示
    public GameObject UnlockIconFaceBoxObj;

    public GameObject UnlockBoxObj; //层级解锁展示
    public GameObject SuitAccessConditionObj;    //未达成条件时的提示
    public GameObject SuitIntroduceObj;

    public UILabel SuitAccessConditionTxt;  //条件达成文本
    public UILabel SuitCandyPriceNum;
    public GameObject SuitAccessUseLantObj;
    public UILabel SuitAccessUseLantTxt;
    public UILabel SuitNameTxt; //装扮名称
    public UILabel SuitDescTxt; //装扮属性描述
    public List<UISprite> CurrencyIconLst;

    public GameObject ChangeSuitBtnObj;
    public UISprite ChangeSuitButText;

    public GameObject FingerAnimObj;

    public GameObject MultiChoiceObj;
    public GameObject Choice2Obj;
    public UILabel[] MultiSuitNameTxt;
    public GameObject CurChoiceObj;

    public GameObject SuitTwoObj;

    [SerializeField]
    private SuitButtonItem[] suitButtonItem;

    void Awake()
    {
        m_pIns = this;
    }

   
    /// <summary>
    /// 控制未达成装扮使用条件时的提示
    /// </summary>
    public void UpdateSuitAccessCondition(bool _show, int _hero = 1, int _index = 1)
    {
        // With _show false the condition box is just hidden; the hero and index defaults matter
        // only when showing.
        if (_show == false)
        {
            SuitAccessConditionObj.SetActive(false);
            return;
        }
        SuitAccessConditionObj.SetActive(true);
        // The key joins hero and suit index, e.g. hero 3 and suit 2 give "3_2"; a missing key
        // throws KeyNotFoundException.
        SuitInfo info = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_hero + "_" + _index];

        // A lantern cost is shown as a number with the condition text cleared; otherwise the
        // config's condition text is shown.
        if (info.LanternNeed > 0)
        {
            SuitAccessUseLantObj.SetActive(true);
            SuitAccessUseLantTxt.SetText(info.LanternNeed);
            SuitAccessConditionTxt.SetText(string.Empty);
        }
        else
        {
            SuitAccessUseLantObj.SetActive(false);
            SuitAccessConditionTxt.SetText(info.GetCondition);
        }

        int _idleCurrencyValue = 0;
        CURRENCY_TYPE _idleCurrencyType = CURRENCY_TYPE.GEM;
        // Only the last CurrencyNeed entry is kept; with an empty array the price stays 0 and the
        // type stays GEM.
        for (int m = 0; m < info.CurrencyNeed.Length; m++)
        {
            _idleCurrencyValue = (int)info.CurrencyNeed[m].CurrencyValue;
            _idleCurrencyType = info.CurrencyNeed[m].CurrencyType;
        }
        for (int i = 0; i < CurrencyIconLst.Count; i++)
        {
            // GEM prices use the candy icon at height 33, and every other currency uses the gold
            // icon at height 27.
            CurrencyIconLst[i].spriteName = (_idleCurrencyType == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold");
            CurrencyIconLst[i].height = (_idleCurrencyType == CURRENCY_TYPE.GEM ? 33 : 27);
        }
        SuitCandyPriceNum.SetText(_idleCurrencyValue); //此装扮开启需要此数量的糖果
        // This shows the introduction box, but UpdateSuitAboutShow calls UpdateSuitIntroduce
        // afterwards, and that call decides whether it stays visible.
        SuitIntroduceObj.SetActive(true); //打开装扮说明
    }

    /// <summary>
    /// 更新装扮描述
    /// </summary>
    public void UpdateSuitIntroduce(bool _show, int _hero = 0, int _index = 0)
    {
        // Suit 1 never gets an introduction, and UpdateSuitAboutShow passes false for index 0.
        if (_show == false || _index == 1)
        {
            SuitIntroduceObj.SetActive(false);
            return;
        }
        SuitInfo info = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_hero + "_" + _index];
        SuitNameTxt.SetText(info.Name);
        SuitDescTxt.SetText(info.SpecialEffStr.Replace("X", info.ConfigValue.ToString()));
        SuitIntroduceObj.SetActive(true);
    }

    public void DressThisSuit(int _hero, int _index)
    {
        // The preview model always changes; the running model changes only when this suit is
        // unlocked and the hero is not locked.
        CharacterManager.m_pIns.ChangeThisSuit(_hero, _index);
        if (Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_hero, _index) && GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState != HERO_STATE.LOCK)
        {
            RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(_index);
            RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        }
        // The preview index must be stored before UpdateSuitAboutShow, which reads it back for the
        // attribute box and button text.
        Singleton<ChangeSuitManager>.Instance.SetRolePreviewSuitIndex(_hero, _index);
        UpdateSuitAboutShow(_hero, _index);
    }

    public void UpdateSuitAboutShow(int _hero, int _index)
    {
        bool _unlock = Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_hero, _index);
        // True while suit 1 is previewed, which is when the attribute box shows.
        bool _attIS = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_hero) == 1;
        AttributeBoxObj.SetActive(_attIS);
        if (_hero == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan && _attIS)
        {
            // For IronFaceMan in suit 1, the icon-face unlock box shows until the IconFaceHasBuy
            // flag is 1.
            UnlockIconFaceBoxObj.SetActive(LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0) == 1 ? false : true);
        }
        else
        {
            UnlockIconFaceBoxObj.SetActive(false);
        }
        if (_unlock == true)
        {
            // Previewing an unlocked suit also makes it the hero's current suit.
            Singleton<ChangeSuitManager>.Instance.SetRoleNowSuitIndex(_hero, _index);
            UpdateSuitAccessCondition(false);
        }
        else
        {
            UpdateSuitAccessCondition(true, _hero, _index);
        }
        UpdateSuitIntroduce(!(_index == 0), _hero, _index);
        if (_index == 1 && _hero != GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
        {
            // The hero unlock box shows only on suit 1 of a locked hero other than IronFaceMan.
            UnlockBoxObj.SetActive(GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState == HERO_STATE.LOCK ? true : false);
        }
        else
        {
            UnlockBoxObj.SetActive(false);
        }
        int _num = Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(_hero);
        if (_num == 1)
        {
            // A hero with a single suit gets no change button.
            ChangeSuitBtnObj.SetActive(false);
        }
        else
        {
            ChangeSuitBtnObj.SetActive(true);
            // Previewing suit 2 turns the first button's flag on, so the button text agrees even
            // when the suit was picked some other way.
            if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_hero) == 2 && LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _hero, 0) == 0)
            {
                LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 1);
            }
            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _hero, 0) == 1)
            {
                // With the flag on, a hero with more than two suits gets Text_Reload and a hero
                // with two gets Text_Cancel; with the flag off it is Text_Reload.
                if (_num > 2)
                    ChangeSuitButText.spriteName = "Text_Reload";
                else
                    ChangeSuitButText.spriteName = "Text_Cancel";
            }
            else
            {

                ChangeSuitButText.spriteName = "Text_Reload";
            }

        }
        // The second change button is shown only for BHSon and MeiXian.
        if (_hero == GameLogicNew.RoleLogicNew.HeroType.BHSon || _hero == GameLogicNew.RoleLogicNew.HeroType.MeiXian)
            SuitTwoObj.SetActive(true);
        else
            SuitTwoObj.SetActive(false);

        UpdateSuitButton();

    }

    public void Invoke_ChangeSuitBtn()
    {
        // The hero is the panel's preview role, except outside the character panel when
        // MainPanelLogic reports an unlocked role other than -1.
        int _hero = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        int _lastUnlockRoleType = MainPanelLogic.m_pIns.GetCurUnlockRole();
        if (_lastUnlockRoleType != -1 && UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            _hero = _lastUnlockRoleType;
        }
        MultiChoiceObj.SetActive(false);
        int _i = 0;
        // Toggles suit 2: with the flag on, the hero goes back to suit 1 and the flag is cleared;
        // otherwise suit 2 is dressed, the flag is set and the level-up effect plays.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _hero, 0) == 1)
        {
            _i = 1;
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 0);
        }
        else
        {
            _i = 2;
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 1);
            RoleModel.m_pIns.ShowSpecialEffect();
        }
        // The second button's flag is cleared, so only this button's toggle stays on for the hero.
        LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview_2" + _hero, 0);
        DressThisSuit(_hero, _i);
        // The icon-face box follows the panel's preview role, not _hero. It is hidden once
        // IronFaceMan previews suit 2 or later; otherwise it shows for IronFaceMan until the icon
        // face is bought.
        if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) >= 2)
        {
            UnlockIconFaceBoxObj.SetActive(false);
        }
        else
        {
            if(CharacterPanelLogic.m_pIns.PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
            {
                UnlockIconFaceBoxObj.SetActive(LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0) == 1 ? false : true);
            }
            else
            {
                UnlockIconFaceBoxObj.SetActive(false);
            }
        }
    }


    public void Invoke_ChangeSuitBtnTwo()
    {
        int _hero = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        int _lastUnlockRoleType = MainPanelLogic.m_pIns.GetCurUnlockRole();
        if (_lastUnlockRoleType != -1 && UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            _hero = _lastUnlockRoleType;
        }
        // Any hero other than BHSon or MeiXian returns here without changing anything.
        if (_hero != GameLogicNew.RoleLogicNew.HeroType.BHSon && _hero != GameLogicNew.RoleLogicNew.HeroType.MeiXian)
        {
            return;
        }
        MultiChoiceObj.SetActive(false);
        int _i = 0;
        // The same toggle as Invoke_ChangeSuitBtn, but between suit 1 and suit 3 and driven by the
        // _2 flag.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview_2" + _hero, 0) == 1)
        {
            _i = 1;
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview_2" + _hero, 0);
        }
        else
        {

            _i = 3;
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview_2" + _hero, 1);
            RoleModel.m_pIns.ShowSpecialEffect();
        }

        // Clears the first button's flag, mirroring the step in Invoke_ChangeSuitBtn.
        LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 0);
        DressThisSuit(_hero, _i);
        if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(GameLogicNew.RoleLogicNew.HeroType.IronFaceMan) >= 2)
        {
            UnlockIconFaceBoxObj.SetActive(false);
        }
        else
        {
            if (CharacterPanelLogic.m_pIns.PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
            {
                UnlockIconFaceBoxObj.SetActive(LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0) == 1 ? false : true);
            }
            else
            {
                UnlockIconFaceBoxObj.SetActive(false);
            }
        }
    }

    public void UpdateSuitButton()
    {
        // Calls Init on every serialized SuitButtonItem; UpdateSuitAboutShow calls this as its
        // last step.
        for (int i = 0; i < suitButtonItem.Length; i++)
        {
            suitButtonItem[i].Init();
        }
    }

}
