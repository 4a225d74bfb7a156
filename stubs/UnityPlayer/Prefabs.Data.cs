// Part of the start (stubs/UnityPlayer): the layouts of the panels and tips that show the player's
// data: the character panel (heroes, unlocks, full-level preview), the power-up shop with its
// gem-to-coin exchange, and the new-player package. Blank objects carrying the components and the
// sized lists and arrays the scripts index.
using System;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterData()
    {
        AddSetup("CharacterPanel", panel =>
        {
            // One circle under each hero's model, in hero order; the full-level toggle is a button.
            List<GameObject> circles = new List<GameObject>();
            for (int i = 1; i <= Scenes.HeroCount; i++)
                circles.Add(Scenes.Child(panel, "HeroCircle" + i));
            Scenes.Set(panel.GetComponent<CharacterPanelLogic>(), "HeroCircleLst", circles);
            panel.GetComponent<CharacterPanelLogic>().FullTxt = Scenes.Child(panel, "FullTxt", typeof(UISprite), typeof(UIButton)).GetComponent<UISprite>();
        });

        // The shop: a tab per OptionItem (card, name picture, name label, scrolled list), the
        // power-up entries, and the four gem-to-coin exchange buttons in GemsMap order.
        AddSetup("PowerupsPanel", panel =>
        {
            PowerupsPanelLogic shop = panel.GetComponent<PowerupsPanelLogic>();
            int tabs = Enum.GetValues(typeof(OptionItem)).Length;
            shop.OptionCards = Components<UISprite>(panel, "OptionCard", tabs, typeof(UIButton));
            shop.OptionItems = Children(panel, "OptionItem", tabs, typeof(UIScrollView));
            foreach (GameObject item in shop.OptionItems)
                item.GetComponent<UIScrollView>().verticalScrollBar = Scenes.Child(item, "ScrollBar", typeof(UIProgressBar)).GetComponent<UIProgressBar>();
            shop.OptionNamesPic = Children(panel, "OptionNamePic", tabs);
            shop.OptionNamesLabel = Children(panel, "OptionNameLabel", tabs);
            shop.ExchangeBtns = Children(panel, "ExchangeBtn", shop.GemsMap.Count);
            shop.IBPlaneInShop = PowerUp(panel, "IBPlaneInShop", ItemType.IBPlane);
            shop.IBMoreHPInShop = PowerUp(panel, "IBMoreHPInShop", ItemType.IBMoreHP);
            shop.IBDashInShop = PowerUp(panel, "IBDashInShop", ItemType.IBDash);
            shop.ICPBoxFeverInShop = PowerUp(panel, "ICPBoxFeverInShop", ItemType.ICPBoxFever);
            shop.ICPMagnetInShop = PowerUp(panel, "ICPMagnetInShop", ItemType.ICPMagnet);
            shop.ICPDashInShop = PowerUp(panel, "ICPDashInShop", ItemType.ICPDash);
            shop.ICPJumpInShop = PowerUp(panel, "ICPJumpInShop", ItemType.ICPJump);
            shop.ICPPlaneInShop = PowerUp(panel, "ICPPlaneInShop", ItemType.ICPPlane);
            shop.ICPHealHPInShop = PowerUp(panel, "ICPHealHPInShop", ItemType.ICPHealHP);
            shop.ICPLotteryInShop = PowerUp(panel, "ICPLotteryInShop", ItemType.ICPLottery);
        });

        // The exchange's pop-up: a coin picture for each exchange tier.
        Host.RegisterPrefab("Tip/ExchangeCoinSuccessTip", () =>
        {
            GameObject tip = new GameObject("ExchangeCoinSuccessTip", typeof(ExchangeCoinSuccessTip));
            Scenes.Set(tip.GetComponent<ExchangeCoinSuccessTip>(), "coinIconArr", Components<UISprite>(tip, "CoinIcon", 4));
            return tip;
        });

        // The new-player package: its two states (to get, got) and the tween that pops it.
        Host.RegisterPrefab("Tip/NewPlayer_Package", () =>
        {
            GameObject tip = new GameObject("NewPlayer_Package", typeof(NewPlayerPackageTip));
            tip.GetComponent<NewPlayerPackageTip>().NewPlayerPackageGet = new[] { Scenes.Child(tip, "ToGet"), Scenes.Child(tip, "Got") };
            tip.GetComponent<NewPlayerPackageTip>().NewPlayerPackageGet[1].SetActive(false);
            return tip;
        });
    }

    /// <summary>A power-up's entry: a shop entry whose "full level" mark shows only at the top level.</summary>
    static UpgradeItemInShop PowerUp(GameObject panel, string name, int itemType)
    {
        UpgradeItemInShop item = ShopItem<UpgradeItemInShop>(panel, name, itemType);
        item.FullLevelObj = Scenes.Child(item.gameObject, "FullLevelObj");
        item.FullLevelObj.SetActive(false);
        return item;
    }
}
