using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The property rows of the upgrade panel: each property's level and its value at that level.
/// </summary>
public class PropertyViewManager : MonoBehaviour
{
    [SerializeField]
    private UILabel hpTxt;
    [SerializeField]
    private UILabel attackTxt;

    public void ShowProInfo(int _heroType)
    {
        RoleRunningInfoBase _info = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleRunningInfoObj;
        showProperty(hpTxt, "生命", RolePropertyType.HP, _info.GetPropertyCurLevel(RolePropertyType.HP));
        showProperty(attackTxt, "攻击", RolePropertyType.Attack, _info.GetPropertyCurLevel(RolePropertyType.Attack));
    }

    private void showProperty(UILabel _label, string _name, RolePropertyType _type, int _level)
    {
        _label.SetText(_name + " Lv." + _level + "  " + RolePropertyManager.m_pIns.GetPropertyValue(_type, _level));
    }
}
