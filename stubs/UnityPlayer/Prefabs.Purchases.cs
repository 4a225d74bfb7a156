// Part of the start (stubs/UnityPlayer): the layouts of the purchase pop-ups (packages, paid
// currency, max level, high-score share). Blank objects carrying the tip's component and the sized
// arrays its script indexes.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterPurchases()
    {
        // The packages: each shows "to get" or "got" (index 0 or 1).
        PurchaseTip<SuperPackageTip>("SuperPackageTip", tip => tip.SuperPackageGet = PurchaseChildren(tip, "Get", 2));
        PurchaseTip<OverValuePackageTip>("OverValuePackageTip", tip => tip.OverValuePackageGet = PurchaseChildren(tip, "Get", 2));
        PurchaseTip<FreePackageTip>("FreePackageTip", tip => tip.FreePackageGet = PurchaseChildren(tip, "Get", 2));
        PurchaseTip<SpecialOfferPackageTip>("SpecialOffer_Package", tip => tip.SpecialOfferPackageGet = PurchaseChildren(tip, "Get", 2));

        // Paid coins and candies: one picture for each of the four packs of either.
        PurchaseTip<SuccessPayTip>("SuccessPayTip", tip =>
        {
            tip.Pic_Candy = PurchaseChildren(tip, "Candy", 4);
            tip.Pic_Gold = PurchaseChildren(tip, "Gold", 4);
        });
        PurchaseTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip", tip => tip.CoinOrCandy = PurchaseChildren(tip, "CoinOrCandy", 2));

        // The revive offer: a panel for each hero it may suggest unlocking (hero 2 first).
        PurchaseTip<ResurrectTip>("ResurrectTip", tip => tip.ResurrectRolePanel = PurchaseChildren(tip, "Role", Scenes.HeroCount - 1));

        // One-click max level: the hero's picture.
        PurchaseTip<MaxLevelTip>("MaxLevelTip", tip => tip.rolePicArrObj = PurchaseChildren(tip, "Role", Scenes.HeroCount));

        // The high-score share: a button for each way to share (WX, PYQ, SINA, QZONE, TXWB), a hero
        // icon each, and the three titles (score, today's best, new record).
        PurchaseTip<HighScoreShareTip>("HighScoreShareTip", tip =>
        {
            Scenes.Set(tip, "shareBtnArr", PurchaseChildren(tip, "Share", 5));
            Scenes.Set(tip, "sharePanelRoleIconArr", PurchaseChildren(tip, "Role", Scenes.HeroCount));
            Scenes.Set(tip, "titleShareParObj", PurchaseChildren(tip, "Title", 3));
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

    static GameObject[] PurchaseChildren(Component tip, string name, int count)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
            children[i] = Scenes.Child(tip.gameObject, name + i);
        return children;
    }
}
