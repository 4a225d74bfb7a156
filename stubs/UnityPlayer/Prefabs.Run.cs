// Part of the start (stubs/UnityPlayer): the run's prefabs (road sections, coins, obstacles, tricks,
// study items, roadside animals, bosses, chest monster and rewards): blank objects carrying the
// components, tags, layers and colliders the scripts look up; the art is missing. Also the layouts
// of the run's panels.
using System.Linq;
using GameLogicNew.ItemLogic;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>Hero.CreateWeapon's index: hero - 1 + 8 * (suit - 1), for 8 heroes in up to 3 suits.</summary>
    public const int WeaponCount = 24;

    /// <summary>The study items a road places, in SceneBuilder.GetStudyItemIndex's order.</summary>
    public static readonly StudyItemType[] StudyItems = ((StudyItemType[])System.Enum.GetValues(typeof(StudyItemType)))
        .Where(t => SceneBuilder.GetStudyItemIndex(t) >= 0).OrderBy(SceneBuilder.GetStudyItemIndex).ToArray();

    static void RegisterRun()
    {
        Run("Empty", "CEmpty", Common.DEFAULT_LAYER, null);
        Run("SECTION_NORMAL_COMPLETE", "Road", Common.DEFAULT_LAYER, Floor, typeof(BoxCollider));
        Run("SECTION_SNOW_COMPLETE", "SnowRoad", Common.DEFAULT_LAYER, Floor, typeof(BoxCollider));
        Run("SECTION_TRANS_1", "RoadTrans", Common.DEFAULT_LAYER, Floor, typeof(BoxCollider));
        Run("COIN_ONE", "Coin", Common.COIN_LAYER, null, typeof(DropCoin), typeof(ItemDrop));
        Run("STILL_CAR", "Car", Common.ROAD_BLOCK_COLLIDER, go =>
        {
            go.GetComponent<RoadHelpCollider>().m_Type = RoadHelpCollider.ColliderType.TYPE_BLOCK;
            Box(go, new Vector3(0, 1, 0), new Vector3(2, 2, 4), false);
        }, typeof(BoxCollider), typeof(RoadHelpCollider));
        Run("TRIGGER_ENTER_LAND", "TriggerEnterLand", Common.ROAD_TRIGGER, Gate, typeof(BoxCollider));
        Run("TRIGGER_ENTER_PORTAL", "TriggerEnterPortal", Common.ROAD_TRIGGER, Gate, typeof(BoxCollider));
        Run("TRIGGER_ENTER_SNOW", "TriggerEnterSnow", Common.ROAD_TRIGGER, Gate, typeof(BoxCollider));
        Run("AccelerateTrick", "AccelerateTrick", Common.ROAD_TRIGGER, Pad, typeof(BoxCollider), typeof(AccelerateTrick));
        Run("DecelerateTrick", "DecelerateTrick", Common.ROAD_TRIGGER, Pad, typeof(BoxCollider), typeof(DecelerateTrick));
        Run("BounceTrick", "BounceTrick", Common.ROAD_TRIGGER, Pad, typeof(BoxCollider), typeof(Animation), typeof(BounceTrick));
        Run("DeBounceTrick", "DeBounceTrick", Common.ROAD_TRIGGER, Pad, typeof(BoxCollider), typeof(Animation), typeof(BounceTrick));
        Run("MudTrick", "MudTrick", Common.ROAD_TRIGGER, Pad, typeof(BoxCollider), typeof(MudTrp));
        Run("Lightning", "Effect", Common.DEFAULT_LAYER, null);
        Run("LandDust", "Effect", Common.DEFAULT_LAYER, null);
        for (int i = 1; i <= 4; i++)
            Run("BossWeapon" + i, "BossWeapon", Common.DEFAULT_LAYER, go => go.GetComponent<BoxCollider>().isTrigger = true, typeof(BoxCollider), typeof(BossWeapon));
        Run("DropPoint", "Untagged", Common.DEFAULT_LAYER, go => Scenes.Child(go, "Anim", typeof(Animation)));
        Run("Boss1", "Death", Common.DEFAULT_LAYER, null, typeof(BoxCollider), typeof(BaldLogic));
        Run("Boss2", "Death", Common.DEFAULT_LAYER, null, typeof(BoxCollider), typeof(BossLogic));
        Run("Boss3", "Death", Common.DEFAULT_LAYER, null, typeof(BoxCollider), typeof(BossLogic));
        Run("DropCoin", "Coin", Common.COIN_LAYER, null, typeof(DropCoin));
        Run("DropGem", "Gem", Common.COIN_LAYER, null, typeof(DropGem));
        Run("ChestMonster", "ChestMonster", Common.DEFAULT_LAYER, null, typeof(BoxCollider), typeof(ChestMonsterLogic));
        Run("ExReward", "Untagged", Common.DEFAULT_LAYER, null, typeof(DropItemAnim));
        // What a road places: the study items (numbers, fruit, chips, lantern) and the roadside
        // animals, one per type, tagged with it for the pool.
        foreach (StudyItemType type in StudyItems)
            Run(type.ToString(), type.ToString(), Common.DEFAULT_LAYER, go => go.GetComponent<StudyItem>().SIType = type, typeof(StudyItem));
        foreach (RoadSideMonsterType type in System.Enum.GetValues(typeof(RoadSideMonsterType)))
            Run(type.ToString(), type.ToString(), Common.DEFAULT_LAYER, null, typeof(RoadMonsterTypeBase));
        // The heroes' thrown weapons in WeaponType order: the eight heroes' in suit 1, then suit 2, then suit 3.
        for (int i = 0; i < WeaponCount; i++)
        {
            WeaponType type = (WeaponType)i;
            Run("Weapon" + i, "Weapon", Common.DEFAULT_LAYER, go => go.GetComponent<Weapon>().WeaponType = type,
                typeof(Rigidbody), typeof(BoxCollider), typeof(Weapon));
        }

        // The pre-run shop: plane, more HP and dash, in the slot order of SurplusNumber.
        AddSetup("ItemBeginPanel", panel =>
        {
            ItemBeginPanelLogic begin = panel.GetComponent<ItemBeginPanelLogic>();
            begin.IBPlaneInShop = ShopItem<BeginItemInShop>(panel, "IBPlaneInShop", ItemType.IBPlane);
            begin.IBMoreHPInShop = ShopItem<BeginItemInShop>(panel, "IBMoreHPInShop", ItemType.IBMoreHP);
            begin.IBDashInShop = ShopItem<BeginItemInShop>(panel, "IBDashInShop", ItemType.IBDash);
            begin.SurplusNumber = Components<UILabel>(panel, "SurplusNumber", 3);
        });
        // The run's HUD: the mini shop (dash, shield, heal; MainSurplusNumber in that order) and its buttons.
        AddSetup("MainPanel", panel =>
        {
            MainPanelLogic main = panel.GetComponent<MainPanelLogic>();
            main.IPDashInShop = ShopItem<ItemInMainPanelShop>(panel, "IPDashInShop", ItemType.IPDash);
            main.IPShieldInShop = ShopItem<ItemInMainPanelShop>(panel, "IPShieldInShop", ItemType.IPShield);
            main.IPHealHPInShop = ShopItem<ItemInMainPanelShop>(panel, "IPHealHPInShop", ItemType.IPHealHP);
            main.MainSurplusNumber = Components<UILabel>(panel, "MainSurplusNumber", 3);
            main.IPItemBtnObj = Children(panel, "IPItemBtn", 3);
            main.ItemBtnParObj = Children(panel, "ItemBtnPar", 3);
            main.buyIAPTips = Children(panel, "BuyIAPTip", 3);
            main.GoodTxt = Children(panel, "GoodTxt", 3);
            // The new-record banner, played through its Animation when a run passes the best.
            main.GameNewRecord = Hidden(panel, "GameNewRecord", typeof(Animation));
        });
    }

    /// <summary>A shop entry selling one item, with its price tags.</summary>
    static T ShopItem<T>(GameObject panel, string name, int itemType) where T : ItemInShopBase
    {
        T item = (T)Scenes.Child(panel, name, typeof(T)).GetComponent(typeof(T));
        item.CurItemType = itemType;
        Scenes.PriceTags(item.gameObject, out item.CurrencyIconLst, out item.CurrencyValueLst);
        return item;
    }

    /// <summary>Registers "Run/NAME": a root with a tag, a layer, components, then the setup.</summary>
    static void Run(string name, string tag, int layer, System.Action<GameObject> setup, params System.Type[] components)
    {
        Host.RegisterPrefab("Run/" + name, () =>
        {
            GameObject go = new GameObject(name, components);
            go.tag = tag;
            go.layer = layer;
            if (setup != null)
                setup(go);
            return go;
        });
    }

    static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
    }

    // A road section's floor, 8 m wide and 30 m long; a scene gate across the road; a trick's pad.
    static void Floor(GameObject go) { Box(go, new Vector3(0, -0.5f, 15), new Vector3(8, 1, 30), false); }
    static void Gate(GameObject go) { Box(go, Vector3.zero, new Vector3(8, 2, 0.5f), true); }
    static void Pad(GameObject go) { Box(go, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 2), true); }
}
