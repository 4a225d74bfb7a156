using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reels of the end-of-run lottery (on the LotteryPanel): a pull uses one of the run's
/// draws, spins the reels and stops them one after another, all on the won item or on three
/// different items for a miss. The last reel reports the end of the spin.
/// </summary>
public class UI_SlotMachine : MonoBehaviour
{
    public static UI_SlotMachine m_pIns = null;

    public UI_Slot[] Slots;
    public UILabel LotteryCountTxt;
    public GameObject RewardListObj;
    public UILabel RewardListTxt;

    public float SpinTime = 1.5f;
    public float StopInterval = 0.3f;

    /// <summary> The reels show the six items from DASH to DOUBLE_COIN. </summary>
    private const int REEL_ITEM_COUNT = 6;

    private bool spinning = false;
    private SLOT_ITEM result;

    void Awake()
    {
        m_pIns = this;
    }

    void OnEnable()
    {
        refreshCount();
    }

    private void refreshCount()
    {
        LotteryCountTxt.SetText(LotteryManager.m_pIns.LRunningData.LotteryCount);
    }

    public void Invoke_Spin()
    {
        if (spinning || LotteryManager.m_pIns.LRunningData.LotteryCount <= 0)
        {
            return;
        }
        spinning = true;
        result = LotteryManager.m_pIns.Lottery();
        refreshCount();

        for (int i = 0; i < Slots.Length; i++)
        {
            Slots[i].m_bNotifyEnd = i == Slots.Length - 1;
            Slots[i].SpinFast();
        }
        SoundController.m_pIns.PlaySoundByName("Rotation");
        StartCoroutine(stopSlots());
    }

    private IEnumerator stopSlots()
    {
        yield return new WaitForSeconds(SpinTime);
        int _missStart = Random.Range(0, REEL_ITEM_COUNT);
        for (int i = 0; i < Slots.Length; i++)
        {
            SLOT_ITEM _item = result == SLOT_ITEM.NOTHING ? (SLOT_ITEM)((_missStart + i) % REEL_ITEM_COUNT) : result;
            Slots[i].StopAtItem(_item);
            yield return new WaitForSeconds(StopInterval);
        }
    }

    public void EndSpin()
    {
        spinning = false;
        if (result != SLOT_ITEM.NOTHING)
        {
            SoundController.m_pIns.PlaySoundByName("GetProp");
            LotteryManager.m_pIns.ShowOrHideRewardList(false);
        }
    }

    public void ShowRewardList(bool _show, IDictionary<ChipType, int> _rewardMap)
    {
        RewardListObj.SetActive(_show);
        string _txt = string.Empty;
        foreach (KeyValuePair<ChipType, int> kvp in _rewardMap)
        {
            _txt += EnumTool.GetDesc(kvp.Key) + " x" + kvp.Value + "\n";
        }
        RewardListTxt.SetText(_txt);
    }

    /// <summary>
    /// Leaves the lottery for the finish panel; its entry in the panel history goes with it.
    /// </summary>
    public void Invoke_Return()
    {
        UILogic.m_pIns.ExPanel();
        MainPanelLogic.m_pIns.Return();
    }
}
