using UnityEngine;
using System;

/// <summary>
/// Draws the time-limited offers on the character panel, whose widgets it uses: the coin/gem
/// multiplier activity's countdown, and the button of the limited iron-face package.
/// </summary>
public class TimeLimitView
{
    public static TimeLimitView instance { get { return Singleton<TimeLimitView>.Instance; } }

    public GameObject IconFacePackageBtn_Obj
    {
        get { return CharacterPanelLogic.m_pIns.IconFacePackageBtn_Obj; }
    }

    /// <summary>
    /// Before the activity (_inActivity false) shows "not started" and the time until it starts;
    /// during it, the time until it ends.
    /// </summary>
    public void DisPlayActivityCountDown(TimeSpan _countDown, bool _inActivity)
    {
        CharacterPanelLogic _panel = CharacterPanelLogic.m_pIns;
        _panel.Limit_Pic.SetActive(!_inActivity);
        _panel.Active_Pic.SetActive(_inActivity);
        _panel.LimitActivityNotStart_Lab.gameObject.SetActive(!_inActivity);
        _panel.LimitPreActivity_lab.gameObject.SetActive(true);
        _panel.LimitPreActivity_lab.SetText(string.Format("{0:D2}:{1:D2}:{2:D2}",
            (int)_countDown.TotalHours, _countDown.Minutes, _countDown.Seconds));
    }

    public void ActivityOver()
    {
        CharacterPanelLogic _panel = CharacterPanelLogic.m_pIns;
        _panel.Limit_Pic.SetActive(false);
        _panel.Active_Pic.SetActive(false);
        _panel.LimitActivityNotStart_Lab.gameObject.SetActive(false);
        _panel.LimitPreActivity_lab.gameObject.SetActive(false);
    }
}
