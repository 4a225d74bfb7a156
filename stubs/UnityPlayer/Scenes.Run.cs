// Part of the start (stubs/UnityPlayer): the objects of scene "game" that build and run the road,
// with the prefabs of Prefabs.Run.cs in their lists as a Unity scene would reference them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void BuildRun(GameObject uiRoot)
    {
        PrefabInterface prefabs = Root("PrefabInterface", typeof(PrefabInterface)).GetComponent<PrefabInterface>();
        prefabs.m_EmptyObj = Prefabs.Load("Run/Empty");
        prefabs.SectionPrefabLst = Prefabs.LoadAll("Run/SECTION_NORMAL_COMPLETE", "Run/SECTION_SNOW_COMPLETE", "Run/SECTION_TRANS_1");
        prefabs.CoinPrefabLst = Prefabs.LoadAll("Run/COIN_ONE");
        prefabs.ObstaclePrefabLst = Prefabs.LoadAll("Run/STILL_CAR");
        prefabs.RoadBlockPrefabLst = Prefabs.LoadAll("Run/TRIGGER_ENTER_LAND", "Run/TRIGGER_ENTER_PORTAL", "Run/TRIGGER_ENTER_SNOW");
        prefabs.AccelerateTrickPrefab = Prefabs.Load("Run/AccelerateTrick");
        prefabs.DecelerateTrickPrefab = Prefabs.Load("Run/DecelerateTrick");
        prefabs.BounceTrickPrefab = Prefabs.Load("Run/BounceTrick");
        prefabs.DeBounceTrickPrefab = Prefabs.Load("Run/DeBounceTrick");
        prefabs.MudTrickPrefab = Prefabs.Load("Run/MudTrick");
        prefabs.m_EffectList = Prefabs.LoadAll("Run/Lightning", "Run/LandDust");
        // The study items in SceneBuilder.GetStudyItemIndex's order, the animals at their type's value.
        prefabs.StudyItemPrefabLst = new List<GameObject>();
        prefabs.RoadSideMonsterPrefabLst = new List<GameObject>();
        foreach (StudyItemType type in Prefabs.StudyItems)
            prefabs.StudyItemPrefabLst.Add(Prefabs.Load("Run/" + type));
        foreach (RoadSideMonsterType type in Enum.GetValues(typeof(RoadSideMonsterType)))
        {
            while (prefabs.RoadSideMonsterPrefabLst.Count < (int)type)
                prefabs.RoadSideMonsterPrefabLst.Add(null);
            prefabs.RoadSideMonsterPrefabLst.Add(Prefabs.Load("Run/" + type));
        }

        Root("SceneManager", typeof(SceneManager));
        Root("SceneBuilder", typeof(SceneBuilder));
        Root("RoadSideMonsterManager", typeof(RoadSideMonsterManager));
        Root("EffectFactory", typeof(EffectFactory)).GetComponent<EffectFactory>().EffectPrefabLst = new List<GameObject>();
        GameObject start = Root("SceneStartObj", typeof(SceneStartObj));
        GameObject floor = Child(start, "StartFloor", typeof(BoxCollider));
        floor.tag = "startFloor";
        floor.transform.localPosition = new Vector3(0, -0.5f, -15);
        floor.GetComponent<BoxCollider>().size = new Vector3(8, 1, 30);

        System.Type weapons = typeof(GameRunningData).Assembly.GetType("WeaponManager");
        List<GameObject> weaponPrefabs = new List<GameObject>();
        for (int i = 0; i < Prefabs.WeaponCount; i++)
            weaponPrefabs.Add(Prefabs.Load("Run/Weapon" + i));
        Set(Root("WeaponManager", weapons).GetComponent(weapons), "PrefabLst", weaponPrefabs);
        Root("ConditionController", typeof(ConditionController));
        BossAttackInfoManager bossAttack = Root("BossAttackInfoManager", typeof(BossAttackInfoManager)).GetComponent<BossAttackInfoManager>();
        bossAttack.WeaponPrefabLst = Prefabs.LoadAll("Run/BossWeapon1", "Run/BossWeapon2", "Run/BossWeapon3", "Run/BossWeapon4");
        bossAttack.DropPointAnimPrefab = Prefabs.Load("Run/DropPoint");
        BossLogicManager bosses = Root("BossLogicManager", typeof(BossLogicManager)).GetComponent<BossLogicManager>();
        bosses.BossPrefabLst = Prefabs.LoadAll("Run/Boss1", "Run/Boss2", "Run/Boss3");
        bosses.RewardPrefabLst = Prefabs.LoadAll("Run/DropCoin", "Run/DropCoin", "Run/DropCoin", "Run/DropCoin", "Run/DropGem");
        GameObject chest = Root("ChestMonster", typeof(CharacterController), typeof(ChestMonsterControl), typeof(ChestMonsterLogicManager));
        ChestMonsterLogicManager chests = chest.GetComponent<ChestMonsterLogicManager>();
        chests.CurChestMonsterControl = chest.GetComponent<ChestMonsterControl>();
        chests.ChestMonsterPrefabLst = Prefabs.LoadAll("Run/ChestMonster");
        chests.ExRewardPrefabLst = new List<GameObject>();
        for (int i = 0; i < 20; i++)
            chests.ExRewardPrefabLst.Add(Prefabs.Load("Run/ExReward"));
        Root("FlyControl", typeof(FlyControl));
        // The 3-2-1 countdown after a revive or a pause: its number sprite scales in (CountDownLogic.Start).
        GameObject countDown = Child(uiRoot, "CountDownLogic", typeof(CountDownLogic));
        countDown.GetComponent<CountDownLogic>().Sprite = Child(countDown, "Sprite", typeof(UISprite), typeof(TweenScale)).GetComponent<UISprite>();
        Child(uiRoot, "BossViewLogic", typeof(BossViewLogic));
        Child(uiRoot, "ChestMonsterViewLogic", typeof(ChestMonsterViewLogic));
    }

    /// <summary>
    /// The paper plane that the runner starts on (set on RoleControl by the scene; no script sets
    /// it): its place in the scene, its body (first child) and its flight and start animations.
    /// </summary>
    static void BuildPaperPlane(RoleControl role)
    {
        GameObject parent = Root("PlaneParent");
        GameObject plane = Child(parent, "PaperPlane", typeof(Animation));
        Child(plane, "Body");
        role.PlaneParentObj = parent;
        role.PaperPlaneObj = plane;
        role.PaperPlaneAnim = plane.GetComponent<Animation>();
        role.PaperStartAnim = Child(parent, "PaperStart", typeof(Animation)).GetComponent<Animation>();
    }

    /// <summary>
    /// A runner hero's attack clips with their events: at the throw the strike starts
    /// (RoleAnimEvent._event_Attack), at the end the run goes on (_event_Animation_End).
    /// </summary>
    static void AttackClips(Animation animation)
    {
        foreach (string name in new[] { "attack1", "attack2" })
        {
            AnimationClip clip = new AnimationClip { name = name };
            clip.AddEvent(new AnimationEvent { functionName = "_event_Attack", time = 0.3f });
            clip.AddEvent(new AnimationEvent { functionName = "_event_Animation_End", time = clip.length });
            animation.AddClip(clip, name);
        }
    }
}
