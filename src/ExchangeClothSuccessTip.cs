/*
 * Shows a popup after a role's outfit is obtained and hides it when closed. The icon sprite comes
 * from the static ConfigMap, and the title and effect text come from ChangeSuitManager's suit
 * config, looked up by hero type and suit index. InitAndShow therefore needs the hero type to be a
 * key in ConfigMap and in SuitCharacterPanel's RoleNameMap, and needs "heroType_index" to be a key
 * in SuitConfigInfoMap. The close button also refreshes the rank detail panel's buttons when that
 * panel is the current one.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class ExchangeClothSuccessTip : MonoBehaviour
{
    [SerializeField]
    private UISprite roleClothIcon;
    [SerializeField]
    private UILabel suitNameTxt;
    [SerializeField]
    private UILabel suitTitleTxt;
    [SerializeField]
    private UILabel suitDescTxt;
    [SerializeField]
    private UILabel descTxt;
    [SerializeField]
    private UIAtlas addAtlas2;

    /// <summary>
    /// Per-hero suit display data. The three-argument constructor derives the suit name from the
    /// hero's suit type through EnumTool.GetDesc, while the four-argument constructor takes the
    /// name as given.
    /// </summary>
    public struct RoleSuitInfo
    {
        public int HeroType;                        //角色索引
        public string HeroSuitName;                 //角色套装的名字
        public string HeroSuitDesc;                 //角色套装的效果
        public string SuitIconName;                 //角色套装的Icon的名字
        public RoleSuitInfo(int _roleType, string _suitDesc, string _suitIconName)
        {
            HeroType = _roleType;
            HeroSuitName = EnumTool.GetDesc(Singleton<ChangeSuitManager>.Instance.GetSuitTypeByRoleType(_roleType));
            HeroSuitDesc = _suitDesc;
            SuitIconName = _suitIconName;
        }
        public RoleSuitInfo(int _roleType, string _suitName, string _suitDesc, string _suitIconName)
        {
            HeroType = _roleType;
            HeroSuitName = _suitName;
            HeroSuitDesc = _suitDesc;
            SuitIconName = _suitIconName;
        }
    }
    /// <summary>
    /// Built once when the class is first used. Every entry uses the three-argument constructor, so
    /// building the table calls Singleton&lt;ChangeSuitManager&gt;.Instance once per entry. Each
    /// key equals the HeroType stored in its value.
    /// </summary>
    public static IDictionary<int, RoleSuitInfo> ConfigMap = new Dictionary<int, RoleSuitInfo>()
    {
        {HeroType.BHSon,new RoleSuitInfo(HeroType.BHSon,"奔跑50米自动回血1点","Role_Datou")},
        {HeroType.BHFather,new RoleSuitInfo(HeroType.BHFather,"奔跑50米自动回血1点","Role_Dad")},
        {HeroType.BHMother,new RoleSuitInfo(HeroType.BHMother,"血量为0后自动复活并回血50%","Role_Mum")},
        {HeroType.Sugar,new RoleSuitInfo(HeroType.Sugar,"奔跑50米自动回血1点","Role_Mianhuatang")},
        {HeroType.XiaoMing,new RoleSuitInfo(HeroType.XiaoMing,"无尽模式中获得的灯笼数增加20%","Role_Xiaoming")},
        {HeroType.MeiXian,new RoleSuitInfo(HeroType.MeiXian,"血量为0后自动复活并回血50%","Role_Meixian")},
        {HeroType.IronFaceMan,new RoleSuitInfo(HeroType.IronFaceMan,"大奖赛模式中结算时分数增加100%","Role_Tiemian")},
        {HeroType.Panada,new RoleSuitInfo(HeroType.Panada,"无尽模式中每次开局免费飞行1次","Role_Dudu")}
    };
    //初始化
    public void InitAndShow(int _heroType, int _index)
    {
        gameObject.SetActive(true);
        // The key joins hero type and index with an underscore, so hero 3 with index 2 looks up
        // "3_2". A key that is not present throws KeyNotFoundException.
        SuitInfo curSuitInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_heroType + "_" + _index];
        string iconName = ConfigMap[_heroType].SuitIconName;
        // Index 3 uses a variant sprite named after the base icon with " New" appended, so
        // "Role_Dad" becomes "Role_Dad New".
        if (_index == 3)
            iconName += " New";
        roleClothIcon.SetSpriteDynamicMax(addAtlas2, iconName, 130);
        suitNameTxt.SetText(SuitCharacterPanel.m_pInstance.RoleNameMap[_heroType] + "的" + curSuitInfo.Name);
        // Every "X" in the effect template is replaced by the configured value, and "!" is
        // appended. A template containing "X%" with value 20 becomes "20%...!".
        suitDescTxt.SetText(curSuitInfo.SpecialEffStr.Replace("X", curSuitInfo.ConfigValue.ToString()) + "!");
        suitTitleTxt.SetText("服装特殊效果：");
        descTxt.SetText("快去穿上美美的新衣服吧！");
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_CloseGetClothesSuccessPanel()
    {
        // The rank detail panel's buttons are refreshed only when that panel is the current panel,
        // and this happens before the tip closes.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            Panel.RankDetailPanel.m_pIns.RefreshBtnShow();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
        Close();
    }
}
