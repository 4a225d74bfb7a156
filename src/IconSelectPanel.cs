using UnityEngine;

/// <summary>
/// Head-icon choice for the sign-up: each button's sprite is an icon; a click hands it to
/// RegistPanel and goes back.
/// </summary>
public class IconSelectPanel : BaseWin
{
    [SerializeField]
    private UIButton[] iconBtns;

    private void Awake()
    {
        for (int i = 0; i < iconBtns.Length; i++)
        {
            string _icon = iconBtns[i].normalSprite;
            EventDelegate.Set(iconBtns[i].onClick, () =>
            {
                NetLogic.RegistPanel.m_pIns.SetIcon(_icon);
                UILogic.m_pIns.BringLastPanelIn();
            });
        }
    }
}
