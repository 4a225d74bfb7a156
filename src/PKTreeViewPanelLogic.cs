using System.Collections.Generic;
using UnityEngine;

namespace UIExtension
{
    /// <summary>
    /// The knockout tree of the tournament being played: the room, the rival of every turn, the
    /// turns won, the turn to play with its theme, and the champion once the final is won.
    /// </summary>
    public class PKTreeViewPanelLogic : BaseWin
    {
        public static PKTreeViewPanelLogic m_pIns = null;

        /// <summary> Per turn, index 0 for the first round (turn 4). </summary>
        public UISprite[] RivalIcon;
        public GameObject[] TurnWinObj;
        public GameObject[] CurTurnObj;

        public UISprite PlayerIcon;
        public UILabel RoomTxt;
        public UILabel ThemeTxt;
        public GameObject ChampionObj;

        private static readonly string[] roomNameArr = { "幼儿园运动会", "小学运动会", "中学体育考试", "大学体能测试" };

        private static readonly IDictionary<int, string> themeDescMap = new Dictionary<int, string>()
        {
            { 1, "比谁跑得远" },
            { 2, "比谁拾取的金币多" },
            { 3, "比谁拾取的水果多" },
            { 4, "比谁拾取的数字多" },
            { 5, "比谁击飞的动物多" },
        };

        private bool isChampion;

        void Awake()
        {
            m_pIns = this;
        }

        public void Init(bool _isChampion)
        {
            isChampion = _isChampion;
            int _curTurn = PKRunningLogic.m_pIns.TurnID;
            for (int t = 1; t <= PKLogic.MAX_TURN; t++)
            {
                int i = PKLogic.MAX_TURN - t;
                RivalIcon[i].spriteName = IconTool.GetRoleIconName((int)PKLogic.m_pIns.PKHistoryInfo.HistoryMap[t].NPCType);
                // The turns before the one to play have been won.
                TurnWinObj[i].SetActive(t > _curTurn);
                CurTurnObj[i].SetActive(t == _curTurn);
            }

            PlayerIcon.spriteName = IconTool.GetRoleIconName(GameRunningData.m_pIns.CurHeroType);
            RoomTxt.SetText(roomNameArr[PKRunningLogic.m_pIns.CurModelID - 1]);
            ThemeTxt.SetText(_isChampion ? "恭喜你获得冠军！" : "本轮比赛：" + themeDescMap[PKRunningLogic.m_pIns.ThemeID]);
            ChampionObj.SetActive(_isChampion);
        }

        /// <summary>
        /// On to the champion's awards, or to choosing the hero for the next race.
        /// </summary>
        public void Invoke_Continue()
        {
            SoundController.m_pIns.PlaySoundByName("Button");
            if (isChampion)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCHAMPIONPANEL, "PKChampionPanel");
                UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
                PKChampingPanel.m_pIns.InitShow();
                return;
            }
            UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
        }

        public void Invoke_Return()
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }
}
