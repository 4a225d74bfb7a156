/*
 * Applies suit skills during a run: one revive that restores a percentage set in config, and a
 * heal of 1 HP each time the distance passes another multiple of mi. Reset restores both counters
 * and, when a heal buff is active, reloads mi from the current hero's suit 2 config.
 */
using UnityEngine;
using GameLogicNew;

public class SuitSkillLogic : MonoBehaviour
{
    public static SuitSkillLogic m_pIns = null;

    private int reviveCounts = 1;

    private int lastHeal = 0;
	
	private int mi = 1; //扣*米

    void Awake()
    {
        m_pIns = this;
    }

    public bool UseSuitReviveSkill()
    {
        if (reviveCounts > 0)
        {
            MainPanelLogic.m_pIns.PlayReviveAnim();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();
            // ConfigValue is a percentage, e.g. 30 revives with 0.3.
            GameUIController.m_pIns.Revive(Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[GameRunningData.m_pIns.CurHeroType + "_" + 2].ConfigValue * .01f);
            reviveCounts--;
            return true;
        }
        return false;
    }

    public void UseSuitHealHPSkill(int _length)
    {
		// Integer division: with mi 50, lengths 100 to 149 give 2, so one heal happens when 2
		// first exceeds lastHeal.
		int _curHeal = _length/mi;
        if (lastHeal < _curHeal)
        {
            lastHeal = _curHeal;
            RoleRunLogic.m_pIns.HealHP(1);
        }
    }

    public void Reset()
    {
        reviveCounts = 1;
        lastHeal = 0;
		// Without the buff, mi keeps its previous value.
		if(GameRunningData.m_pIns.HasHealHPBuff())
		{
			mi = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[GameRunningData.m_pIns.CurHeroType + "_" + 2].ConfigValue;
		}
    }
}
