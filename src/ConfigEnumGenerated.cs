using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values fall into blocks from explicit starts: 0 for currencies, 100 for boosts, 2000 for
/// character chips, 3000 for tickets, 4000 for lanterns, 5000 for outfits and 10000 for prizes.
/// Each unnumbered member is one more than the one before it, so IBMoreHP is 101, IPShield is 105
/// and FatherChip is 2001. Adding a member inside a block shifts every later value in that block.
/// </summary>
public enum ChipType{
//*************无. 0开始 表格-枚举/类型名自动生成
  ///<summary>无类型</summary> 
  None = 0,

  ///<summary>金币</summary> 
  [EnumDesc("金币")] 
  Coin,

  ///<summary>棒棒糖</summary> 
  [EnumDesc("棒棒糖")] 
  Gem,

  ///<summary>极限冲刺</summary> 
  [EnumDesc("极限冲刺")] 
  IBDash = 100,

  ///<summary>爱心鼓励</summary> 
  [EnumDesc("爱心鼓励")] 
  IBMoreHP,

  ///<summary>梦想起航</summary> 
  [EnumDesc("梦想起航")] 
  IBPlane,

  ///<summary>火箭推进器</summary> 
  [EnumDesc("火箭推进器")] 
  IPDash,

  ///<summary>恢复糖浆</summary> 
  [EnumDesc("恢复糖浆")] 
  IPHealHP,

  ///<summary>防御护盾</summary> 
  [EnumDesc("防御护盾")] 
  IPShield,

  ///<summary>围裙妈妈碎片</summary> 
  [EnumDesc("围裙妈妈碎片")] 
  MotherChip = 2000,

  ///<summary>小头爸爸碎片</summary> 
  [EnumDesc("小头爸爸碎片")] 
  FatherChip,

  ///<summary>小明碎片</summary> 
  [EnumDesc("小明碎片")] 
  XiaoMingChip,

  ///<summary>棉花糖碎片</summary> 
  [EnumDesc("棉花糖碎片")] 
  SugarChip,

  ///<summary>美仙老师碎片</summary> 
  [EnumDesc("美仙老师碎片")] 
  MeiXianChip,

  ///<summary>熊猫嘟嘟碎片</summary> 
  [EnumDesc("熊猫嘟嘟碎片")] 
  PanadaChip,

  ///<summary>铜奖券</summary> 
  [EnumDesc("铜奖券")] 
  Cu = 3000,

  ///<summary>银奖券</summary> 
  [EnumDesc("银奖券")] 
  Ag,

  ///<summary>金奖券</summary> 
  [EnumDesc("金奖券")] 
  Au,

  ///<summary>灯笼</summary> 
  [EnumDesc("灯笼")] 
  Lantern = 4000,

  ///<summary>大头儿子的新年装</summary> 
  [EnumDesc("大头儿子的新年装")] 
  SonCloth = 5000,

  ///<summary>围裙妈妈的圣诞装</summary> 
  [EnumDesc("围裙妈妈的圣诞装")] 
  MotherCloth,

  ///<summary>小明的舞狮装</summary> 
  [EnumDesc("小明的舞狮装")] 
  XiaoMingCloth,

  ///<summary>棉花糖的新年装</summary> 
  [EnumDesc("棉花糖的新年装")] 
  SuagrCloth,

  ///<summary>熊猫嘟嘟的美羊装</summary> 
  [EnumDesc("熊猫嘟嘟的美羊装")] 
  PandaCloth,

  ///<summary>小头爸爸的功夫装</summary> 
  [EnumDesc("小头爸爸的功夫装")] 
  BHFatherCloth,

  ///<summary>美仙老师的女巫装</summary> 
  [EnumDesc("美仙老师的女巫装")] 
  MeiXianCloth,

  ///<summary>铁面侠的奥特曼装</summary> 
  [EnumDesc("铁面侠的奥特曼装")] 
  IronFaceManCloth,

  ///<summary>索尼游戏机</summary> 
  [EnumDesc("索尼游戏机")] 
  PS4 = 10000,

  ///<summary>苹果6手机</summary> 
  [EnumDesc("苹果6手机")] 
  iPhone6s,

  ///<summary>微软游戏机</summary> 
  [EnumDesc("微软游戏机")] 
  XBoxOne,

  ///<summary>大白玩偶</summary> 
  [EnumDesc("大白玩偶")] 
  Baymax,

