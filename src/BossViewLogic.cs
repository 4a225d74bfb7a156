using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The boss part of the run's screen: the icons of the bosses to come with the distance to the next
/// one, the boss's health bar, and the tip shown when a boss runs away. It also names the effects a
/// dying boss or chest monster plays.
/// </summary>
public class BossViewLogic : MonoBehaviour
{
    public static BossViewLogic m_pIns = null;

    public EFFECT_TYPE DieEffectType = EFFECT_TYPE.EFFECT_BOSS_DIE;
    public EFFECT_TYPE DropDieRewardEffectType = EFFECT_TYPE.EFFECT_BOSS_DROPDIEREWARD;

    /// <summary>
    /// One icon for each boss, in the order they come.
    /// </summary>
    public List<GameObject> BossIconLst;
    public UILabel DistanceLabel;

    public GameObject HPRoot;
    public UISprite HPSprite;

    public GameObject RunAwayTipAnimObj;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        HideAllBossIcon();
        HideHP();
        RunAwayTipAnimObj.SetActive(false);
    }

    public void HideAllBossIcon()
    {
        for (int i = 0; i < BossIconLst.Count; i++)
        {
            BossIconLst[i].SetActive(false);
        }
        DistanceLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the icon of the boss of level _level (1 for the first) and the metres left before it
    /// comes.
    /// </summary>
    public void ShowBossDistance(int _level, int _distance)
    {
        for (int i = 0; i < BossIconLst.Count; i++)
        {
            BossIconLst[i].SetActive(i == _level - 1);
        }
        DistanceLabel.gameObject.SetActive(true);
        DistanceLabel.SetText(_distance + "m");
    }

    public void ShowHP(int _curHP, int _maxHP)
    {
        HPRoot.SetActive(true);
        HPSprite.SetValue((float)_curHP / _maxHP);
    }

    public void HideHP()
    {
        HPRoot.SetActive(false);
    }
}
