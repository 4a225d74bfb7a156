// Part of the start (stubs/UnityPlayer): the PK mode's prefabs (the entrance, the knockout tree,
// the end and champion panels, the lottery wheel and its slots, the race bar, the rivals and the
// finish line): blank objects carrying the components and the sized arrays the scripts index.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterModes()
    {
        AddSetup("PKEntrancePanel", panel =>
        {
            PKEntrancePanelLogic logic = panel.GetComponent<PKEntrancePanelLogic>();
            logic.RoomFeeTxt = Components<UILabel>(panel, "RoomFeeTxt", 4);
            logic.RoomFreeTxt = Components<UILabel>(panel, "RoomFreeTxt", 4);
            logic.RoomProgressObj = Children(panel, "RoomProgressObj", 4);
        });
        AddSetup("PKTreeViewPanel", panel =>
        {
            UIExtension.PKTreeViewPanelLogic logic = panel.GetComponent<UIExtension.PKTreeViewPanelLogic>();
            logic.RivalIcon = Components<UISprite>(panel, "RivalIcon", PKLogic.MAX_TURN);
            logic.TurnWinObj = Children(panel, "TurnWinObj", PKLogic.MAX_TURN);
            logic.CurTurnObj = Children(panel, "CurTurnObj", PKLogic.MAX_TURN);
        });
        AddSetup("PKLoseOrGiveUpPanel", panel =>
        {
            // Each award's count sits on its icon, which is hidden for an empty award.
            PKLoseOrGiveUpPanelLogic logic = panel.GetComponent<PKLoseOrGiveUpPanelLogic>();
            logic.AwardIcon = Components<UISprite>(panel, "AwardIcon", 2);
            logic.AwardTxt = IconLabels(logic.AwardIcon, "AwardTxt");
            logic.NextAwardIcon = Components<UISprite>(panel, "NextAwardIcon", 2);
            logic.NextAwardTxt = IconLabels(logic.NextAwardIcon, "NextAwardTxt");
            logic.ChampionAwardIcon = Components<UISprite>(panel, "ChampionAwardIcon", 2);
            logic.ChampionAwardTxt = IconLabels(logic.ChampionAwardIcon, "ChampionAwardTxt");
        });
        AddSetup("PKChampionPanel", panel =>
        {
            PKChampingPanel logic = panel.GetComponent<PKChampingPanel>();
            logic.AwardIcon = Components<UISprite>(panel, "AwardIcon", 2);
            logic.AwardTxt = IconLabels(logic.AwardIcon, "AwardTxt");
            logic.AwardName = IconLabels(logic.AwardIcon, "AwardName");
        });
        AddSetup("PKLotteryPanel", panel =>
        {
            PKLotteryPanel logic = panel.GetComponent<PKLotteryPanel>();
            // The tabs: gold, silver, copper, each a button whose sprite shows which is chosen.
            logic.TitleSpr = Components<UISprite>(panel, "TitleSpr", 3);
            foreach (UISprite title in logic.TitleSpr)
                title.gameObject.AddComponent<UIButton>();
            logic.GoldenTxt = Components<UILabel>(panel, "GoldenTxt", 3);
            logic.NeedUseCandyPop = Scenes.Child(panel, "NeedUseCandyPop");
            logic.NeedUseCandyPop.SetActive(false);

            // The wheel with its pop-ups for a prize and for a failed draw, both hidden until used.
            GameObject view = Scenes.Child(panel, "curLotteryView", typeof(PKLotteryView));
            PKLotteryWinTip win = Scenes.Child(view, "winTip", typeof(PKLotteryWinTip)).GetComponent<PKLotteryWinTip>();
            PKLotteryFailTip fail = Scenes.Child(view, "failTip", typeof(PKLotteryFailTip)).GetComponent<PKLotteryFailTip>();
            win.gameObject.SetActive(false);
            fail.gameObject.SetActive(false);
            Scenes.Set(view.GetComponent<PKLotteryView>(), "winTip", win);
            Scenes.Set(view.GetComponent<PKLotteryView>(), "failTip", fail);
            Scenes.Set(logic, "curLotteryView", view.GetComponent<PKLotteryView>());
        });

        // A slot of the wheel: its description sits in a box of its own that entity prizes show.
        Host.RegisterPrefab("Prefabs/PKLotteryAward", () =>
        {
            GameObject slot = new GameObject("PKLotteryAward", typeof(PKLotteryAward));
            GameObject descBox = Scenes.Child(slot, "DescBox", typeof(UISprite));
            Scenes.Set(slot.GetComponent<PKLotteryAward>(), "descTxt", Scenes.Child(descBox, "descTxt", typeof(UILabel)).GetComponent<UILabel>());
            return slot;
        });

        // The race bar under the main panel, with the rival's HP bar.
        Host.RegisterPrefab("Tip/PKProgressbar", () =>
        {
            GameObject bar = new GameObject("PKProgressbar", typeof(PKProgressbar));
            GameObject npcView = Scenes.Child(bar, "npcView", typeof(NPCViewLogic));
            NPCViewLogic hp = npcView.GetComponent<NPCViewLogic>();
            hp.HPRoot = Scenes.Child(npcView, "HPRoot");
            hp.HPSprite = Scenes.Child(hp.HPRoot, "HPSprite", typeof(UISprite)).GetComponent<UISprite>();
            hp.HPRoot.SetActive(false);
            Scenes.Set(bar.GetComponent<PKProgressbar>(), "npcView", hp);
            return bar;
        });

        // The rivals, one a type: a runner whose model carries the textures it is switched to.
        for (int i = 1; i <= Scenes.HeroCount; i++)
        {
            string name = "PKNPC_" + i;
            Host.RegisterPrefab("NPC/" + name, () =>
            {
                GameObject npc = new GameObject(name, typeof(PKControl));
                GameObject model = Scenes.Child(npc, "Model", typeof(Animation), typeof(RoleTexture), typeof(HeroSuitManager));
                HeroSuitManager suits = model.GetComponent<HeroSuitManager>();
                suits.HeroBody = Scenes.Child(model, "HeroBody", typeof(MeshRenderer));
                npc.GetComponent<PKControl>().CurRoleTexture = model.GetComponent<RoleTexture>();
                return npc;
            });
        }
        Host.RegisterPrefab("NPC/FinishLinePrefab", () => new GameObject("FinishLinePrefab"));
    }
}