  ///<summary>大头儿子一家三口玩偶</summary> 
  [EnumDesc("大头儿子一家三口玩偶")] 
  Family,

  ///<summary>儿童滑板车</summary> 
  [EnumDesc("儿童滑板车")] 
  Scooter,

  ///<summary>飞航时代玩具枪</summary> 
  [EnumDesc("飞航时代玩具枪")] 
  PlayGun,

  ///<summary>萌书包</summary> 
  [EnumDesc("萌书包")] 
  CuteBag,

  ///<summary>魔法少女的神秘礼物</summary> 
  [EnumDesc("魔法少女的神秘礼物")] 
  MagicGift,

  ///<summary>战斗陀螺</summary> 
  [EnumDesc("战斗陀螺")] 
  Auditoys,

  ///<summary>大头儿子图书</summary> 
  [EnumDesc("大头儿子图书")] 
  Book,

  ///<summary>赛尔号飞船</summary> 
  [EnumDesc("赛尔号飞船")] 
  Deformationtoys,

  ///<summary>迪士尼文具套装</summary> 
  [EnumDesc("迪士尼文具套装")] 
  Disney,

  ///<summary>生肖玩偶一套</summary> 
  [EnumDesc("生肖玩偶一套")] 
  Doraemon,

  ///<summary>大头儿子光盘</summary> 
  [EnumDesc("大头儿子光盘")] 
  DVD,

  ///<summary>电动冲锋枪</summary> 
  [EnumDesc("电动冲锋枪")] 
  Gun,

  ///<summary>纯手工小屋</summary> 
  [EnumDesc("纯手工小屋")] 
  Hut,

  ///<summary>轮滑</summary> 
  [EnumDesc("轮滑")] 
  IceSkate,

  ///<summary>变形金刚文具盒</summary> 
  [EnumDesc("变形金刚文具盒")] 
  PencilBox,

  ///<summary>卡通抱枕</summary> 
  [EnumDesc("卡通抱枕")] 
  Pillow,

  ///<summary>儿童文具套装</summary> 
  [EnumDesc("儿童文具套装")] 
  SchoolSuit,

