/*
 * Shows one mail's title and content, sizes a trigger collider to the content label, and binds the
 * close button to a method the caller names.
 */
using UnityEngine;

public class MailDetailPanel : BaseWin
{
    #region Static Instance
    public static MailDetailPanel m_pIns = null;
    #endregion

    [SerializeField]
    private UILabel titleTxt;
    [SerializeField]
    private UILabel contentTxt;
    private BoxCollider contentCollider;
    [SerializeField]
    private UIButton closeBtn;
    [SerializeField]
    private UIPanel uiPanel;

    private void Awake()
    {
        m_pIns = this;
    }

    public void Bind(Mail _mailInfo, MonoBehaviour _target, string _method)
    {
        // Resets the clip offset and position on every Bind, so each mail starts from the same
        // place.
        uiPanel.clipOffset = new Vector2(0, 2);
        uiPanel.transform.localPosition = new Vector3(-2, 9, 0);

        titleTxt.SetText(_mailInfo.Title);
        contentTxt.SetText(_mailInfo.Content);
        if (null == contentCollider)
        {
            contentCollider = contentTxt.gameObject.AddComponent<BoxCollider>();
            contentCollider.isTrigger = true;
        }
        contentCollider.size = new Vector3(contentTxt.width, contentTxt.height, 0f);
        // With a 300×120 label the center is (150, -60). -height >> 1 is an arithmetic shift, so
        // an odd height of 121 gives -61.
        contentCollider.center = new Vector3((contentTxt.width >> 1), (-contentTxt.height >> 1), 0f);

        // Clearing first leaves only this caller's handler on the button.
        closeBtn.onClick.Clear();
        closeBtn.onClick.Add(new EventDelegate(_target, _method));
        uiPanel.gameObject.SetActive(false);
        uiPanel.gameObject.SetActive(true);
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
        MailViewManager.m_pIns.RefreshShow();
    }
}
