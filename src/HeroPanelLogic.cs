/*
 * Registers the most recently awakened instance as m_pIns and forwards activate and unlock
 * requests, by role type, to GameRunningData.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class HeroPanelLogic : MonoBehaviour {
    public int CurRoleType;
    public static HeroPanelLogic m_pIns = null;
	
	private void Awake()
	{
        m_pIns = this;
	}

    public void Invoke_HeroSkillPanel()
    {
    }

    public void Invoke_HeroItemPanel()
    {
    }

    public void Invoke_ActiveHero(int _curRoleType)
    {
        GameRunningData.m_pIns.ActiveHero(_curRoleType);
    }

    public void Invoke_UnlockHero(int _curRoleType)
    {
        GameRunningData.m_pIns.UnlockHero(_curRoleType);
    }

    void Start()
    {
        init();
    }

    void init()
    {

    }
}
