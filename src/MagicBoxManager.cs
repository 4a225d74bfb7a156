/*
 * Holds the magic box's configuration and running state and drives its actions: upgrading the
 * shared level, starting a pre-answer, rolling a random item and showing the settings view. Config
 * and running data are created on first access. Every lookup into a type's level table uses the
 * single CommonCurLevel, so one upgrade raises the level used for all types. Prices and text go to
 * MagicBoxView, and currency checks and spending go through GameRunningData.
 */
using UnityEngine;
using System;

/// <summary>
/// MagicBox Manager
/// </summary>
public class MagicBoxManager : MonoBehaviour
{   
    #region Static Instance
    /// <summary>
    /// Set in Awake; if several instances wake, the last one is kept.
    /// </summary>
    public static MagicBoxManager m_pIns = null;
    #endregion

    private MagicBoxConfig _mbConfig;
    private MagicBoxRunningData _mbRunningData;

    #region Properties With Get\Set
    /// <summary>
    /// Built on first read, so reading it never returns null.
    /// </summary>
    public MagicBoxConfig MBConfig
    {
        get
        {
            if (_mbConfig == null)
            {
                _mbConfig = new MagicBoxConfig();
            }
            return _mbConfig;
        }
        private set
        {
            _mbConfig = value;
        }
    }
    public MagicBoxRunningData MBRunningData
    {
        get
        {
            if (_mbRunningData == null)
            {
                _mbRunningData = new MagicBoxRunningData();
            }

            return _mbRunningData;
        }
        private set
        {
            _mbRunningData = value;
        }
    }
    #endregion
    private void Awake()
    {
        m_pIns = this;
    }

    #region Public Logic
    //Upgrade Item
    /// <summary>
    /// 升级道具
    /// </summary>
    /// <param name="_mbType">Mb type.</param>
    public bool Upgrade(MagicBoxType _mbType)
    {
        // Map has one entry per level, so the highest index is Count - 1. With 5 entries, level 4
        // is refused, and level 3 pays Map[3].UCArr to reach level 4.
        int maxLevel = MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map.Count;
        if (MBRunningData.CommonCurLevel >= maxLevel - 1)
        {
            MyDebug.LogError("Has Been Max Level!!");
            return false;
        }
        else
        {
            CurrencyTypeValuePair[] needUC = MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[MBRunningData.CommonCurLevel].UCArr;
            if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(needUC))
            {
                MyDebug.LogError("Currency Not Enough To Upgrade!!");
                return false;
            }
            else
            {
                // Currency is taken before the level advances, and only after the whole cost is
                // confirmed to be available.
                GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(needUC);
                MBRunningData.Upgrade();
            }
            return true;
        }
    }

    /// <summary>
    /// Assigned through SetMagicBoxEffect; RandomMB turns it on and Reset turns it off.
    /// </summary>
    GameObject magicBoxEffect;
    public void SetMagicBoxEffect(GameObject _magicBoxEffect)
    {
        magicBoxEffect = _magicBoxEffect;
    }

    public bool m_bPreAnswerRight;
    /// <summary>
    /// 预答开始
    /// </summary>
    public void PreAnswerStart()
    {
        // The pre-answer price always comes from the MBCoin row at the shared level, whatever item
        // is active.
        CurrencyTypeValuePair[] needUC = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;
        int chance = GamePlayerPrefsData.Instance.PreWarAnswerChance;
        // With no free chances left the player pays the price first; otherwise entry is free and
        // the chance count is not changed here. OnEnter receives the price in both cases.
        if (chance <= 0)
        {
            if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(needUC))
            {
                MyDebug.LogError("Currency Not Enough To Purchase!!");
            }
            else
            {
                GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(needUC);
                PreWarAnswerPanelLogic.m_pInstance.OnEnter(needUC);
            }
        }
        else
        {
            PreWarAnswerPanelLogic.m_pInstance.OnEnter(needUC);
        }
    }
    /// <summary>
    /// 魔力盒进入预答后的展示
    /// </summary>
    public void RandomMB()
    {
        CurrencyTypeValuePair[] needUC = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;
        // int Random.Range excludes its upper bound, so this yields a value from 1 up to the
        // number of MagicBoxType names, inclusive.
        MagicBoxType randomType = (MagicBoxType)UnityEngine.Random.Range(1, Enum.GetNames(typeof(MagicBoxType)).Length + 1);

        MBRunningData.ActiveMBType((int)randomType);
        SoundController.m_pIns.PlaySoundByName("GetProp");
        GameObject clone = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MYSTERIOUSBOX);
        clone.transform.position = this.transform.position;
        Destroy(clone, 1f);
        magicBoxEffect.SetActive(true);
        MagicBoxView.m_pIns.Show(MBConfig.MBConfigInfo.Name, MBConfig.MBConfigInfo.Desc, GetDesc(randomType), needUC);
    }
    /// <summary>
    /// 魔力盒打开设置界面
    /// </summary>
    public void ShowSetting()
    {
        CurrencyTypeValuePair[] needUC = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;
        string randomItemName = string.Empty;
        // -1 marks that no item is active; the empty name then makes MagicBoxView hide its item
        // section.
        if (MBRunningData.CurActiveMB != -1)
        {
            randomItemName = GetDesc((MagicBoxType)MBRunningData.CurActiveMB);
        }
        MagicBoxView.m_pIns.Show(MBConfig.MBConfigInfo.Name, MBConfig.MBConfigInfo.Desc, randomItemName, needUC);
    }
    public void Invoke_RandomMB()
    {
        PreAnswerStart();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Reset()
    {
        MBRunningData.Reset();
        // The effect object may not have been assigned yet, hence the null check.
        if (magicBoxEffect != null)
            magicBoxEffect.SetActive(false);
    }
    /// <summary>
    /// 返回某个道具相应的效果值
    /// </summary>
    /// <returns>The effect value.</returns>
    /// <param name="_mbType">Mb type.</param>
    public float GetEffectValue(MagicBoxType _mbType)
    {
        int comLevel = MBRunningData.CommonCurLevel;
        // Stored values are percentages: an EV of 25 gives 0.25.
        return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[comLevel].EV / 100f;
    }
    /// <summary>
    /// 返回某个道具相应的描述
    /// </summary>
    /// <returns>The desc.</returns>
    /// <param name="_mbType">Mb type.</param>
    /// 仅可显示在魔力盒对话框中
    public string GetDesc(MagicBoxType _mbType)
    {
        int comLevel = MBRunningData.CommonCurLevel;
        // Every capital X in the type's description is replaced by the EV for the current level,
        // so "Speed +X%" with an EV of 20 becomes "Speed +20%".
        return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Desc.Replace("X", MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[comLevel].EV.ToString());
    }
    public string GetName(MagicBoxType _mbType)
    {
        return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Name;
    }
    #endregion
}
