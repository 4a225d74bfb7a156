/*
 * Backs one gift entry in the lantern shop. InitGiftShow must run first: it stores the panel, the
 * lantern logic and the entry index, and shows the entry's key as the price. Invoke_GiftExchange
 * then spends that many lanterns, grants each reward in the entry and refreshes the panel. When
 * the player has too few lanterns, it opens the exchange panel instead.
 */
using GameLogicNew.RoleLogicNew;
using UnityEngine;

public class GiftInLanternShop : MonoBehaviour
{
    public UILabel PriceTxt;

    private int index;
    private LanternShopPanelLogic lanternShopPanelLogic;
    private LanternLogic lanternLogic;
    public void InitGiftShow(LanternShopPanelLogic _lanternShopPanelLogic, LanternLogic _lanternLogic, int _index)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
        lanternLogic = _lanternLogic;
        index = _index;
        PriceTxt.SetText(_lanternLogic.LanternGiftMap[index].Key);
    }
    public void Invoke_GiftExchange()
    {
        // The persistent lantern count is cast to int before the comparison. For example, with a
        // price of 25, a count of 30 passes and a count of 20 opens the exchange panel.
        if ((int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= lanternLogic.LanternGiftMap[index].Key)
        {
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternLogic.LanternGiftMap[index].Key);
            if (isOneTimesItems(index))
            {
                // The local key is "Gifts" plus the index, such as "Gifts2" for index 2. It is set
                // to 1 before the panel re-reads the exchange states.
                LocalInfoLogic.m_pIns.SetInt("Gifts" + index.ToString(), 1);
                lanternShopPanelLogic.GiftsExchangeStateInit();
                lanternShopPanelLogic.Invoke_SpringFestivalGift();
            }
            // 赠送礼品
            foreach (var kvp in lanternLogic.LanternGiftMap[index].Value) GameRunningData.m_pIns.AcceptReward(kvp);

            lanternShopPanelLogic.Bind(lanternLogic.LanternGiftMap[index].Value);
            lanternShopPanelLogic.RefreshLanternNum();
        }
        else
        {
            lanternShopPanelLogic.ShowExPanel();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private bool isOneTimesItems(int _index)
    {
        return lanternLogic.ExOneTimesGift.Contains(_index);
    }
}
