/*
 * Fills the magic box dialog with the title, description, optional item text and price for each
 * currency type. It then shows either the remaining free chances or the cost panel, depending on
 * the saved chance count.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 魔力盒界面
/// </summary>
public class MagicBoxView : MonoBehaviour
{
    #region Static Instance
    public static MagicBoxView m_pIns = null;
    #endregion

    public UILabel Title;
    public UILabel TitleDesc;
    public UILabel MagicBoxDesc;
    public GameObject Root;

    public List<UISprite> CurrencyIconLst;
    public List<UILabel> CurrencyValueLst;
    public UILabel RemainPreAnswerChance;
    public UILabel LastTimes;

    public GameObject CostParObj;
    public GameObject RemainChanceLab;

    private void Awake()
    {
        m_pIns = this;
    }
    /// <summary>
    /// 根据当前魔力盒道具等级初始化参数，参数会比实际等级多一个
    /// </summary>
    /// <param name="_cnArr"></param>
    public void Show(string _title, string _titleDesc, string _mbDesc, CurrencyTypeValuePair[] _cnArr)
    {
        CostParObj.SetActive(false);
        RemainChanceLab.SetActive(false);

        Title.SetText(_title);
        TitleDesc.SetText(_titleDesc);

        // An empty item description hides the whole item section.
        if (_mbDesc.Equals(string.Empty))
            Root.SetActive(false);
        else
            Root.SetActive(true);
        MagicBoxDesc.SetText(_mbDesc);

        for (int i = 0; i < _cnArr.Length; i++)
        {
            // The currency type's numeric value indexes both lists, so they must be ordered by
            // currency type. A value of 0 or less hides that icon and clears its text.
            int index = (int)_cnArr[i].CurrencyType;
            if ((int)_cnArr[i].CurrencyValue <= 0)
            {
                CurrencyIconLst[index].enabled = false;
                CurrencyValueLst[index].SetText(string.Empty);
            }
            else
            {
                CurrencyIconLst[index].enabled = true;
                CurrencyValueLst[index].SetText(_cnArr[i].CurrencyValue);
            }
        }

        // Both panels were hidden above, so exactly one is shown here: the cost panel when no
        // chances remain, the counter otherwise.
        int chance = GamePlayerPrefsData.Instance.PreWarAnswerChance;
        if (chance <= 0)
        {
            this.RemainChanceLab.SetActive(false);
            this.CostParObj.SetActive(true);
        }
        else
        {
            this.CostParObj.SetActive(false);
            this.RemainChanceLab.SetActive(true);

            this.RemainPreAnswerChance.SetText("次数:    /3");
            this.LastTimes.SetText(chance);
        }

    }

    public void RefeshRemainChance(int _chance)
    {
        this.RemainPreAnswerChance.SetText("次数:    /3");
        this.LastTimes.SetText(_chance);

        // Only switches to the cost panel; a positive count leaves the visible panel unchanged.
        if (_chance <= 0)
        {
            this.RemainChanceLab.SetActive(false);
            this.CostParObj.SetActive(true);
        }
    }

}
