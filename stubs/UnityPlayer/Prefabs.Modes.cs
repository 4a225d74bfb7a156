// Part of the start (stubs/UnityPlayer): the PK mode's prefabs (the entrance, the knockout tree,
// the end and champion panels, the lottery wheel and its slots, the race bar, the rivals and the
// finish line): blank objects carrying the components and the sized arrays the scripts index.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterModes()
    {
        PanelSetups["PKEntrancePanel"] = panel =>
        {
            PKEntrancePanelLogic logic = panel.GetComponent<PKEntrancePanelLogic>();
            logic.RoomFeeTxt = PKRow<UILabel>(panel, "RoomFeeTxt", 4);
            logic.RoomFreeTxt = PKRow<UILabel>(panel, "RoomFreeTxt", 4);
            logic.RoomProgressObj = PKObjects(panel, "RoomProgressObj", 4);
        };
        PanelSetups["PKTreeViewPanel"] = panel =>
        {
            UIExtension.PKTreeViewPanelLogic logic = panel.GetComponent<UIExtension.PKTreeViewPanelLogic>();
            logic.RivalIcon = PKRow<UISprite>(panel, "RivalIcon", PKLogic.MAX_TURN);
            logic.TurnWinObj = PKObjects(panel, "TurnWinObj", PKLogic.MAX_TURN);
            logic.CurTurnObj = PKObjects(panel, "CurTurnObj", PKLogic.MAX_TURN);
        };
        PanelSetups["PKLoseOrGiveUpPanel"] = panel =>
        {
            // Each award's count sits on its icon, which is hidden for an empty award.
            PKLoseOrGiveUpPanelLogic logic = panel.GetComponent<PKLoseOrGiveUpPanelLogic>();
            logic.AwardIcon = PKRow<UISprite>(panel, "AwardIcon", 2);
            logic.AwardTxt = PKLabels(logic.AwardIcon, "AwardTxt");
            logic.NextAwardIcon = PKRow<UISprite>(panel, "NextAwardIcon", 2);
            logic.NextAwardTxt = PKLabels(logic.NextAwardIcon, "NextAwardTxt");
            logic.ChampionAwardIcon = PKRow<UISprite>(panel, "ChampionAwardIcon", 2);
            logic.ChampionAwardTxt = PKLabels(logic.ChampionAwardIcon, "ChampionAwardTxt");
        };
        PanelSetups["PKChampionPanel"] = panel =>
        {
            PKChampingPanel logic = panel.GetComponent<PKChampingPanel>();
            logic.AwardIcon = PKRow<UISprite>(panel, "AwardIcon", 2);
            logic.AwardTxt = PKLabels(logic.AwardIcon, "AwardTxt");
            logic.AwardName = PKLabels(logic.AwardIcon, "AwardName");
        };
        PanelSetups["PKLotteryPanel"] = panel =>
        {
            PKLotteryPanel logic = panel.GetComponent<PKLotteryPanel>();
            // The tabs: gold, silver, copper, each a button whose sprite shows which is chosen.
            logic.TitleSpr = PKRow<UISprite>(panel, "TitleSpr", 3);
            foreach (UISprite title in logic.TitleSpr)
                title.gameObject.AddComponent<NGUIButton>();
            logic.GoldenTxt = PKRow<UILabel>(panel, "GoldenTxt", 3);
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
        };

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

    static T[] PKRow<T>(GameObject parent, string name, int count) where T : Component
    {
        T[] children = new T[count];
        for (int i = 0; i < count; i++)
            children[i] = Scenes.Child(parent, name + i, typeof(T)).GetComponent<T>();
        return children;
    }

    /// <summary>A label on each of the icons, named after the field.</summary>
    static UILabel[] PKLabels(UISprite[] icons, string name)
    {
        UILabel[] labels = new UILabel[icons.Length];
        for (int i = 0; i < icons.Length; i++)
            labels[i] = Scenes.Child(icons[i].gameObject, name, typeof(UILabel)).GetComponent<UILabel>();
        return labels;
    }

    static GameObject[] PKObjects(GameObject parent, string name, int count)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
            children[i] = Scenes.Child(parent, name + i);
        return children;
    }
}
