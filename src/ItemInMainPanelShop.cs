/*
 * Drives one main-panel shop entry that buys and starts a single consumable item type,
 * CurItemType. Buying goes through couldBuyIPItem, which plays a sound on success, and then
 * ItemClassManager.GetItem. Starting goes through RoleRunLogic.UseItem, and on success it stores a
 * ProgressCntrol in pc that tracks the running effect. CallUpdate, AddCondition and IsFinish all
 * act on that pc, and ResetEffectProgress finishes and clears it.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

public class ItemInMainPanelShop : ItemInShopBase
{
    public UILabel CandyRMBNumber;

    private ProgressCntrol pc = null;

    public override void Init()
    {
        base.Init();
    }

    // Use this for initialization
    void Start()
    {

    }

    public virtual int Invoke_BuyBeginItem()
    {
        // The error is logged only when the purchase check passes but GetItem rejects the item; in
        // either case the surplus count is returned below.
        if (couldBuyIPItem(CurItemType) && ItemClassManager.m_pIns.GetItem(CurItemType, 1, false) == false)
        {
            MyDebug.LogError("Item count has been Max!!");
        }

        int num = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
        return num;
    }

    protected override bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        bool ok = base.couldBuyIPItem(_itemType, _itemNum);

        if (ok == true)
        {
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }

        return ok;
    }

    public virtual int Invoke_UseBeginItem()
    {
        int num = -1;
        // While an earlier effect is still running, the item is not used again and only the
        // current count is returned.
        if (pc != null && !pc.IsFinish())
        {
            num = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
            return num;
        }
        // Finishes any leftover effect before a new one starts; num stays -1 if UseItem then
        // fails.
        ResetEffectProgress();
        if (RoleRunLogic.m_pIns.UseItem(CurItemType))
        {
            //统计玩家启动道具
            string itemtype = string.Empty;
            if (CurItemType == ItemType.IPDash)
            {
                itemtype = "IPDash";
            }
            else if (CurItemType == ItemType.IPHealHP)
            {
                itemtype = "IPHealHP";
            }
            else if (CurItemType == ItemType.IPShield)
            {
                itemtype = "IPShield";
            }
            CollectInfoManager.instance.FinishUseItem(itemtype);
            num = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);

            // The effect value comes from the config entry at the item's current level, so a
            // level-2 item reads ItemConfigMap[type][2].
            int itemLv = (int)ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[CurItemType];
            ItemInfoAdvance curItemInfo = (ItemInfoAdvance)ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[CurItemType][itemLv];
            pc = new ProgressCntrol(CurItemType, curItemInfo.EffectValue);
        }
        return num;
    }

    public void ResetEffectProgress()
    {
        if (pc != null)
        {
            pc.Finish();
            pc = null;
        }
    }

    public void CallUpdate()
    {
        if (pc != null)
        {
            pc.Update(0f);
        }
    }

    public virtual void AddCondition(float _deltaCondition)
    {
        // Requires pc from a successful Invoke_UseBeginItem; before that, or after
        // ResetEffectProgress, pc is null.
        pc.AddCondition(_deltaCondition);
    }

    public virtual bool IsFinish()
    {
        return pc.IsEnd();
    }
}
