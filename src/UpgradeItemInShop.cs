/*
 * Drives one upgradeable item card in the power-ups shop. updateInfo fills the card from
 * ItemClassManager and switches to the full-level view at max level. Invoke_UpgradeItem applies
 * the tutorial gating, then couldUpgradeItem checks and deducts the currency before the level is
 * raised. WhetherCouldUpgradeItem only checks; when an upgrade is affordable, it shows the upgrade
 * hint and adds to PowerupLogic's counter.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

public class UpgradeItemInShop : ItemInShopBase
{
    public UILabel CurLevel;
    public UILabel MaxLevel;
    public GameObject CouldUpgradeObj;

    public override void Init()
    {
        updateInfo();
        this.MaxLevel.SetText(ItemClassManager.m_pIns.GetMaxLevel(CurItemType));
    }

    void updateInfo()
    {
        CurrencyTypeValuePair[] list = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);

        for (int i = 0; i < list.Length; ++i)
        {
            // The icon and value lists are indexed by the currency type's integer value; a price
            // of 0 or less hides that currency's icon and blanks its text.
            int idx = (int)list[i].CurrencyType;
            if ((int)list[i].CurrencyValue <= 0)
            {
                CurrencyIconLst[idx].enabled = false;
                CurrencyValueLst[idx].SetText(string.Empty);
            }
            else
            {
                CurrencyIconLst[idx].enabled = true;
                CurrencyValueLst[idx].SetText(list[i].CurrencyValue);
            }
        }

        this.ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        this.ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
        this.CurLevel.SetText(ItemClassManager.m_pIns.GetCurLevel(CurItemType));

        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType))
        {
            this.ButtonObj.SetActive(false);
            this.CurrencyObj.SetActive(false);
            this.FullLevelObj.SetActive(true);
        }
    }

    void showUpgradeEff()
    {
        GameObject effGo = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP);
        effGo.transform.parent = ItemName.gameObject.transform;
        effGo.transform.localPosition = new Vector3(-120.0f, -24.0f, 0.0f);
        // The power-up effect sits at a fixed offset under the item name and is destroyed after
        // 0.7 seconds.
        GameObject.Destroy(effGo, 0.7f);
    }

    public virtual bool Invoke_UpgradeItem()
    {
        if(FinishPanelLogic.m_pIns.IsForceRestart)
        {
            return false;
        }

        // During the forced power-up tutorial, only one item may be upgraded per step. ICPPlane is
        // allowed on the first step, which moves the finger hint and clears IsFirst. ICPMagnet is
        // allowed on the second, which ends the tutorial and forces a restart. Every other item
        // returns false.
        if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
        {
            if (Singleton<PowerupLogic>.Instance.IsFirst)
            {
                if (CurItemType == ItemType.ICPPlane)
                {
                    TutorialDialogManager.m_pIns.ForceClick(new Vector3(160.0f, 842.0f, 0.0f), "FingerAnim");
                    // IsFirst is cleared before the currency check below, so the step advances
                    // even if that check then fails.
                    Singleton<PowerupLogic>.Instance.IsFirst = false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (CurItemType == ItemType.ICPMagnet)
                {
                    TutorialDialogManager.m_pIns.ResetForceClick();
                    Singleton<PowerupLogic>.Instance.IsForcePowerup = false;
                    FinishPanelLogic.m_pIns.ForceRestart();
                }
                else
                {
                    return false;
                }
            }
        }

        if (couldUpgradeItem(CurItemType))
        {
            ItemClassManager.m_pIns.UpgradeItem(CurItemType);
            updateInfo();
            SoundController.m_pIns.PlaySoundByName("LevelUp");
            // The shop-wide count of upgradeable items is recalculated because this upgrade
            // changed both the currency and the level.
            PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
            if (CurItemType == ItemType.ICPLottery)
            {
                LotteryManager.m_pIns.LRunningData.Upgrade();
            }
            showUpgradeEff();
            return true;
        }

        return false;
    }

    bool couldUpgradeItem(int _itemType)
    {
        CurrencyTypeValuePair[] currencyNeedArray = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeedArray))
        {
            MyDebug.LogError("Currency Not Enough To Upgrade Item: " + ItemType.GetNameByType(_itemType));
            return false;
        }

        if (ItemClassManager.m_pIns.IsMaxLevel(_itemType))
        {
            MyDebug.LogError(ItemType.GetNameByType(_itemType) + " has been Max Level!!");
            return false;
        }

        // Currency is deducted only after both the funds check and the level check pass, so a
        // refused upgrade costs nothing.
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeedArray);
        return true;
    }

    public bool WhetherCouldUpgradeItem()
    {
        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType))
        {
            CouldUpgradeObj.SetActive(false);
            return false;
        }

        CurrencyTypeValuePair[] currencyNeedArray = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
        if (!ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeedArray))
        {
            CouldUpgradeObj.SetActive(false);
            return false;
        }

        CouldUpgradeObj.SetActive(true);
        // The counter is only ever raised here, so each call for an upgradeable item adds one
        // more.
        ++Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers;
        return true;
    }
}
