using UnityEngine;

namespace Panel
{
    /// <summary>
    /// A grand-prix player's detail: the hero and suit of the best run on the model stage, with the
    /// way to unlock that hero or buy that suit when the player lacks it.
    /// </summary>
    public class RankDetailPanel : BaseWin
    {
        public static RankDetailPanel m_pIns = null;

        [SerializeField]
        private UILabel nameTxt;
        [SerializeField]
        private UILabel rankTxt;
        [SerializeField]
        private UILabel scoreTxt;
        [SerializeField]
        private GameObject unlockRoleBtn;
        [SerializeField]
        private GameObject buySuitBtn;

        private RankItem curItem;
        private int curSuit;

        private void Awake()
        {
            m_pIns = this;
        }

        public void Show(RankItem _item)
        {
            curItem = _item;
            curSuit = int.Parse(_item.Decorate);
            nameTxt.SetText(_item.Name);
            rankTxt.SetText("第" + _item.Rank + "名");
            scoreTxt.SetText(_item.Score);
            CharacterManager.m_pIns.ShowHeroDetailInfoModel(_item.Hero, _item.IsMaxLevel, _item.Decorate);
            RefreshBtnShow();
        }

        public bool IsXiaoMing()
        {
            return curItem.Hero == GameLogicNew.RoleLogicNew.HeroType.XiaoMing;
        }

        /// <summary>
        /// After a purchase: unlock while the hero is locked, else buy while its suit is not owned.
        /// </summary>
        public void RefreshBtnShow()
        {
            bool _heroLocked = GameRunningData.m_pIns.LoadedHeroInfoMap[curItem.Hero].RoleRunningInfoObj.HeroState == HERO_STATE.LOCK;
            unlockRoleBtn.SetActive(_heroLocked);
            buySuitBtn.SetActive(!_heroLocked && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(curItem.Hero, curSuit));
        }

        public void Invoke_UnlockRole()
        {
            UnLockCharacterWin.m_pInstance.OnEnter(curItem.Hero);
        }

        public void Invoke_BuySuit()
        {
            SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(curItem.Hero, curSuit);
        }

        public void Invoke_Return()
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }
}
