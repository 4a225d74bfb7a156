/*
 * Maps each chip type to an atlas, a sprite name and one size limit per display context, and
 * applies them to a sprite on request. The table is built on the first SetSprite call from the
 * atlases assigned in the inspector. Each context picks its own size field, and every context
 * except ALONE goes through SetSpriteDynamicMax. Two more helpers set the fixed mail and gift box
 * sprites from addAtlas2, with sizes chosen by the caller's context.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailAwardIconTools : MonoBehaviour
{
    #region Static Instance
    public static MailAwardIconTools m_pIns = null;
    #endregion

    /// <summary>
    /// The atlases are copied into the table when it is first built, so assigning these fields
    /// afterwards does not change existing entries.
    /// </summary>
    [SerializeField]
    private UIAtlas mainAtlas;
    [SerializeField]
    private UIAtlas itemAtlas;
    [SerializeField]
    private UIAtlas tutorialAtlas;
    [SerializeField]
    private UIAtlas addAtlas2;
    [SerializeField]
    private UIAtlas addAtlas3;
    [SerializeField]
    private UIAtlas addAtlas4;
    [SerializeField]
    private UIAtlas otherAtlas;
    [SerializeField]
    private UIAtlas characterAtlas;


    /// <summary>
    /// Public and built on first use. If something assigns it before the first SetSprite call, that
    /// table is used as is and no default entries are added.
    /// </summary>
    public IDictionary<ChipType, IconStruct> IconSettingMap;

    /// <summary>
    /// Display settings for one chip type; each size field serves one ATTACHICON_TYPE branch of
    /// SetSprite.
    /// </summary>
    public struct IconStruct
    {
        public ChipType AttachType;
        public UIAtlas Atlas;
        public string SpriteName;
        /// <summary>
        /// MaxSizeWhenMain serves MAIN, MaxSizeWhenAlone serves ALONE, PKLotterySize serves
        /// PK_SLOT, LotteryTipSize serves PK_AWARD, and MaxSizeWhenAttach serves any other context.
        /// </summary>
        public int MaxSizeWhenMain;
        public int MaxSizeWhenAlone;
        public int MaxSizeWhenAttach;
        public int PKLotterySize;
        public int LotteryTipSize;

        /// <summary>
        /// Argument order matches the field order: type, atlas, sprite name, then the main, alone,
        /// attach, PK slot and lottery tip sizes.
        /// </summary>
        public IconStruct(ChipType _type, UIAtlas _atlas, string _spriteName, int _mainSize, int _aloneSize, int _attachSize, int _pkLotterySize, int _lotteryTipSize)
        {
            this.AttachType = _type;
            this.Atlas = _atlas;
            this.SpriteName = _spriteName;
            this.MaxSizeWhenMain = _mainSize;
            this.MaxSizeWhenAlone = _aloneSize;
            this.MaxSizeWhenAttach = _attachSize;
            this.PKLotterySize = _pkLotterySize;
            this.LotteryTipSize = _lotteryTipSize;
        }
    }
    /// <summary>
    /// Registers the instance that AttachIconItem and MailAwardItem reach through m_pIns.
    /// </summary>
    private void Awake()
    {
        m_pIns = this;
    }
    /// <summary>
    /// 设置邮件按钮上那个小icon的观感
    /// </summary>
    /// <param name="_sprite"></param>
    /// <param name="_type"></param>
    /// <param name="_iconType"></param>
    public void SetSprite(ref UISprite _sprite, ChipType _type, ATTACHICON_TYPE _iconType)
    {
        // Built once; every later call reuses the same table.
        if (IconSettingMap == null)
        {
            // Each row reads type, atlas, sprite, main, alone, attach, PK slot, tip. For PS4 that
            // is addAtlas4 with 70 on the main button, 169 alone, 106 attached, 160 in a PK slot
            // and 180 in the award tip. The key and AttachType repeat the same chip type and must
            // stay equal. None uses the label sprite, with 70 when attached and 0 in every other
            // context.
            IconSettingMap = new Dictionary<ChipType, IconStruct>()
            {
                // 主按钮上功能
                {  ChipType.Coin,new IconStruct(ChipType.Coin,mainAtlas,"ICON_Gold",70,80,45,70,80)},
                {  ChipType.Gem,new IconStruct(ChipType.Gem,mainAtlas,"Icon_Candy",70,65,45,70,65)},
                {  ChipType.IBDash,new IconStruct(ChipType.IBDash,itemAtlas,"ICON_Pusher",70,100,45,70,100)},
                {  ChipType.IBMoreHP,new IconStruct(ChipType.IBMoreHP,itemAtlas,"ICON_Encourage",70,100,45,70,100)},
                {  ChipType.IBPlane,new IconStruct(ChipType.IBPlane,itemAtlas,"ICON_Start running",70,100,45,70,100)},
                {  ChipType.IPDash,new IconStruct(ChipType.IPDash,itemAtlas,"ICON_Jet rocket",70,100,45,70,100)},
                {  ChipType.IPHealHP,new IconStruct(ChipType.IPHealHP,itemAtlas,"ICON_Bottle",70,100,45,70,100)},
                {  ChipType.IPShield,new IconStruct(ChipType.IPShield,itemAtlas,"ICON_Protection cover",70,100,45,70,100)},

                // 预答碎片
                {  ChipType.PanadaChip,new IconStruct(ChipType.PanadaChip,tutorialAtlas,"Fragment_Panda",70,105,45,70,105)},
                {  ChipType.SugarChip,new IconStruct(ChipType.SugarChip,tutorialAtlas,"Fragment_Mianhuatang",70,105,45,70,105)},
                {  ChipType.XiaoMingChip,new IconStruct(ChipType.XiaoMingChip,tutorialAtlas,"Fragment_Xiaoming",70,105,45,70,105)},
                {  ChipType.MotherChip,new IconStruct(ChipType.MotherChip,tutorialAtlas,"Fragment_Mum",70,105,45,70,105)},
                {  ChipType.FatherChip,new IconStruct(ChipType.FatherChip,tutorialAtlas,"Fragment_Dad",70,105,45,70,105)},
                {  ChipType.MeiXianChip,new IconStruct(ChipType.MeiXianChip,tutorialAtlas,"Fragment_Meixian",70,105,45,70,105)},

                // 换灯笼
                {  ChipType.Lantern,new IconStruct(ChipType.Lantern,addAtlas2,"Icon_Lantern",70,65,45,70,65)},

                // 大卡通皮肤
                {  ChipType.SonCloth,new IconStruct(ChipType.SonCloth,tutorialAtlas,"Reward_Datou",105,105,45,128,105)},
                {  ChipType.MotherCloth,new IconStruct(ChipType.MotherCloth,tutorialAtlas,"Reward_Mama",105,105,45,128,105)},
                {  ChipType.XiaoMingCloth,new IconStruct(ChipType.XiaoMingCloth,tutorialAtlas,"Reward_Xiaoming",105,105,45,128,105)},
                {  ChipType.SuagrCloth,new IconStruct(ChipType.SuagrCloth,tutorialAtlas,"Reward_Mianhuatang",105,105,45,128,105)},
                {  ChipType.PandaCloth,new IconStruct(ChipType.PandaCloth,tutorialAtlas,"Reward_Dudu",105,105,45,128,105)},
                {  ChipType.BHFatherCloth,new IconStruct(ChipType.BHFatherCloth,tutorialAtlas,"Reward_Baba",105,105,45,128,105)},
                {  ChipType.MeiXianCloth,new IconStruct(ChipType.MeiXianCloth,tutorialAtlas,"Reward_Meixian",105,105,45,128,105)},
                {  ChipType.IronFaceManCloth,new IconStruct(ChipType.IronFaceManCloth,tutorialAtlas,"Reward_Tiemianxia",105,105,45,128,105)},

                // 金币消耗道具第一栏
                {  ChipType.Cu,new IconStruct(ChipType.Cu,addAtlas3,"Icon_Copper",70,105,45,70,105)},
                {  ChipType.Ag,new IconStruct(ChipType.Ag,addAtlas3,"Icon_Silver",70,105,45,70,105)},
                {  ChipType.Au,new IconStruct(ChipType.Au,addAtlas3,"Icon_Gold",70,105,45,70,105)},

                {  ChipType.PS4,new IconStruct(ChipType.PS4,addAtlas4,"Reward_Ps4",70,169,106,160,180)},
                {  ChipType.iPhone6s,new IconStruct(ChipType.iPhone6s,addAtlas4,"Reward_Iphone6s",70,169,106,160,180)},
                {  ChipType.XBoxOne,new IconStruct(ChipType.XBoxOne,addAtlas4,"Reward_Xbox one",70,169,106,160,180)},
                {  ChipType.Baymax,new IconStruct(ChipType.Baymax,addAtlas4,"Reward_Dabai",70,169,106,160,180)},

                // 金币消耗道具第二栏
                {  ChipType.Family,new IconStruct(ChipType.Family,addAtlas2,"Icon_One",70,169,106,160,180)},
                {  ChipType.Scooter,new IconStruct(ChipType.Scooter,addAtlas2,"Icon_Two",70,169,106,160,180)},
                {  ChipType.PlayGun,new IconStruct(ChipType.PlayGun,addAtlas2,"Icon_Three",70,169,106,160,180)},
                {  ChipType.CuteBag,new IconStruct(ChipType.CuteBag,addAtlas2,"Icon_Four",70,169,106,160,180)},
                {  ChipType.MagicGift,new IconStruct(ChipType.MagicGift,addAtlas2,"Icon_Five",70,169,106,160,180)},

                {  ChipType.Auditoys,new IconStruct(ChipType.Auditoys,addAtlas3,"Reward_Audi toys",70,169,106,160,180)},
                {  ChipType.Book,new IconStruct(ChipType.Book,addAtlas3,"Reward_Book",70,169,106,160,180)},
                {  ChipType.Deformationtoys,new IconStruct(ChipType.Deformationtoys,addAtlas3,"Reward_Deformation toys",70,169,106,160,180)},
                {  ChipType.Disney,new IconStruct(ChipType.Disney,addAtlas3,"Reward_Disney",70,169,106,160,180)},
                {  ChipType.Doraemon,new IconStruct(ChipType.Doraemon,addAtlas3,"Reward_Doraemon",70,169,106,160,180)},
                {  ChipType.DVD,new IconStruct(ChipType.DVD,characterAtlas,"Reward_DVD",70,169,106,160,180)},
                {  ChipType.Gun,new IconStruct(ChipType.Gun,characterAtlas,"Reward_gun",70,169,106,160,180)},
                {  ChipType.Hut,new IconStruct(ChipType.Hut,characterAtlas,"Reward_Hut",70,169,106,160,180)},
                {  ChipType.IceSkate,new IconStruct(ChipType.IceSkate,characterAtlas,"Reward_ice skates",70,169,106,160,180)},
                {  ChipType.PencilBox,new IconStruct(ChipType.PencilBox,characterAtlas,"Reward_pencil box",70,169,106,160,180)},
                {  ChipType.Pillow,new IconStruct(ChipType.Pillow,characterAtlas,"Reward_Pillow",70,169,106,160,180)},
                {  ChipType.SchoolSuit,new IconStruct(ChipType.SchoolSuit,characterAtlas,"Reward_School suit",70,169,106,160,180)},
                {  ChipType.Skate,new IconStruct(ChipType.Skate,characterAtlas,"Reward_Skate",70,169,106,160,180)},
            {  ChipType.None,new IconStruct(ChipType.None,otherAtlas,"ICON_Label",0,0,70,0,0)},
            };
        }

        // The context picks the size. A Coin shown ALONE gets 80 through SetSpriteDynamicMin,
        // while on the main button it gets 70 through SetSpriteDynamicMax. A chip type missing
        // from the table makes the indexer throw KeyNotFoundException. The sprite is passed by
        // ref, but only its members are used and the reference is not replaced.
        if (_iconType == ATTACHICON_TYPE.MAIN)
            _sprite.SetSpriteDynamicMax(IconSettingMap[_type].Atlas, IconSettingMap[_type].SpriteName, IconSettingMap[_type].MaxSizeWhenMain);
        else if (_iconType == ATTACHICON_TYPE.ALONE)
            _sprite.SetSpriteDynamicMin(IconSettingMap[_type].Atlas, IconSettingMap[_type].SpriteName, IconSettingMap[_type].MaxSizeWhenAlone);
        else if (_iconType == ATTACHICON_TYPE.PK_SLOT)
        {
            // PK slots use PKLotterySize, so cloth rewards get 128 here against 105 on the main
            // button.
            _sprite.SetSpriteDynamicMax(IconSettingMap[_type].Atlas, IconSettingMap[_type].SpriteName, IconSettingMap[_type].PKLotterySize);
        }
        else if (_iconType == ATTACHICON_TYPE.PK_AWARD)
            _sprite.SetSpriteDynamicMax(IconSettingMap[_type].Atlas, IconSettingMap[_type].SpriteName, IconSettingMap[_type].LotteryTipSize);
        else
            _sprite.SetSpriteDynamicMax(IconSettingMap[_type].Atlas, IconSettingMap[_type].SpriteName, IconSettingMap[_type].MaxSizeWhenAttach);
    }
    /// <summary>
    /// 设置邮件图标的观感
    /// </summary>
    /// <param name="_icon"></param>
    public void ShowMailIcon(ref UISprite _icon)
    {
        // The mail icon always uses a limit of 75, whatever the context.
        _icon.SetSpriteDynamicMax(addAtlas2, "Icon_mailbox", 75);
    }
    public void ShowBoxIcon(ref UISprite _icon, ATTACHICON_TYPE _type = ATTACHICON_TYPE.PK_SLOT)
    {
        // A gift box is limited to 70 in a PK slot and 100 in any other context; PK_SLOT is also
        // the default.
        _icon.SetSpriteDynamicMax(addAtlas2, "Icon_Gift box1", _type == ATTACHICON_TYPE.PK_SLOT ? 70 : 100);
    }
}
