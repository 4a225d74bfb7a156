using System.Collections;
using UnityEngine;

/// <summary>
/// The slot lottery after a QinZi challenge (the QZLotteryPanel): the reels spin and stop on one
/// of six promises that the loser keeps to the winner, which QinZiPanelLogic then shows.
/// </summary>
public class QZSlotManager : MonoBehaviour
{
    public static QZSlotManager m_pIns = null;

    public UI_Slot[] Slots;
    public float SpinTime = 2f;

    /// <summary> What the parents do when the child has won, one a reel item. </summary>
    private static readonly string[] childWinPromiseArr =
    {
        "爸爸妈妈给宝宝讲一个故事",
        "爸爸妈妈陪宝宝玩一个游戏",
        "爸爸妈妈带宝宝去公园玩",
        "爸爸妈妈做一道宝宝爱吃的菜",
        "爸爸妈妈给宝宝唱一首歌",
        "爸爸妈妈给宝宝一个大大的拥抱",
    };

    /// <summary> What the child does when the parents have won, one a reel item. </summary>
    private static readonly string[] parentWinPromiseArr =
    {
        "宝宝帮爸爸妈妈做一件家务",
        "宝宝给爸爸妈妈捶捶背",
        "宝宝自己收拾好玩具",
        "宝宝今天早早睡觉",
        "宝宝给爸爸妈妈背一首古诗",
        "宝宝亲爸爸妈妈一下",
    };

    private bool spinning = false;
    private string resultStr;

    void Awake()
    {
        m_pIns = this;
    }

    public void StartScroll(bool _childWin)
    {
        if (spinning)
        {
            return;
        }
        spinning = true;

        string[] _promiseArr = _childWin ? childWinPromiseArr : parentWinPromiseArr;
        int _index = Random.Range(0, _promiseArr.Length);
        resultStr = _promiseArr[_index];

        for (int i = 0; i < Slots.Length; i++)
        {
            Slots[i].m_bNotifyEnd = false;
            Slots[i].SpinFast();
        }
        SoundController.m_pIns.PlaySoundByName("Rotation");
        StartCoroutine(stopSlots((SLOT_ITEM)_index));
    }

    private IEnumerator stopSlots(SLOT_ITEM _item)
    {
        yield return new WaitForSeconds(SpinTime);
        for (int i = 0; i < Slots.Length; i++)
        {
            Slots[i].StopAtItem(_item);
            yield return new WaitForSeconds(Slots[i].m_fSlowTime);
        }
        spinning = false;
        SoundController.m_pIns.PlaySoundByName("GetProp");
        QinZiPanelLogic.m_pIns.ShowLottoryResult(resultStr);
    }
}
