/*
 * Owns two mail popups, the receive-all result and the delete-all-read confirmation. It registers
 * both with PopPackageLogic in Awake and exposes show setters and button handlers for them.
 */
using UnityEngine;

public class MailPopTip : MonoBehaviour
{
    [SerializeField]
    private GameObject receiveAllAwardPop;//接收邮件全部列表中的奖励提示框
    [SerializeField]
    private GameObject deleteAllReadPop;//删除邮件全部已读的提示框

    void Awake()
    {
        // PopPackageLogic.m_pIns must already exist when this Awake runs.
        PopPackageLogic.m_pIns.RegistTip(receiveAllAwardPop);
        PopPackageLogic.m_pIns.RegistTip(deleteAllReadPop);
    }

    public void Invoke_CancleDeleteAllCheckedMail()
    {
        MailViewManager.m_pIns.RefreshShow();
        SoundController.m_pIns.PlaySoundByName("Button");
        deleteAllReadPop.SetActive(false);
    }

    public void Invoke_ConfirmDeleteAllCheckedMail()
    {
        // The same handler is passed for both callbacks, so whichever one MailManager invokes, the
        // mail list is refreshed, a click plays and the delete popup hides.
        Singleton<MailManager>.Instance.DeleteAllCheckedMail(Invoke_CancleDeleteAllCheckedMail, Invoke_CancleDeleteAllCheckedMail);
    }

    public void Invoke_CloseAcceptAllSuccessPop()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        receiveAllAwardPop.SetActive(false);
    }

    public void SetReceiveTipShow(bool _state)
    {
        receiveAllAwardPop.SetActive(_state);
    }

    public void SetDeleteTipShow(bool _state)
    {
        deleteAllReadPop.SetActive(_state);
    }
}
