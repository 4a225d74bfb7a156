// Part of the start (stubs/UnityPlayer): the suits' prefabs (Prefabs/Suits/NAME, the parts a suit
// hangs on a hero: blank, the art is missing) and the layouts of the lantern shop and the daily
// sign-in panels.
using System;
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterSuits()
    {
        // Each part that HeroSuitManager loads by the names of its own map; a renderer for RoleTexture.
        foreach (string part in new HeroSuitManager().HeroSuitNameMap.Values)
        {
            string name = part;
            Host.RegisterPrefab("Prefabs/Suits/" + name, () => new GameObject(name, typeof(MeshRenderer)));
        }

        // The unlock pop-up of PopPackageLogic.HandRoleSucesss (a hero unlocked, alone or with its suit): an icon a hero.
        Host.RegisterPrefab("Tip/UnlockSuccessTip", () =>
        {
            GameObject tip = new GameObject("UnlockSuccessTip", typeof(UnlockSuccessTip));
            tip.GetComponent<UnlockSuccessTip>().unlockRoleIconArr = Children(tip, "UnlockRoleIcon", Scenes.HeroCount);
            return tip;
        });

        // The lantern shop: a tab a LanTernOptionItems (clothes, gifts), each a scroll view with its
        // grid; a suit entry a LanternLogic.RoleClothesMap slot, a gift entry a LanternGiftMap slot.
        AddSetup("LanternShopPanel", panel =>
        {
            LanternShopPanelLogic shop = panel.GetComponent<LanternShopPanelLogic>();
            int tabs = Enum.GetValues(typeof(LanTernOptionItems)).Length;
            shop.OptionItems = Children(panel, "OptionItem", tabs, typeof(UIScrollView));
            shop.OptionCards = Components<UISprite>(panel, "OptionCard", tabs, typeof(UIButton));
            shop.OptionNamesLabel = Children(panel, "OptionNameLabel", tabs);
            shop.OptionNamesPic = Children(panel, "OptionNamePic", tabs);
            GameObject clothes = Scenes.Child(shop.OptionItems[(int)LanTernOptionItems.NewClothes], "ClothesGrid", typeof(UIGrid));
            GameObject gifts = Scenes.Child(shop.OptionItems[(int)LanTernOptionItems.SpringFestivalGift], "GiftGrid", typeof(UIGrid));
            Scenes.Set(shop, "clothesGrid", clothes.GetComponent<UIGrid>());
            Scenes.Set(shop, "giftGrid", gifts.GetComponent<UIGrid>());
            LanternLogic lantern = new LanternLogic();
            shop.SuitItemInLanternShop = Components<SuitItemInLanternShop>(clothes, "SuitItem", lantern.RoleClothesMap.Count);
            shop.GiftItemInLanternShop = Components<GiftInLanternShop>(gifts, "GiftItem", lantern.LanternGiftMap.Count);
        });

        // The daily sign-in: a day a DayOfWeek (masks, effect mounts), the two alternative day prizes,
        // the award icons getTodayAward shows (coin, plane, dash, chip, gem) and the chest marks (three
        // without the hero, three with it).
        AddSetup("DailyLogPanel", panel =>
        {
            DailyLogPanel daily = panel.GetComponent<DailyLogPanel>();
            daily.HaveGetThisMask = Children(panel, "HaveGetThisMask", 7);
            daily.NotGetThisMask = Children(panel, "NotGetThisMask", 7);
            daily.EffectRoot = Children(panel, "EffectRoot", 7);
            daily.pic_DailyIcon = Components<UISprite>(panel, "DailyIcon", 2);
            daily.text_DailyNumber = Components<UILabel>(panel, "DailyNumber", 2);
            daily.LogAward = Scenes.Child(panel, "LogAward");
            daily.AwardIcon = Children(daily.LogAward, "AwardIcon", 5);
            daily.AwardToDay = Children(panel, "AwardToDay", 6);
            daily.AddUpLogAward = Scenes.Child(panel, "AddUpLogAward");
            daily.AddUpLogAwardIcon = Children(daily.AddUpLogAward, "AddUpLogAwardIcon", 3);
            foreach (GameObject missed in daily.NotGetThisMask)
                missed.SetActive(false);
            daily.LogAward.SetActive(false);
            daily.AddUpLogAward.SetActive(false);
        });
    }
}