  ///<summary>滑板</summary> 
  [EnumDesc("滑板")] 
  Skate,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// COINLIST_ID_01 to _07 are 1 to 7. Numbering then jumps to 10, so 8 and 9 name no member and
/// COINLIST_ID_26 is 26.
/// </summary>
public enum CoinListID{
//*************无. 0开始 表格-枚举/类型名自动生成
  COINLIST_ID_01 = 1,
  COINLIST_ID_02,
  COINLIST_ID_03,
  COINLIST_ID_04,
  COINLIST_ID_05,
  COINLIST_ID_06,
  COINLIST_ID_07,
  COINLIST_ID_10 = 10,
  COINLIST_ID_11,
  COINLIST_ID_12,
  COINLIST_ID_13,
  COINLIST_ID_14,
  COINLIST_ID_15,
  COINLIST_ID_16,
  COINLIST_ID_17,
  COINLIST_ID_18,
  COINLIST_ID_19,
  COINLIST_ID_20,
  COINLIST_ID_21,
  COINLIST_ID_22,
  COINLIST_ID_23,
  COINLIST_ID_24,
  COINLIST_ID_25,
  COINLIST_ID_26,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// Starts at 1, so the default value 0 names no member.
/// </summary>
public enum CoinListLevel{
//*************无. 0开始 表格-枚举/类型名自动生成
  COIN_ONE = 1,
  COIN_TWO,
  COIN_THREE,
  COIN_FOUR,
  COIN_FIVE,
  COIN_SIX,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum CoinListType{
//*************无. 0开始 表格-枚举/类型名自动生成
  COINLIST_STRAIGHT = 1,
  COINLIST_CURVE,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// Starts at 1, so an uninitialised field holds 0, which is neither Wait nor Sorb.
/// </summary>
public enum CoinState {
//*************无. 0开始 表格-枚举/类型名自动生成
  Coin_Wait = 1,
  Coin_Sorb = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}

public enum ConfigBossType{
//*************无. 0开始 表格-枚举/类型名自动生成
  A = 1,
  B,
  C,
  D,
  BOSS_BALD = 1,
  BOSS_BEAR = 2,
  BOSS_MARS = 3,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// PRD is 0, so a field left at its default selects PRD.
/// </summary>
public enum DB_ENV{
  PRD = 0,
  DEV = 1,
  DBE_SANDBOX = DEV,
}


public enum DEATH_APPEAR_STATUS{
//*************无. 0开始 表格-枚举/类型名自动生成
  FAR_AWAY = 0,
  NEED_APPEAR = 1,
  APPEARING = 2,
  RUNNING_AWAY = 3,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum DEATH_TYPE{
//*************无. 0开始 表格-枚举/类型名自动生成
  BURN = 0,
  MONSTER = 1,
  BLOCK = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum DRIVE_TYPE{
//*************无. 0开始 表格-枚举/类型名自动生成
  NONE = 0,
  ONCE = 1,
  TIMES = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum DecelerateType{
//*************无. 0开始 表格-枚举/类型名自动生成
  Decelerate1 = 1,
  Decelerate2,
  Decelerate3,
  Decelerate4,
  Decelerate5,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// None is 0, and the rest run 1 to 13 in declaration order, ending at Lottery = 13.
/// </summary>
public enum DetailRewardType {
//*************无. 0开始 表格-枚举/类型名自动生成
  None = 0,
  BigBigBigCoin,
  BigBigCoin,
  BigCoin,
  Coin,
  BigBigBigGem,
  BigBigGem,
  BigGem,
  Gem,
  CPDash,
  CPMagnet,
  CPHealHP,
  CPPlane,
  Lottery,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// The values match CoinState one for one, but the two are separate types and need an explicit
/// cast.
/// </summary>
public enum DropCoinState {
//*************无. 0开始 表格-枚举/类型名自动生成
  Coin_Wait = 1,
  Coin_Sorb = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum DropGemState {
//*************无. 0开始 表格-枚举/类型名自动生成
  Gem_Wait = 1,
  Gem_Sorb = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum DropItemState {
//*************无. 0开始 表格-枚举/类型名自动生成
  Item_Wait = 1,
  Item_Sorb = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// Every value is explicit and contiguous from 0 to 58. New entries need the next unused number.
/// </summary>
public enum EFFECT_TYPE{
//*************无. 0开始 表格-枚举/类型名自动生成
  EFFECT_BASE = 0,
  EFFECT_BLOOD = 1,
  EFFECT_PICK = 2,
  EFFECT_HIT = 3,
  EFFECT_REVIVE = 4,
  EFFECT_DEATH_HURT = 5,
  EFFECT_DEATH_DIE = 6,
  EFFECT_MAGICIAN_FIRE = 7,
  EFFECT_MAGICIAN_ICE = 8,
  EFFECT_MAGICIAN_HOLY = 9,
  EFFECT_DOOR_BROKEN = 10,
  EFFECT_GET_COIN = 11,
  EFFECT_HIT_MONSTER = 12,
  EFFECT_HIT_OBSTACLE = 13,
  EFFECT_HIT_BOSS = 14,
  EFFECT_SHIELD = 15,
  EFFECT_HEALHP = 16,
  EFFECT_JUMPSHOE = 17,
  EFFECT_JUMPSHOE_ALWAYS = 18,
  EFFECT_GET_ITEM = 19,
  EFFECT_GET_FRUIT = 20,
  EFFECT_HIT_CAR = 21,
  EFFECT_PAPERPLANE_TAKEOFF = 22,
  EFFECT_PAPERPLANE_INAIR = 23,
  EFFECT_PAPERPLANE_LAND = 24,
  EFFECT_SETTLE = 25,
  EFFECT_SETTLE_SMALL = 26,
  EFFECT_MYSTERIOUSBOX = 27,
  EFFECT_ROLELEVELUP = 28,
  EFFECT_ROLELEVELUP2 = 29,
  EFFECT_LOTTORY = 30,
  EFFECT_MULTIPLE1 = 31,
  EFFECT_MULTIPLE2 = 32,
  EFFECT_MULTIPLE3 = 33,
  EFFECT_DAILY = 34,
  EFFECT_BOSS_BEATTACK = 35,
  EFFECT_BOSS_DIE = 36,
  EFFECT_BOSS_DROPDIEREWARD = 37,
  EFFECT_BOSS_DROPNORMALREWARD = 38,
  EFFECT_BOSS_SKILLDODGE = 39,
  EFFECT_BOSS_SKILLHURT = 40,
  EFFECT_BOMB_EXPLODE = 41,
  EFFECT_BOMB_BEHIT = 42,

  EFFECT_INTO_DOOR = 43,
  EFFECT_POWERUP = 44,
  EFFECT_CRASHOBSTACLE = 45,
  EFFECT_QINZI = 46,
  EFFECT_PKDASH = 47,
  EFFECT_PKHP = 48,
  EFFECT_MAGIC = 49,
  EFFECT_CASHENERGUO = 50,


  EFFECT_LIGHTBEFORE = 51,
  EFFECT_LIGHTAFTER = 52,
  EFFECT_LIGHTONHEAD = 53,
  EFFECT_MUDFINISH = 54,
  EFFECT_JUREN = 55,
  EFFECT_BOSSCOIN = 56,

  EFFECT_LEVELUP3 = 57,
  EFFECT_SKILLREVIVE = 58,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// With params, callers may pass any number of strings, including none, so the handler sees an
/// empty array rather than null when no strings are given.
/// </summary>
public delegate void EventResult (params string[] strs);

public delegate void EventResultNoParam ();

public delegate void EventResultWithPayItem (PayItem payItem);

public delegate void EventResultWithPayItemResult (PayItem payItem, bool success);

public delegate void EventResultWithServerInfo (ServerInfo info);

/// <summary>
/// Reports which share target was used along with the result text.
/// </summary>
public delegate void EventResultWithShare (Platform platform, string result);

public enum FourOptions{
//*************无. 0开始 表格-枚举/类型名自动生成
  A = 1,
  B,
  C,
  D,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// UNKNOW is 0 and is the default value.
/// </summary>
public enum Gender {
  UNKNOW,
  MALE,
  FEMALE,
}


/// <summary>
/// Backed by uint, so a raw value must be converted to uint, not int, before a cast to this enum.
/// </summary>
public enum HERO_STATE : uint{
  //*************无. 0开始 表格-枚举/类型名自动生成
  UNLOCK = 0,
  ACTIVE = 1,
  EQUIP = 2,
  LOCK = UNLOCK,
  UNUNLOCK = UNLOCK,
  //*************无. 20结尾 表格-枚举/类型名自动生成
}


public interface I360SDKLayout {
  void SwitchIn360Mode (bool _beIn360Mode);
}


public interface IActivityView {

  void OnActivityPreStart (System.TimeSpan _countDown);

  void OnActivityStart ();

  void OnActivityPreFinish (System.TimeSpan _countDown);

  void OnActivityFinish ();

  void OnActivityChangeEvent (string _content, System.DateTime _startTime, System.DateTime _finishTime);

}
public interface IBossAILogic{
  
  void LogicInfoInit();
  
  void StartTutorialHunting();
  
  void FnishTutorialHunting();
  
  void HeroTurningMsg( ROLE_ACTION inTurnAction );
  
  void ProcessBeAttackMsg( int inDamage );
  
  void CallUpdate();
  
  void BeAttack(int inDamage);

  void DropRewards(REWARD_TYPE type);
}


public interface IBossRewardLogic {
  
  Transform Trans{get;set;}
  
  void DropRewards(REWARD_TYPE type);
  
}
/// <summary>
/// Declared without a modifier, so it is internal to its assembly. Every getter takes the value to
/// return when the key is absent.
/// </summary>
interface IDataSaveLoad {

  void SetInt (string _key, int _value);

  int GetInt (string _key, int _defaultValue);

  void SetString (string _key, string _value);

  string GetString (string _key, string _defaultValue);

  void SetFloat (string _key, float _value);

  float GetFloat (string _key, float _defaultValue);

  bool HasKey (string _key);

  void DeleteKey (string _key);

  void DeleteAll ();

}

public interface IObstacle{
  
  ObstacleType ObstacleType{get;set;}

  Vector3 Pos {get;set;}

  
}
	
/// <summary>
/// The constraint makes every key type S also be a T, so S must be T itself or derive from it.
/// </summary>
public interface IPoolManager<S,T>where S : T
{
  
  void AddRegist(S _keyType,T _valueType);

  void RemoveRegist(S _keyType,T _valueType);

  /// <summary>
  /// Each key holds a list of cached values rather than a single instance.
  /// </summary>
  IDictionary<S,IList<T>> CachePool{get;set;}
  
  T Get(S _key);
  
  void Cache(S _key,T _value);
  

}

public interface IRoadSideMonster{
  
  RoadSideMonsterType RoadSideMonsterType{get;set;}

  Vector3 Pos {get;set;}

  MonsterAIType AIType {get;set;}
  
}
/// <summary>
/// Keys are typed S, the same constraint as the pool, and each key maps to exactly one view.
/// </summary>
public interface IViewManager<S,T> where S : T
{
	void AddRegist(IView<T> _view);

	void RemoveRegist(IView<T> _view);

  IDictionary<S, IView<T>> Pool{get;set;}

}

public interface IView<T> 
{
	T Model{get;set;}

}
public enum JewelState {
//*************无. 0开始 表格-枚举/类型名自动生成
  Jewel_Wait = 1,
  Jewel_Sorb = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum LANGUAGE_TYPE {
  ENGLISH = 0,
  CHINESE = 1,
}


public enum LanTernOptionItems{
//*************无. 0开始 表格-枚举/类型名自动生成
  NewClothes = 0,
  SpringFestivalGift = 1,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// Values are explicit, 0 to 13. Item kinds that share names with ChipType use different numbers
/// here.
/// </summary>
public enum LotteryItemType{
//*************无. 0开始 表格-枚举/类型名自动生成
  None = 0,
  ScoreAdd = 1,
  CoinAdd = 2,
  Revive = 3,
  Gem = 4,
  SmallCoin = 5,
  BigCoin = 6,
  Again = 7,
  IBPlane = 8,
  IBDash = 9,
  IBMoreHP = 10,
  IPDash = 11,
  IPShield = 12,
  IPHealHP = 13,
//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// SLOT_BEGINNING is 4, the last value, so numeric order does not match the order the states are
/// named for.
/// </summary>
public enum MACHINE_STATE {
//*************无. 0开始 表格-枚举/类型名自动生成
  SLOT_STOP = 0,	
  SLOT_SPIN,
  SLOT_SLOW,
  SLOT_DISPLAY,
  SLOT_BEGINNING,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum MagicBoxType {
//*************无. 0开始 表格-枚举/类型名自动生成
  MBScore = 1,
  MBCoin = 2,
  MBHurt = 3,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum MonsterAIType {
//*************无. 0开始 表格-枚举/类型名自动生成
  STAND = 1,
  WALK = 2,
  CORSSROAD = 3,
  WALKBACK = 4,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum MonsterState {
//*************无. 0开始 表格-枚举/类型名自动生成
  ALIVE = 1,
  DEAD = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum MudTrpType {
//*************无. 0开始 表格-枚举/类型名自动生成
  MudTrp1 = 1,
  MudTrp2,
  MudTrp3,
  MudTrp4,
  MudTrp5,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum ObstacleType {
//*************无. 0开始 表格-枚举/类型名自动生成
  STILL_CAR = 0,
  MOVING_CAR = 1,
  BRIDGE = 2,
  FLOVER_BED = 3,
  SPILING_SHORT = 4,
  SPILING_LONG = 5,
  INDICATORBOARD = 6,
  SEAOBSTACLE1 = 7,
  SEAOBSTACLE2 = 8,
  SEAOBSTACLE3 = 9,
  SEAOBSTACLE4 = 10,
  SEAOBSTACLE5 = 11,
  SEAOBSTACLE6 = 12,
  SEAOBSTACLE7 = 13,
  /// <summary>
  /// From here on values are implicit and continue from SEAOBSTACLE7 = 13. BRIDGE_LONG is 14 and
  /// INDICATOR ends at 25, so inserting a member shifts every later one.
  /// </summary>
  BRIDGE_LONG,
  BRIDGE_SEA,
  SPILING_SHORT_STATIC,
  SPILING_LONG_STATIC,
  NEWSTILL_CAR,
  NEWMOVING_CAR,
  BRIDGE_SEA_LONG,
  QIAOQIAOBAN,
  TUTENG,
  FLOWERSTILL_CAR,
  FLOWERMOVING_CAR,

  INDICATOR,
  Obstacle_Archeddoor,
  Obstacle_Qiaoqiaoban = QIAOQIAOBAN,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum OptionItem{
//*************无. 0开始 表格-枚举/类型名自动生成
  Prop = 0,
  Gold = 1,
  Candy = 2,
  Package = 3,
  
//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum OrnamentID{
//*************无. 0开始 表格-枚举/类型名自动生成
  ORNAMENT_01 = 1,
  ORNAMENT_02 = 2,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum PANEL_FOLD_STATE{
//*************无. 0开始 表格-枚举/类型名自动生成
  FOLD = 1,
  UNFOLD = 2,
	
//*************无. 20结尾 表格-枚举/类型名自动生成
}


/// <summary>
/// Values are explicit and contiguous, 0 to 32.
/// </summary>
public enum PANEL_NAME{
//*************无. 0开始 表格-枚举/类型名自动生成
  INIT_PANEL = 0,
  MAIN_PANEL = 1,
  PAUSE_PANEL = 2,
  OPTIONS_PANEL = 3,
  DAILYLOG_PANEL = 4,
  FINISH_PANEL = 5,
  CHARACTER_PANEL = 6,
  POWERUPS_PANEL = 7,
  UPGRADE_PANEL = 8,
  ITEMBEGIN_PANEL = 9,
  LOTTERY_PANEL = 10,
  QUESTION_PANEL = 11,
  QINZI_PANEL = 12,
  QINZIRESULT_PANEL = 13,
  RANK_PANEL = 14,
  PKENTERANCEPANEL = 15,
  PKTREEVIEWPANEL = 16,
  PKCONTRASTPANEL = 17,
  PKCHAMPIONPANEL = 18,
  PKLOSEORGIVEUPPANEL = 19,
  MAIL_PANEL = 20,
  MAILDETAIL_PANEL = 21,
  LANTERNSHOPPANEL = 22,
  REGIST_PANEL = 23,
  ICONSELECT_PANEL = 24,
  RANKLST_PANEL = 25,
  RANKDETAIL_PANEL = 26,
  RANKUP_PANEL = 27,
  PKLOTTERY_PANEL = 28,
  PKDETAIL_PANEL = 29,
  VIPSYSTEM_PANEL = 30,
  CURRANKRULE_PANEL = 31,
  ACTIVITYCENTER_PANEL = 32,
  
//*************无. 20结尾 表格-枚举/类型名自动生成
}


public enum PAY_CHANNEL{
  //*************无. 0开始 表格-枚举/类型名自动生成
  PC_GOOGLE = 0,
  PC_APPLE = 1,
  PC_THREENET = 2,
  //*************无. 20结尾 表格-枚举/类型名自动生成
}

public enum PKEND_TYPE{
//*************无. 0开始 表格-枚举/类型名自动生成
  PlayerDeath = 1,
  NPCDeath = 2,
  PlayerReachEnd = 3,
  NPCReachEnd = 4,
//*************无. 20结尾 表格-枚举/类型名自动生成
}


public enum PKNPCType {
  //*************无. 0开始 表格-枚举/类型名自动生成
  Role1 = 1,
  Role2 = 2,
  Role3 = 3,
  Role4 = 4,
  Role5 = 5,
  Role6 = 6,
  Role7 = 7,
  Role8 = 8,
  //*************无. 20结尾 表格-枚举/类型名自动生成
}


/// <summary>
/// RealDead is 6 and is separate from Dead = 4, so checks for Dead do not cover it.
/// </summary>
public enum PKStatus {
  //*************无. 0开始 表格-枚举/类型名自动生成
  Running = 1,
  Dashing = 2,
  BeAttack = 3,
  Dead = 4,
  Revive = 5,

  RealDead = 6,
  //*************无. 20结尾 表格-枚举/类型名自动生成
}


public enum PROP_TYPE{
//*************无. 0开始 表格-枚举/类型名自动生成
  DOUBLE_COIN = 0,
  DOUBLE_SOUL = 1,
  BOOST_AHEAD = 2,
//*************无. 20结尾 表格-枚举/类型名自动生成
}


public enum PayType {
//*************无. 0开始 表格-枚举/类型名自动生成
  Test = 0,
  Item1 = 1,
  Item2 = 2,
  Item3 = 3,
  Item4 = 4,
  Item5 = 5,
  Item6 = 6,
  Item7 = 7,
  Item8 = 8,
  Item9 = 9,
  Item10 = 10,
  Item11 = 11,
  Item12 = 12,
  Item13 = 13,
  Item14 = 14,
  Item15 = 15,
  Item22 = 16,
  Item23 = 17,
  BuyGem5 = Item23,
  BuyGem6 = Item23,
  /// <summary>
  /// Names and values do not run together here. Item22 is 16, Item23 is 17 and Item16 is 100, so
  /// code that maps pay items must match by value, not by the digits in the name.
  /// </summary>
  Item16 = 100,
  Item17 = 101,
  Item18 = 102,
  Item19 = 200,
  Item20 = 201,
  Item21 = 202,
  Item30 = 230,
  Item31 = 231,
  Item32 = 232,
  Item33 = 233,
  
//*************无. 20结尾 表格-枚举/类型名自动生成

}
/// <summary>
/// SINA to YIXIN_CIRCLE take 0 to 10 implicitly, TWITTER is set to 12, and 11 names no member.
/// Inserting before YIXIN_CIRCLE would push it to 11 without touching the explicit values.
/// </summary>
public enum Platform{

  SINA,

  WEIXIN,

  WEIXIN_CIRCLE,

  QQ,

  QZONE,

  RENREN,

  DOUBAN,

  LAIWANG,

  LAIWANG_CIRCLE,

  YIXIN,

  YIXIN_CIRCLE,

  TWITTER = 12,

  INSTAGRAM = 13,

  SMS = 14,

  EMAIL = 15,

  TENCENT_WEIBO = 16

}


/// <summary>
/// None is 0. The rest are explicit, 1 to 9.
/// </summary>
public enum ProgressType{
//*************无. 0开始 表格-枚举/类型名自动生成
  None = 0,
  BPaperPlane = 1,
  BDash = 2,
  PShield = 3,
  CPJump = 4,
  CPMagnet = 5,
  CPPaperPlane = 6,
  Dash = 7,
  Titan = 8,
  Lightning = 9,
//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum QinZiGameTarget {
//*************无. 0开始 表格-枚举/类型名自动生成
  HIGHERSCORE = 1,
  MORECOINS = 2,
  MOREFRUIT = 3,
  MOREMONSTER = 4,
  MORENUMBER = 5,
//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum QinZiState {
  REGULATION = 1,
  GOAL,
  RESULT,
}


public enum QuestionState{
//*************无. 0开始 表格-枚举/类型名自动生成
  REGULATION = 1,
  ANSWER,
  FINISH,

//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// HitReward is 0 and DeathReward is 2. In RewardType, DeathReward is 1, so a cast between the two
/// enums does not keep the meaning.
/// </summary>
public enum REWARD_TYPE {
  HitReward = 0,
  SmallReward = 1,
  DeathReward = 2,
}


public enum ROLE_ACTION{
//*************无. 0开始 表格-枚举/类型名自动生成
  ACTION_NONE = 0,
  ACTION_JUMP = 1,
  ACTION_TURN_LEFT = 2,
  ACTION_TURN_RIGHT = 3,
  ACTION_ATTACK = 4,
  ACTION_MOVE_LEFT = 5,
  ACTION_MOVE_RIGHT = 6,
  ACTION_DOWN = 7,
  
  //*************无. 20结尾 表格-枚举/类型名自动生成
}


/// <summary>
/// LEFT is 0, MIDDLE 1 and RIGHT 2, so the values run in lane order from left to right.
/// </summary>
public enum ROW_TYPE{
//*************无. 0开始 表格-枚举/类型名自动生成
  LEFT = 0,	
  MIDDLE,
  RIGHT,
//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// Starts at 1, so default(RewardType) is 0 and names no member.
/// </summary>
public enum RewardType {
//*************无. 0开始 表格-枚举/类型名自动生成
  DeathReward = 1,
  FallReward = 2,
  ExReward = 3,
  CommonReward = 4,
//*************无. 20结尾 表格-枚举/类型名自动生成

}


public enum RoadCurveType {
//*************无. 0开始 表格-枚举/类型名自动生成
  None = 0,
  Normal = 1,
//*************无. 20结尾 表格-枚举/类型名自动生成

}


/// <summary>
/// Values follow declaration order, not difficulty. ROAD_TUTORIAL is 4 and ROAD_VERYHARD is 5, so
/// comparing by value does not rank hardness.
/// </summary>
public enum RoadHardLevel{
//*************无. 0开始 表格-枚举/类型名自动生成
  ROAD_SIMPLE = 1,
  ROAD_NORMAL,
  ROAD_HARD,
  ROAD_TUTORIAL,
  ROAD_VERYHARD
//*************无. 20结尾 表格-枚举/类型名自动生成
}
