/*
 * One suit entry in the lantern shop. InitSuitShow reads the entry at an index of LanternLogic's
 * RoleClothesMap and fills the name, effect text, icon and lantern price. Exchanging spends
 * lanterns, unlocks the suit, refreshes the shop and records the purchase; otherwise it opens the
 * shop's failure panel.
 */
using UnityEngine;

public class SuitItemInLanternShop : MonoBehaviour
{
    public UILabel SuitNameTxt;
    public UILabel SuitDescTxt;
    public UISprite SuitIcon;
    public UILabel ClothesPriceText;

    private int index;

    private LanternShopPanelLogic lanternShopPanelLogic;
    private LanternLogic lanternLogic;

    public void InitSuitShow(
        LanternShopPanelLogic _lanternShopPanelLogic, 
        LanternLogic _lanternLogic, 
        int _index)
    {
        this.lanternShopPanelLogic = _lanternShopPanelLogic;
        this.lanternLogic = _lanternLogic;

        // The suit config key joins role and suit numbers with an underscore. For example, role 2
        // suit 3 looks up "2_3".
        int roleNum = _lanternLogic.RoleClothesMap[_index].RoleNum;
        int suitNum = _lanternLogic.RoleClothesMap[_index].SuitNum;
        this.index = _index;
        SuitInfo suitInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[roleNum + "_" + suitNum];
        ExMethod.SetText(SuitNameTxt, suitInfo.Name);
        // The effect text has "X" replaced with the suit's config value, as in the buy popup but
        // without the trailing "!".
        ExMethod.SetText(SuitDescTxt, suitInfo.SpecialEffStr.Replace("X", suitInfo.ConfigValue.ToString()));
        SuitIcon.spriteName = IconTool.GetNewRoleIconName(roleNum, string.Empty);
        ExMethod.SetText(ClothesPriceText, " " + _lanternLogic.RoleClothesMap[_index].LanternNeed + "个");
    }

    public void Invoke_ClothesExchange()
    {
        // The held lantern count is cast to int before it is compared with the price.
        if ((int)(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount) >= this.lanternLogic.RoleClothesMap[this.index].LanternNeed)
        {
            // Order: spend lanterns, refresh the shown count, unlock the suit, reset exchange
            // states, then log the purchase with the role and suit name.
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternLogic.RoleClothesMap[this.index].LanternNeed);

            lanternShopPanelLogic.RefreshLanternNum();

            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(this.lanternLogic.RoleClothesMap[this.index].RoleNum, this.lanternLogic.RoleClothesMap[this.index].SuitNum);
            lanternShopPanelLogic.ClothesExchangeStateInit();

            int tRoleNum = this.lanternLogic.RoleClothesMap[this.index].RoleNum;

            string curCloth = SuitCharacterPanel.m_pInstance.RoleNameMap[tRoleNum] + "的" + Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[tRoleNum + "_" + this.lanternLogic.RoleClothesMap[this.index].SuitNum].Name;
            CollectInfoManager.instance.BuyNewClotheEvent("LanternExchange", curCloth);
        }
        else
        {
            // When lanterns are short, nothing is spent and the failure panel opens.
            lanternShopPanelLogic.ShowExPanel();
        }
        // The button sound plays whether or not the exchange succeeded.
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
