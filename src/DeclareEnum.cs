/// <summary>
/// Global enums with no namespace; unvalued members count on from the previous one, and enums
/// starting at 1 leave the zero default unnamed.
/// </summary>
public enum SceneObj_Base_Type
{
	OBJ_BIRD = 1,
	OBJ_TORCH,
	OBJ_STONE1,
	OBJ_STONE2,
	OBJ_TREE,
    OBJ_CRYSTAL,
    OBJ_CARROUSEL,
    OBJ_PIRATEBOAT,

	
}
public enum SceneObj_ID
{
    BUILDING_1 = 1,
	BUILDING_2,
	TREE_LARGE_1,
	TREE_LARGE_2,
	TREE_LARGE_3,
	STONE_SMALL_1,
	STONE_MIDDLE_1,
	STONE_LARGE_1,
    STONE_LARGE_2,
	TORCH_SMALL_1,
	TORCH_MIDDLE_1,
	BIRD_1,
    CRYSTAL_1,
	
}

public enum SectionShapeType
{
	/// <summary>
	/// WALL, HIGH and LOW take 1, 2 and 3, the same numbers as the matching RoadShapeType members.
	/// </summary>
	WALL= 1,
	HIGH,
	LOW
}

/// <summary>
/// Implicit numbering makes the NORMAL group 1 to 7, HIGH 8 to 13, LOW 14 to 19 and SNOW_COMPLETE
/// 20.
/// </summary>
public enum SectionType
{
	SECTION_NONE=0,
	SECTION_NORMAL_COMPLETE,
	SECTION_NORMAL_LEFT_BROKEN,
	SECTION_NORMAL_RIGHT_BROKEN,
	SECTION_NORMAL_LEFT_TURNING,
	SECTION_NORMAL_RIGHT_TURNING,
	SECTION_NORMAL_BOTH_TURNING,
	SECTION_NORMAL_LINK,
	
	SECTION_HIGH_COMPLETE,
	SECTION_HIGH_LEFT_TURNING,
	SECTION_HIGH_RIGHT_TURNING,
	SECTION_HIGH_BOTH_TURNING,
	SECTION_HIGH_LINK,
	SECTION_HIGH_SLOPE,
	
	SECTION_LOW_COMPLETE,
	SECTION_LOW_LEFT_TURNING,
	SECTION_LOW_RIGHT_TURNING,
	SECTION_LOW_BOTH_TURNING,
	SECTION_LOW_LINK,
	SECTION_LOW_SLOPE,

    SECTION_SNOW_COMPLETE,

	/// <summary>
	/// Explicit from here; members added above would take 21 upward.
	/// </summary>
	SECTION_TRANS_1 = 31, //传送点
	SECTION_ROAD_NULL =41,   //场景空路

    SECTION_PLANE =100,
}

public enum RoadShapeType
{
	ROAD_NONE = 0,
	ROAD_WALL = 1,
	ROAD_HIGH = 2,
	ROAD_LOW  = 3,
    ROAD_SNOW = 4,
	
	/// <summary>
	/// Transitions use from*10+to over the base values above, e.g. WALL (1) to HIGH (2) gives 12.
	/// </summary>
	ROAD_WALL_TO_HIGH = 12,
    ROAD_WALL_TO_SNOW = 14,
	ROAD_HIGH_TO_WALL = 21,
    ROAD_HIGH_TO_SNOW = 24,
    ROAD_SNOW_TO_WALL = 41,
    ROAD_SNOW_TO_HIGH = 42,
	ROAD_WALL_TO_LOW  = 13,
	ROAD_HIGH_TO_LOW  = 23,
    ROAD_SNOW_TO_LOW = 43,
	ROAD_LOW_TO_WALL  = 31,

    ROAD_PLANE = 8,
	
}


public enum RoadType
{
	/// <summary>
	/// Counts implicitly from 0 to 3, so ROAD_NONE is the default value.
	/// </summary>
	ROAD_NONE , //没有岔路的
	ROAD_LEFT , //左岔路
	ROAD_RIGHT, //有岔路
	ROAD_BOTH_TURN, //左右都有岔路
}

public enum RoadScene
{
	SCENE_FOREST = 1, //森林的
	SCENE_SEA, //海上的
    SCENE_SNOW, //雪地场景
	SCENE_PLANE,

    SCENE_PK,
}

