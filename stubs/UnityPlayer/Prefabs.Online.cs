// Part of the start (stubs/UnityPlayer): the layouts of the online panels and tips: the mail list
// and its pop-ups, the grand-prix list, the local rank ladder, the sign-up's head icons, the
// activity center list and the gift-code award show. Blank objects carrying the components, the
// list managers that the panels' scripts find by their m_pIns, and pop-ups hidden until shown.
using System;
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterOnline()
    {
        AddSetup("MailPanel", panel =>
        {
            // The list, the attachment show and the two confirm pop-ups (receive all, delete read).
            Scenes.Child(panel, "MailList", typeof(MailViewManager));
            GameObject award = Hidden(panel, "MailAward", typeof(MailAwardLogic));
            Scenes.Set(award.GetComponent<MailAwardLogic>(), "mailAwardItemPrefab", Load("Prefabs/MailAwardItem").GetComponent<MailAwardItem>());
            Scenes.Set(panel.GetComponent<MailPanel>(), "mailAwardLogic", award.GetComponent<MailAwardLogic>());
            GameObject pops = Scenes.Child(panel, "MailPopTip", typeof(MailPopTip));
            Scenes.Set(pops.GetComponent<MailPopTip>(), "receiveAllAwardPop", Hidden(pops, "ReceiveAllAwardPop"));
            Scenes.Set(pops.GetComponent<MailPopTip>(), "deleteAllReadPop", Hidden(pops, "DeleteAllReadPop"));
            Scenes.Set(panel.GetComponent<MailPanel>(), "mailPopTip", pops.GetComponent<MailPopTip>());
        });
        AddSetup("CurRankPanel", panel => Scenes.Child(panel, "RankList", typeof(RankViewManager)));
        AddSetup("ActivityCenterPanel", panel => Scenes.Child(panel, "ActivityList", typeof(ActivityViewManager)));
        AddSetup("IconSelectPanel", panel =>
        {
            string[] icons = { "Head_Son", "Head_Dad", "Head_Mum", "Head_XiaoMing" };
            UIButton[] buttons = new UIButton[icons.Length];
            for (int i = 0; i < icons.Length; i++)
            {
                buttons[i] = Scenes.Child(panel, icons[i], typeof(UISprite), typeof(UIButton)).GetComponent<UIButton>();
                buttons[i].normalSprite = icons[i];
            }
            Scenes.Set(panel.GetComponent<IconSelectPanel>(), "iconBtns", buttons);
        });
        AddSetup("RankPanel", panel =>
        {
            // The row that flies up on a rank rise: a ladder row with its animation, hidden until then.
            RankPanelLogic ladder = panel.GetComponent<RankPanelLogic>();
            ladder.BoostAnimObj = Hidden(panel, "BoostAnimObj", typeof(RankItemInfo), typeof(Animation));
            ladder.RankItem = Load("Prefabs/RankItemInfo").GetComponent<RankItemInfo>();
        });

        // The rows that the ladder and the award shows clone.
        Host.RegisterPrefab("Prefabs/RankItemInfo", () => new GameObject("RankItemInfo", typeof(RankItemInfo)));
        Host.RegisterPrefab("Prefabs/MailAwardItem", () => new GameObject("MailAwardItem", typeof(MailAwardItem)));
        Host.RegisterPrefab("Prefabs/GiftAwardItem", () => new GameObject("GiftAwardItem", typeof(GiftAwardItem)));

        // The ladder's rise award: a slot for coins, one for gems and one for each chip award of the
        // five rivals passed at most.
        Host.RegisterPrefab("Tip/RankAwardTip", () =>
        {
            GameObject tip = new GameObject("RankAwardTip", typeof(RankAwardTip));
            UISprite[] pics = Components<UISprite>(tip, "AwardPic", 6);
            Scenes.Set(tip.GetComponent<RankAwardTip>(), "awardPic", pics);
            Scenes.Set(tip.GetComponent<RankAwardTip>(), "awardTxt", IconLabels(pics, "AwardTxt"));
            return tip;
        });

        // The gift-code award show: the success tip with the award icons laid out by its GiftAwardLogic.
        Host.RegisterPrefab("Tip/RedeemGiftSuccessTip", () =>
        {
            GameObject tip = new GameObject("RedeemGiftSuccessTip", typeof(RedeemGiftSuccessTip), typeof(GiftAwardLogic));
            Scenes.Set(tip.GetComponent<GiftAwardLogic>(), "giftAwardItemPrefab", Load("Prefabs/GiftAwardItem").GetComponent<GiftAwardItem>());
            return tip;
        });
    }

    static GameObject Hidden(GameObject parent, string name, params Type[] components)
    {
        GameObject child = Scenes.Child(parent, name, components);
        child.SetActive(false);
        return child;
    }
}
