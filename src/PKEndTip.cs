/*
 * Shows the end-of-match popup for a PK race. ShowPKGameOver picks a message and a win or lose
 * result from the end type and the current theme, then shows the popup and plays its scale tween.
 * An opponent death is a win under any theme. Under theme 1, whoever reaches the end first wins.
 * Under any other theme, the two players' counts for that theme decide, and a tie goes to whoever
 * finished first. changePopShow plays the result sound and shows the matching figure, and
 * Invoke_PKGameOverOK hands control to the main panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class PKEndTip:MonoBehaviour
{
    #region Instance Filed
    [SerializeField]
    TweenScale gameOverTween;
    [SerializeField]
    UILabel gameOverDesc;

    [SerializeField]
    GameObject playerWin;
    [SerializeField]
    GameObject playerDef;

    /// <summary>
    /// Built lazily on first use. Maps a theme ID to a function that returns (player value,
    /// opponent value) for the given opponent.
    /// </summary>
    IDictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>> map;
    /// <summary>
    /// Theme ID to the phrase placed into the result text. It has keys 2 to 5 only.
    /// </summary>
    IDictionary<int, string> descMap=new Dictionary<int, string>()
    { 
        {2,"拾取的金币"},
        {3,"拾取的水果"},
        {4,"拾取的数字"},
        {5,"击飞的动物"},
    };
    #endregion

    #region Instance Method
    /// <summary>
    /// Sets music volume to 0.25, then plays the result sound and shows exactly one of the two
    /// figures.
    /// </summary>
    void changePopShow(bool _win)
    {
        GameRunningData.m_pIns.UpdateMusicVolume(0.25f);
        if (_win)
        {
            SoundController.m_pIns.PlaySoundByName("PK_Win");
            playerWin.SetActive(true);
            playerDef.SetActive(false);

            // The effect fires now, and Invoke runs it again by method name at 1 s and 2 s, so
            // renaming playSpecialEffect would silently stop the delayed bursts.
            playSpecialEffect();
            Invoke("playSpecialEffect", 1.0f);
            Invoke("playSpecialEffect", 2.0f);
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("PK_Lose");
            playerWin.SetActive(false);
            playerDef.SetActive(true);
        }
    }
    /// <summary>
    /// Each burst is parented under the description label, 258 units above it, and is destroyed
    /// after 0.8 s, before the next burst one second later.
    /// </summary>
    void playSpecialEffect()
    {
        GameObject go = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
        go.transform.parent = gameOverDesc.transform;
        go.transform.localPosition=new Vector3(0,258,-2);
        SoundController.m_pIns.PlaySoundByName("FireWork");
        Destroy(go, 0.8f);
    }

    public void ShowPKGameOver(PKEND_TYPE _type)
    {
        // Checked before the theme, so an opponent death wins whatever the theme.
        if (_type == PKEND_TYPE.NPCDeath)
        {
            gameOverDesc.SetText("对手的血量已经降为0，\n无法继续比赛");
            changePopShow(true);
        }
        else if (PKRunningLogic.m_pIns.ThemeID == 1)
        {
            if (_type == PKEND_TYPE.PlayerReachEnd)
            {
                gameOverDesc.SetText("你已经到达终点了！");
                changePopShow(true);
            }
            else if (_type == PKEND_TYPE.NPCReachEnd)
            {
                gameOverDesc.SetText("对方已经到达终点了！\nΣ( ° △ °|||)︴");
                changePopShow(false);
            }
        }
        else
        {
            // Built only once; later calls reuse the same delegates, which read live values each
            // time they run.
            if (map == null)
            {
                map = new Dictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>>()
                {
                    {1,
                        _npc=>new KeyValuePair<int,int>((int)FinishPanelLogic.m_pIns.TotalDistance,(int)_npc.CurStatisticsInfo.Length)
                    },
                     {2,
                        _npc=>new KeyValuePair<int,int>(FinishPanelLogic.m_pIns.TotalCoin,_npc.CurStatisticsInfo.Gold)
                    },
                     {3,
                        _npc=>new KeyValuePair<int,int>(StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),StudyItemTool.GetCollectedFruitNum(_npc.CurCollectionInfo.CollectionMap))
                    },
                     {4,
                        _npc=>new KeyValuePair<int,int>(StudyItemTool.GetCollectedNumerNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),StudyItemTool.GetCollectedNumerNum(_npc.CurCollectionInfo.CollectionMap))
                    },
                     {5,
                        _npc=>new KeyValuePair<int,int>(FinishPanelLogic.m_pIns.TotalMonster,_npc.CurStatisticsInfo.MonsterKill)
                    },

                };
            }

            // The opponent is looked up by the current NPC type.
            PKCurNPC pkNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
            // Example: under theme 2 with the player at 30 coins and the opponent at 25, pair is
            // (30, 25). A theme ID missing from map, or from descMap below, throws
            // KeyNotFoundException.
            KeyValuePair<int, int> pair = map[PKRunningLogic.m_pIns.ThemeID](pkNPC);
            int playerDis = pair.Key;
            int NPCDis = pair.Value;
            string tipDesc = descMap[PKRunningLogic.m_pIns.ThemeID];

            // Finishing first only breaks ties. For example, the player reaching the end with 20
            // against 25 still loses.
            if (_type == PKEND_TYPE.PlayerReachEnd)
            {
                if (playerDis == NPCDis)
                {
                    gameOverDesc.SetText("虽然对手" + tipDesc + "和你一样，\n但是你先到达终点，所以你赢了！");
                    changePopShow(true);
                }
                else if (playerDis > NPCDis)
                {
                    gameOverDesc.SetText("你已经到达终点了！\n而且你" + tipDesc + "比对手多！");
                    changePopShow(true);
                }
                else
                {
                    gameOverDesc.SetText("你已经到达终点了！\n但是你" + tipDesc + "比对手少！");
                    changePopShow(false);
                }
            }
            else if (_type == PKEND_TYPE.NPCReachEnd)
            {
                // The opponent finishing first still loses if the player's count is higher, for
                // example 30 against 25.
                if (playerDis == NPCDis)
                {
                    gameOverDesc.SetText("虽然你" + tipDesc + "和对手一样，\n但是对手先到达终点，所以你输了！");
                    changePopShow(false);
                }
                else if (playerDis > NPCDis)
                {
                    gameOverDesc.SetText("对手已经到达终点了！\n但是对手" + tipDesc + "比你少！");
                    changePopShow(true);
                }
                else
                {
                    gameOverDesc.SetText("对手已经到达终点了！\n而且对手" + tipDesc + "比你多！");
                    changePopShow(false);
                }
            }
        }

        // Runs for every end type, after the text and figures are set, even when no branch above
        // matched.
        gameObject.SetActive(true);
        gameOverTween.PlayForward();
    }

    /// <summary>
    /// Notifies the main panel before hiding the popup.
    /// </summary>
    public void Invoke_PKGameOverOK()
    {
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
        gameObject.SetActive(false);
    }
    #endregion
}
