/*
 * Builds a high-score share popup. A bit mask decides which share buttons appear, and the enabled
 * buttons are packed left to right in one row. One role icon is shown, and a title variant is
 * picked from the mode and record flags. The share buttons only forward to GameUIController.
 */
using UnityEngine;
using Panel;

public class HighScoreShareTip : MonoBehaviour
{
    [SerializeField]
    private GameObject[] shareBtnArr;
    [SerializeField]
    private GameObject[] sharePanelRoleIconArr;
    [SerializeField]
    private GameObject[] titleShareParObj;
    [SerializeField]
    private UILabel highScoreTxt;

    [SerializeField]
    private GameObject qzADObj;

    /// <summary>
    /// Tests bit (int)_index of the mask. Because WX starts at 1, WX checks value 2 and PYQ checks
    /// value 4, and bit 0 is never tested. A mask of 6 therefore enables WX and PYQ.
    /// </summary>
    private bool isOpen(int _switch, SHARE_INDEX _index)
    {
        return (_switch & (1 << (int)_index)) != 0;
    }

    private void shareBtnsInit(int _shareCode)
    {
        // This check only logs an error; the loop below still runs over every button.
        if (shareBtnArr.Length > System.Enum.GetNames(typeof(SHARE_INDEX)).Length)
            Debug.LogError("Share Type Error!!");

        int _j = 0;
        for (int i = 0; i < shareBtnArr.Length; i++)
        {
            // Button i maps to SHARE_INDEX i + 1, so the first button corresponds to WX.
            bool isOpenFunc = isOpen(_shareCode, (SHARE_INDEX)(i + 1));
            shareBtnArr[i].SetActive(isOpenFunc);
            if (isOpenFunc)
            {
                // Enabled buttons are packed at x = -157 + 102 * j. If only buttons 0 and 2 are
                // enabled, they land at -157 and -55, with no gap between them.
                shareBtnArr[i].transform.localPosition = new Vector3(-157 + _j * 102, -183, 0);
                _j++;
            }
        }
    }

    private enum SHARE_INDEX:int
    {
        WX = 1,
        PYQ,
        SINA,
        QZONE,
        TXWB
    }
    public void ShareHighScorePanelShow(int _roleType, int _highScore, int _shareCode, bool _isQinZiMode,bool _newHisRecord, bool _toDayBestScore)
    {
        qzADObj.SetActive(false);
        shareBtnsInit(_shareCode);
        highScoreTxt.gameObject.SetActive(false);
        for (int i = 0; i < sharePanelRoleIconArr.Length; i++)
            sharePanelRoleIconArr[i].SetActive(false);
        // _roleType is 1-based: role 1 shows element 0.
        sharePanelRoleIconArr[_roleType - 1].SetActive(true);

        for (int i = 0; i < titleShareParObj.Length; i++)
            titleShareParObj[i].SetActive(false);

        // Parent-child mode shows only the ad object and returns early. The score label stays
        // hidden and this method does not activate the tip's own gameObject in that branch.
        if (_isQinZiMode)
        {
            qzADObj.SetActive(true);
            return;
        }
        else if (_newHisRecord)
        {
            titleShareParObj[2].SetActive(true);
        }
        else if (_toDayBestScore)
        {
            titleShareParObj[1].SetActive(true);
        }
        else
        {
            titleShareParObj[0].SetActive(true);
        }
        highScoreTxt.gameObject.SetActive(true);
        highScoreTxt.SetText(_highScore);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public void Invoke_CloseSharePanel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        gameObject.SetActive(false);
    }

    public void Invoke_ShareWEIXIN()
    {
        GameUIController.m_pIns._invoke_ShareWEIXIN();
    }

    public void Invoke_ShareWEIXIN_CIRCLE()
    {
        GameUIController.m_pIns._invoke_ShareWEIXIN_CIRCLE();
    }

    public void Invoke_ShareQZONE()
    {
        GameUIController.m_pIns._invoke_ShareQZONE();
    }

    public void Invoke_ShareTENCENT_WEIBO()
    {
        GameUIController.m_pIns._invoke_ShareTENCENT_WEIBO();
    }

    public void Invoke_ShareSINA()
    {
        GameUIController.m_pIns._invoke_ShareSINA();
    }
}
