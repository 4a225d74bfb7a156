/*
 * End-of-round comparison between the player and the PK NPC. The score pair comes from a lazily
 * built table keyed by the running ThemeID, and the winner is decided, with special rules for
 * deaths and ties. Both result items are filled, matching sounds and animations play, and
 * fireworks appear on a win or the replay cost on a loss. Invoke_Continue and
 * Invoke_RestartThisTurn act on the playerWin and againCost values left by InitShow, so InitShow
 * must run first.
 */
using UIExtension;

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class PKContrastPanelLogic : BaseWin 
{
    public static PKContrastPanelLogic m_pIns = null;

    public GameObject AgainBtn;
    public UISprite AgainCostIcon;
    public UILabel AgainCostTxt;

    bool playerWin;

    public ContrastItem PlayerItem;
    public ContrastItem NPCItem;
	
	public Animation PKContrastAnim1;

    void Awake()
    {
        m_pIns = this;
    }

    private CurrencyTypeValuePair againCost;

    /// <summary>
    /// Maps ThemeID to a function that returns (player score, NPC score): 1 distance, 2 coins, 3
    /// fruit, 4 numbers, 5 monster kills. Any other ThemeID throws on lookup.
    /// </summary>
    private IDictionary<int,Func<PKCurNPC,KeyValuePair<int,int>>> map;

    public void InitShow(PKEND_TYPE _endType)
    {
        if(null == map)
        {
            map = new Dictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>>()
            {
                {
                    1,
                    (_npc)=>
                    {
                        return new KeyValuePair<int,int>((int)FinishPanelLogic.m_pIns.TotalDistance,(int)_npc.CurStatisticsInfo.Length);
                    }
                },
                {
                    2,
                    (_npc)=>
                    {
                        return new KeyValuePair<int,int>((int)FinishPanelLogic.m_pIns.TotalCoin,(int)_npc.CurStatisticsInfo.Gold);
                    }
                },
                {
                    3,
                    (_npc)=>
                    {
                        return new KeyValuePair<int,int>((int)StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),(int)StudyItemTool.GetCollectedFruitNum(_npc.CurCollectionInfo.CollectionMap));
                    }
                },
                {
                    4,
                    (_npc)=>
                    {
                        return new KeyValuePair<int,int>((int)StudyItemTool.GetCollectedNumerNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),(int)StudyItemTool.GetCollectedNumerNum(_npc.CurCollectionInfo.CollectionMap));
                    }
                },
                {
                    5,
                    (_npc)=>
                    {
                            return new KeyValuePair<int,int>((int)FinishPanelLogic.m_pIns.TotalMonster,(int)_npc.CurStatisticsInfo.MonsterKill);
                    }
                }
            };
        }

        bool _draw = false;

        PKCurNPC _curNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
        KeyValuePair<int, int> _winLoseKVP = map[PKRunningLogic.m_pIns.ThemeID](_curNPC);
        int _playerScore = _winLoseKVP.Key;
        int _npcScore = _winLoseKVP.Value;

        // When DeathIsDefeat is set and the round ended in a death, the survivor wins whatever the
        // scores are, and the last Init argument marks this case.
        if (PKLogic.m_pIns.DeathIsDefeat && (_endType == PKEND_TYPE.PlayerDeath || _endType == PKEND_TYPE.NPCDeath))
        {
            playerWin = _endType == PKEND_TYPE.NPCDeath;
            PlayerItem.Init(playerWin, _playerScore, GameRunningData.m_pIns.CurHeroType, _draw, true);
            NPCItem.Init(!playerWin, _npcScore, (int)PKLogic.m_pIns.NPCType, _draw, true);
        }
        else
        {
            // A tie on any theme but distance is rescored by distance and flagged as a draw; a tie
            // on distance itself is not rescored.
            if (_playerScore == _npcScore && PKRunningLogic.m_pIns.ThemeID != 1)
            {
                _winLoseKVP = map[1](_curNPC);
                _draw = true;

                _playerScore = _winLoseKVP.Key;
                _npcScore = _winLoseKVP.Value;
            }
            // >= hands any remaining tie to the player; for example 500 vs 500 metres is a player
            // win.
            playerWin = _playerScore >= _npcScore;

            PlayerItem.Init(playerWin, _playerScore, GameRunningData.m_pIns.CurHeroType, _draw, false);
            NPCItem.Init(!playerWin, _npcScore, (int)PKLogic.m_pIns.NPCType, _draw, false);
        }

        if (playerWin)
        {
            PKLogic.m_pIns.PKHistoryInfo.FinishPK(true);
        }

        int _npcType = (int)PKLogic.m_pIns.NPCType;
        // Both role and NPC types are 1-based, so they are shifted to 0-based for the result
        // panel. Equal types are passed as a flag.
        int _roleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].RoleType;

        QinZiResultPanelLogic.m_pIns.QinZiShowModel(_roleType - 1, _npcType - 1);
        if (playerWin)
        {
            QinZiResultPanelLogic.m_pIns.PlaySound(true, _roleType - 1, _roleType == _npcType);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(true, _npcType - 1, _roleType == _npcType);
        }
        else
        {
            // The int overload of Random.Range excludes its maximum, so this picks "Failure1" or
            // "Failure2".
            int _num = UnityEngine.Random.Range(1, 3);
            RoleRunLogic.m_pIns.PlayHeroSound("Failure" + _num);
            QinZiResultPanelLogic.m_pIns.PlaySound(false, _npcType - 1, _roleType == _npcType);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(false, _roleType - 1, _roleType == _npcType);
        }
        
        showPKWinEffect(playerWin);

        AgainBtn.SetActive(!playerWin);

        if (!playerWin)
        {
            // againCost is refreshed only after a loss; Invoke_RestartThisTurn charges whatever
            // value was stored last.
            againCost = PKLogic.m_pIns.GetReplayCostFee(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID);

            string _iconName = IconTool.GetIconName(againCost.CurrencyType);
            AgainCostIcon.spriteName = _iconName;
            // The candy icon is drawn 31 wide, every other currency icon 40.
            AgainCostIcon.width = (_iconName == "Icon_Candy" ? 31 : 40);

            ExMethod.SetText(AgainCostTxt, againCost.CurrencyValue.ToString());
        }

        PKContrastAnim1.Play();
		
		// A win in turn 3 sends a room-specific event, with models other than 1 to 3 falling to
		// the University name.
		if(playerWin && PKRunningLogic.m_pIns.TurnID == 3)
		{
			int _room = PKRunningLogic.m_pIns.CurModelID;
			if(_room == 1)
			{
				CollectInfoManager.instance.PKEvent("Child_Second");
			}
			else if(_room == 2)
			{
				CollectInfoManager.instance.PKEvent("Primary_Second");
			}
			else if(_room == 3)
			{
				CollectInfoManager.instance.PKEvent("Senior_Second");
			}
			else
			{
				CollectInfoManager.instance.PKEvent("University_Second");
			}
		}
    }

    #region Event Handler

    public void Invoke_Continue()
    {
        QinZiResultPanelLogic.m_pIns.ResetPoss();
        if (playerWin)
        {
            // Turns count down; winning turn 1 leaves TurnID 0, so PKGameSet is skipped and the
            // tree view is built with true.
            PKRunningLogic.m_pIns.TurnID--;
            PKLogic.m_pIns.NPCReset(true);

            if(PKRunningLogic.m_pIns.TurnID >= 1)
            {
                RoleControl.m_pIns.PKGameSet();
            }

            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");

            PKTreeViewPanelLogic.m_pIns.Init(PKRunningLogic.m_pIns.TurnID == 0);

            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);

            SoundController.m_pIns.PlaySoundByName("Button");
        }
        else
        {
            // On a loss, the lose panel gets the current turn's awards with both flag values, plus
            // the model's turn-1 award list.
            string[] _winAwards = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, false);
            string[] _rankAwards = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, true);
            string[] _intimacyAward = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, 1, true);
            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel");
            PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(true, _winAwards, _rankAwards, _intimacyAward);
            UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
        }
    }

    public void Invoke_RestartThisTurn()
    {
        // With too little currency the handler logs, plays the button sound and returns without
        // charging.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(againCost))
        {
            MyDebug.LogError("Currency Not Enough To Pay Play Again");
            SoundController.m_pIns.PlaySoundByName("Button");
            return;
        }

        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(againCost);
        SoundController.m_pIns.PlaySoundByName("GetProp");

        QinZiResultPanelLogic.m_pIns.ResetPoss();

        // Resets the NPC and the tree view, then opens the character panel and pushes the tree
        // view onto the panel stack.
        PKLogic.m_pIns.NPCReset(true);
        PKTreeViewPanelLogic.m_pIns.Init(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
    }

    #endregion

    private void showPKWinEffect(bool _isUp)
    {
        if (_isUp)
        {
            // StartCoroutine runs each coroutine up to its first yield, so each one adds 0.8 to
            // the shared waitTime before the next starts. The five effects therefore fire at 0.8,
            // 1.6, 2.4, 3.2 and 4.0 seconds, and waitTime is reset to 0 after the fifth so the
            // next win starts over.
            for (int i = 1; i <= effectNumber; i++)
            {
                StartCoroutine(createPKWinEffect(EffectPositionMap.GetValueByKey(i), _isUp));
                if (i == effectNumber)
                {
                    waitTime = 0f;
                }
            }
        }

    }

    /// <summary>
    /// The five offsets in EffectPositionMap are read by key 1 to effectNumber, so both must stay
    /// in step.
    /// </summary>
    private static int effectNumber = 5;
    private float waitTime = 0f;
    private static IDictionary<int, Vector3> EffectPositionMap = new Dictionary<int, Vector3>
    {
        {1, new Vector3(0f,248f,0f)},
        {2, new Vector3(-146f,189f,0f)},
        {3, new Vector3(79f,318f,0f)},
        {4, new Vector3(-140f,318f,0f)},
        {5, new Vector3(180f,150f,0f)}
    };

    /// <summary>
    /// Each effect is parented to this panel, placed at the panel's local position plus the offset,
    /// dropped 335 lower when _isUp is false, and destroyed after 1.5 seconds.
    /// </summary>
    IEnumerator createPKWinEffect(Vector3 _pos, bool _isUp)
    {
        waitTime = waitTime + 800 * 0.001f;
        yield return new WaitForSeconds(waitTime);
        GameObject eff = null;
        eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
        eff.transform.parent = this.transform;
        if (_isUp)
        {
            eff.transform.localPosition = this.transform.localPosition + _pos;
        }
        else
        {
            eff.transform.localPosition = this.transform.localPosition + _pos + new Vector3(0f, -335f, 0f);
        }
        SoundController.m_pIns.PlaySoundByName("FireWork");
        GameObject.Destroy(eff, 1.5f);
    }
    IEnumerator EffectWait()
    {
        yield return new WaitForSeconds(0.8f);
    }
}
