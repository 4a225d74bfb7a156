/*
 * Signs the player up and then carries on to where they were headed. InitTitle sets the title and
 * the follow-up panel, clears the name and reapplies the kept icon. Invoke_Regist checks the
 * trimmed name, shows the waiting animation and sends the request. Both server callbacks clear the
 * in-flight flag and hide the animation. On success the account is stored, this panel closes and
 * the follow-up action runs.
 */
using UnityEngine;

namespace NetLogic
{
    /// <summary>
    /// The account sign-up panel: a name and a head icon are sent to the server, whose answer
    /// "Regist|{uid,name}" fills UserAccount; then the panel that asked for the account opens.
    /// </summary>
    public class RegistPanel : BaseWin
    {
        public static RegistPanel m_pIns = null;

        [SerializeField]
        private UILabel titleTxt;
        [SerializeField]
        private UIInput nameInput;
        [SerializeField]
        private UISprite iconSprite;

        private PANEL_NAME nextPanel;
        /// <summary>
        /// The icon persists across InitTitle calls, so a reopened panel keeps the last choice.
        /// </summary>
        private string icon = "Head_Son";
        private bool bInRegist = false;

        private void Awake()
        {
            m_pIns = this;
        }

        /// <summary>
        /// _nextPanel opens once the account is made (PKENTERANCEPANEL or RANKLST_PANEL).
        /// </summary>
        public void InitTitle(string _title, PANEL_NAME _nextPanel)
        {
            titleTxt.SetText(_title);
            nextPanel = _nextPanel;
            nameInput.value = string.Empty;
            SetIcon(icon);
        }

        public void SetIcon(string _icon)
        {
            icon = _icon;
            iconSprite.spriteName = _icon;
        }

        public void Invoke_SelectIcon()
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.ICONSELECT_PANEL, "IconSelectPanel");
            UILogic.m_pIns.BringIn(PANEL_NAME.ICONSELECT_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.REGIST_PANEL);
            SoundController.m_pIns.PlaySoundByName("Button");
        }

        public void Invoke_Regist()
        {
            string _name = nameInput.value.Trim();
            // A name of only spaces trims to empty, so nothing is sent.
            if (_name.Equals(string.Empty))
            {
                PopPackageLogic.m_pIns.ShowRequestFail("请输入您的昵称！");
                return;
            }
            // A second press while the request is out is ignored.
            if (bInRegist) return;

            // Set before the request goes out; both callbacks reset it.
            bInRegist = true;
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);
            Singleton<ServerLogic>.Instance.Regist(_name, icon, onRegistSuccess, onRegistFail);
            SoundController.m_pIns.PlaySoundByName("Button");
        }

        private void onRegistSuccess(string _param)
        {
            bInRegist = false;
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
            // Takes the text after the first '|' as JSON and stores the icon field as it is now.
            LitJson.JsonData _json = LitJson.JsonMapper.ToObject(_param.Split('|')[1]);
            UserAccount.Instance.Regist(_json["uid"].ToString(), _json["name"].ToString(), icon);

            // Returns to the previous panel first; a nextPanel other than the two shown only does
            // this.
            UILogic.m_pIns.BringLastPanelIn();
            if (nextPanel == PANEL_NAME.PKENTERANCEPANEL)
            {
                InitPanelLogic.m_pIns.Invoke_ShowPK();
            }
            else if (nextPanel == PANEL_NAME.RANKLST_PANEL)
            {
                InitPanelLogic.m_pIns.Invoke_EnterRankModel();
            }
        }

        private void onRegistFail(string _err)
        {
            // Clearing the flag lets the player press register again after a failure.
            bInRegist = false;
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
            PopPackageLogic.m_pIns.ShowRequestFail("注册失败，请稍后重试！");
        }

        public void Invoke_Return()
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }
}