public enum TUTORIAL_STATE
{
	DISACTIVE = 0,
	PREPARE ,
	DOING ,
	FAILD ,
	FINISH ,
}

public enum VipBuffType
{
	DailyAward,
	CoinAddition,
	PkFree,
	Relive,
	PropExTime,
	IAP_OnlyOne_Extral_Gift,

}


public enum TICKET_TYPE
{
	Cu,
	Ag,
	Au,
}

public enum SLOT_STATE
{
	STAY = 1,
	FAST,
	SLOW,
}
public enum SLOT_ITEM
{
	DASH = 0,
	MONEY_LARGE,
	REVIVE,
	MONEY_SMALL,
	DOUBLE_SOUL,
	DOUBLE_COIN,
	NOTHING,
}


public enum TUTORIAL_MESSAGE
{
	SHOW_TIP_UP = 0,
	SHOW_TIP_LEFT,
	SHOW_TIP_RIGHT,
	HERO_DIE,
	DEATH_DIE,
}

public enum RoleMoveType
{
    None = 0,
    Foward = 1,
    FollowPoint = 2,
}

public enum RoleSkill
{
    ROLE_LIFE = 1,
    ROLE_POWER = 2,
    ROLE_SOUL = 3,
}

public enum RoadSideMonsterType
{
    DRAGON = 0,
    WEREWOLF,
    HEN,
    RABBIT,
	SeaHorse,
	Starfish,
	JellyFish,
	LadyBird,
	/// <summary>
	/// Set to 9 explicitly, leaving 8 without a member after LadyBird at 7; RandomMonster2 is 10.
	/// </summary>
	RandomMonster1 = 9,
	RandomMonster2,
}

public enum StudyItemType
{
    ONE = 1,
    TWO,
    THREE,
    FOUR,
    FIVE,
    SIX,
    SEVEN,
    EIGHT,
    NINE,
    TEN,

    /// <summary>
    /// Explicit values space the groups; APPLE_GREEN and APPLE_RED follow as 101 and 102.
    /// </summary>
    APPLE_GOLDEN = 100,
    APPLE_GREEN,
    APPLE_RED,
    BANARA = 110,
    PEAR = 120,
    CHERRY = 130,
    WATERMELON = 140,
    WATERMELON_HALF = 141,
    PAN = 1001,
    MotherChip = 2000,
    FatherChip,
    XiaoMingChip,
    SugarChip,
    MeiXianChip,
    PanadaChip,

    /// <summary>
    /// Cu, Ag and Au sit at 3000 plus their TICKET_TYPE value, e.g. Ag is 3000 + 1 = 3001.
    /// </summary>
    Cu = 3000,
    Ag,
    Au,

    LANTERN = 4000,
    
    Coin = 10000,
    Gem = 10001
}

public enum Role
{
    Son1 = 1,
    Son2,
    Father,
    Mother,
	Host,
}

public enum ScenesType
{
    Normal = 1,
    Trans,
    Sea,
    Beach,
    Forest,
    Snow
}


public enum SceneType
{
    /// <summary>
    /// Normal and Sea share numbers 1 and 3 with ScenesType, but 2 is Trans there and OutSpace
    /// here.
    /// </summary>
    Normal = 1,
    OutSpace = 2,
    Sea = 3,
}


public enum SkillType
{
	AddLantern = 1,
	Revive,
	ScoreBuff,
	ScoreBuff2,
	CoinBuff,
	MoreTime4Item,
	Anim2Fruit,
	ExCoin,
	SkillNew,
    HealHP,
}


public enum WeaponType
{
	BigHeadWeapon = 0,
	DadWeapon , // 爸爸的
	MumWeapon , //妈妈的
	CottonCandyWeapon, //棉花糖的(女)
	XiaoMingWeapon,  //小明的
	MeiXianWeapon, //美羡的
	IronFaceManWeapon, //铁拳的
	PandaWeapon, //猪猪侠的
    /// <summary>
    /// Each second-set weapon is its first-set value plus 8, e.g. DadWeapon2 is 1 + 8 = 9.
    /// </summary>
    BigHeadWeapon2 = 8,
    DadWeapon2, // 爸爸的
    MumWeapon2, //妈妈的
    CottonCandyWeapon2, //棉花糖的(女)
    XiaoMingWeapon2,  //小明的
    MeiXianWeapon2, //美羡的
    IronFaceManWeapon2, //铁拳的
    PandaWeapon2, //猪猪侠的
}
