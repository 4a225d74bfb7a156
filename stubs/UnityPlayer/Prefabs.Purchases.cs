// Part of the start (stubs/UnityPlayer): the layouts of the purchase pop-ups (packages, paid
// currency, max level, high-score share). Blank objects carrying the tip's component and the sized
// arrays its script indexes.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterPurchases()
    {
        // The packages: each shows "to get" or "got" (index 0 or 1).
        PurchaseTip<SuperPackageTip>("SuperPackageTip", tip => tip.SuperPackageGet = Children(tip.gameObject, "Get", 2));
        PurchaseTip<OverValuePackageTip>("OverValuePackageTip", tip => tip.OverValuePackageGet = Children(tip.gameObject, "Get", 2));
        PurchaseTip<FreePackageTip>("FreePackageTip", tip => tip.FreePackageGet = Children(tip.gameObject, "Get", 2));
        PurchaseTip<SpecialOfferPackageTip>("SpecialOffer_Package", tip => tip.SpecialOfferPackageGet = Children(tip.gameObject, "Get", 2));

        // Paid coins and candies: one picture for each of the four packs of either.
        PurchaseTip<SuccessPayTip>("SuccessPayTip", tip =>
        {
            tip.Pic_Candy = Children(tip.gameObject, "Candy", 4);
            tip.Pic_Gold = Children(tip.gameObject, "Gold", 4);
        });
        PurchaseTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip", tip => tip.CoinOrCandy = Children(tip.gameObject, "CoinOrCandy", 2));

        // The revive offer: a panel for each hero it may suggest unlocking (hero 2 first).
        PurchaseTip<ResurrectTip>("ResurrectTip", tip => tip.ResurrectRolePanel = Children(tip.gameObject, "Role", Scenes.HeroCount - 1));

        // One-click max level: the hero's picture.
        PurchaseTip<MaxLevelTip>("MaxLevelTip", tip => tip.rolePicArrObj = Children(tip.gameObject, "Role", Scenes.HeroCount));

        // The high-score share: a button for each way to share (WX, PYQ, SINA, QZONE, TXWB), a hero
        // icon each, and the three titles (score, today's best, new record).
        PurchaseTip<HighScoreShareTip>("HighScoreShareTip", tip =>
        {
            Scenes.Set(tip, "shareBtnArr", Children(tip.gameObject, "Share", 5));
            Scenes.Set(tip, "sharePanelRoleIconArr", Children(tip.gameObject, "Role", Scenes.HeroCount));
            Scenes.Set(tip, "titleShareParObj", Children(tip.gameObject, "Title", 3));
        });
    }

    /// <summary>Tip/NAME: a tip's prefab with its component, laid out by setup.</summary>
    static void PurchaseTip<T>(string name, System.Action<T> setup) where T : Component
    {
        Host.RegisterPrefab("Tip/" + name, () =>
        {
            GameObject tip = new GameObject(name);
            setup(tip.AddComponent<T>());
            return tip;
        });
    }
}
