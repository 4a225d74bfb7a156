/*
 * Shows lifetime and single-run statistics in labels. Each Bind method first writes the current
 * values, then subscribes to the statistics object's change events so the labels update as the
 * values change. The single-run view has no play count label.
 */
using UnityEngine;

public class RecordPanelLogic : MonoBehaviour {

    public static RecordPanelLogic m_pIns = null;

    #region UILabels
    public UILabel Coin_TotalTxt;
    public UILabel Gem_TotalTxt;
    public UILabel Score_TotalTxt;
    public UILabel Length_TotalTxt;
    public UILabel MonsterKill_TotalTxt;
    public UILabel ReviveCount_TotalTxt;
    public UILabel GamePlayCount_TotalTxt;

    public UILabel Coin_SingleTxt;
    public UILabel Gem_SingleTxt;
    public UILabel Score_SingleTxt;
    public UILabel Length_SingleTxt;
    public UILabel MonsterKill_SingleTxt;
    public UILabel ReviveCount_SingleTxt;
    #endregion

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Left empty; the labels are filled only through the Bind methods.
    /// </summary>
    void Start()
    {


    }

    /// <summary>
    /// Each call adds a new set of handlers and none are removed here, so binding the same object
    /// twice makes each label update twice per change.
    /// </summary>
    public void BindTotalStatisticsInfoShow(TotalStatistics _totalStatisticsInfo)
    {
        ExMethod.SetText(Coin_TotalTxt, _totalStatisticsInfo.Gold);
        ExMethod.SetText(Gem_TotalTxt, _totalStatisticsInfo.Gem);
        ExMethod.SetText(Score_TotalTxt, _totalStatisticsInfo.Score);
        ExMethod.SetText(Length_TotalTxt, _totalStatisticsInfo.Length);
        ExMethod.SetText(MonsterKill_TotalTxt,_totalStatisticsInfo.MonsterKill);
        ExMethod.SetText(ReviveCount_TotalTxt, _totalStatisticsInfo.ReviveCount);
        ExMethod.SetText(GamePlayCount_TotalTxt, _totalStatisticsInfo.GamePlayCount);

        // The handlers capture this component, so the statistics object keeps calling them for as
        // long as it raises these events.
        _totalStatisticsInfo.OnGoldChangeEvent += obj =>
        {
            ExMethod.SetText(Coin_TotalTxt, obj);
        };
        _totalStatisticsInfo.OnGemChangeEvent += obj =>
        {
            ExMethod.SetText(Gem_TotalTxt, obj);
        };
        _totalStatisticsInfo.OnScoreChangeEvent += obj =>
        {
            ExMethod.SetText(Score_TotalTxt, obj);
        };
        _totalStatisticsInfo.OnLengthChangeEvent += obj =>
        {
            ExMethod.SetText(Length_TotalTxt, obj);
        };
        _totalStatisticsInfo.OnMonsterKillChangeEvent += obj =>
        {
            ExMethod.SetText(MonsterKill_TotalTxt, obj);
        };
        _totalStatisticsInfo.OnReviveCountChangeEvent += obj =>
        {
            ExMethod.SetText(ReviveCount_TotalTxt, obj);
        };
        _totalStatisticsInfo.OnGamePlayCountChangeEvent += obj =>
        {
            ExMethod.SetText(GamePlayCount_TotalTxt, obj);
        };
    }

    /// <summary>
    /// Same pattern as the lifetime binding, covering the six single-run values without a play
    /// count.
    /// </summary>
    public void BindSingleStatisticsInfoShow(SingleStatistics _singleStatisticsInfo)
    {
        ExMethod.SetText(Coin_SingleTxt, _singleStatisticsInfo.Gold);
        ExMethod.SetText(Gem_SingleTxt, _singleStatisticsInfo.Gem);
        ExMethod.SetText(Score_SingleTxt, _singleStatisticsInfo.Score);
        ExMethod.SetText(Length_SingleTxt, _singleStatisticsInfo.Length);
        ExMethod.SetText(MonsterKill_SingleTxt,_singleStatisticsInfo.MonsterKill);
        ExMethod.SetText(ReviveCount_SingleTxt, _singleStatisticsInfo.ReviveCount);

        _singleStatisticsInfo.OnGoldChangeEvent += obj =>
        {
            ExMethod.SetText(Coin_SingleTxt, obj);
        };
        _singleStatisticsInfo.OnGemChangeEvent += obj =>
        {
            ExMethod.SetText(Gem_SingleTxt, obj);
        };
        _singleStatisticsInfo.OnScoreChangeEvent += obj =>
        {
            ExMethod.SetText(Score_SingleTxt, obj);
        };
        _singleStatisticsInfo.OnLengthChangeEvent += obj =>
        {
            ExMethod.SetText(Length_SingleTxt, obj);
        };
        _singleStatisticsInfo.OnMonsterKillChangeEvent += obj =>
        {
            ExMethod.SetText(MonsterKill_SingleTxt, obj);
        };
        _singleStatisticsInfo.OnReviveCountChangeEvent += obj =>
        {
            ExMethod.SetText(ReviveCount_SingleTxt, obj);
        };
    }
}
