// Part of the start (stubs/UnityPlayer): the run's prefabs (road sections, coins, obstacles, tricks,
// bosses, chest monster and rewards): blank objects carrying the components, tags, layers and
// colliders the scripts look up; the art is missing.
using UnityEngine;

public static partial class Prefabs
{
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
