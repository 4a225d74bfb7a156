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
            tip.GetComponent<UnlockSuccessTip>().unlockRoleIconArr = SuitObjects(tip, "UnlockRoleIcon", Scenes.HeroCount);
            return tip;
        });

        // The lantern shop: a tab a LanTernOptionItems (clothes, gifts), each a scroll view with its
        // grid; a suit entry a LanternLogic.RoleClothesMap slot, a gift entry a LanternGiftMap slot.
        SuitLayout("LanternShopPanel", panel =>
        {
            LanternShopPanelLogic shop = panel.GetComponent<LanternShopPanelLogic>();
            int tabs = Enum.GetValues(typeof(LanTernOptionItems)).Length;
            shop.OptionItems = SuitObjects(panel, "OptionItem", tabs, typeof(UIScrollView));
            shop.OptionCards = SuitRow<UISprite>(panel, "OptionCard", tabs, typeof(UISprite), typeof(NGUIButton));
            shop.OptionNamesLabel = SuitObjects(panel, "OptionNameLabel", tabs);
            shop.OptionNamesPic = SuitObjects(panel, "OptionNamePic", tabs);
            GameObject clothes = Scenes.Child(shop.OptionItems[(int)LanTernOptionItems.NewClothes], "ClothesGrid", typeof(UIGrid));
            GameObject gifts = Scenes.Child(shop.OptionItems[(int)LanTernOptionItems.SpringFestivalGift], "GiftGrid", typeof(UIGrid));
            Scenes.Set(shop, "clothesGrid", clothes.GetComponent<UIGrid>());
            Scenes.Set(shop, "giftGrid", gifts.GetComponent<UIGrid>());
            LanternLogic lantern = new LanternLogic();
            shop.SuitItemInLanternShop = SuitRow<SuitItemInLanternShop>(clothes, "SuitItem", lantern.RoleClothesMap.Count, typeof(SuitItemInLanternShop));
            shop.GiftItemInLanternShop = SuitRow<GiftInLanternShop>(gifts, "GiftItem", lantern.LanternGiftMap.Count, typeof(GiftInLanternShop));
        });

        // The daily sign-in: a day a DayOfWeek (masks, effect mounts), the two alternative day prizes,
        // the award icons getTodayAward shows (coin, plane, dash, chip, gem) and the chest marks (three
        // without the hero, three with it).
        SuitLayout("DailyLogPanel", panel =>
        {
            DailyLogPanel daily = panel.GetComponent<DailyLogPanel>();
            daily.HaveGetThisMask = SuitObjects(panel, "HaveGetThisMask", 7);
            daily.NotGetThisMask = SuitObjects(panel, "NotGetThisMask", 7);
            daily.EffectRoot = SuitObjects(panel, "EffectRoot", 7);
            daily.pic_DailyIcon = SuitRow<UISprite>(panel, "DailyIcon", 2, typeof(UISprite));
            daily.text_DailyNumber = SuitRow<UILabel>(panel, "DailyNumber", 2, typeof(UILabel));
            daily.LogAward = Scenes.Child(panel, "LogAward");
            daily.AwardIcon = SuitObjects(daily.LogAward, "AwardIcon", 5);
            daily.AwardToDay = SuitObjects(panel, "AwardToDay", 6);
            daily.AddUpLogAward = Scenes.Child(panel, "AddUpLogAward");
            daily.AddUpLogAwardIcon = SuitObjects(daily.AddUpLogAward, "AddUpLogAwardIcon", 3);
            foreach (GameObject missed in daily.NotGetThisMask)
                missed.SetActive(false);
            daily.LogAward.SetActive(false);
            daily.AddUpLogAward.SetActive(false);
        });
    }

    /// <summary>Adds a layout step to a panel's prefab, after any that another part registered.</summary>
    static void SuitLayout(string name, Action<GameObject> setup)
    {
        Action<GameObject> before;
        PanelSetups.TryGetValue(name, out before);
        PanelSetups[name] = before + setup;
    }

    static GameObject[] SuitObjects(GameObject parent, string name, int count, params Type[] components)
    {
        GameObject[] objects = new GameObject[count];
        for (int i = 0; i < count; i++)
            objects[i] = Scenes.Child(parent, name + i, components);
        return objects;
    }

    static T[] SuitRow<T>(GameObject parent, string name, int count, params Type[] components) where T : Component
    {
        return Array.ConvertAll(SuitObjects(parent, name, count, components), child => child.GetComponent<T>());
    }
}
