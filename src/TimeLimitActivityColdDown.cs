using UnityEngine;

/// <summary>
/// The one-minute offer of the iron-face package: it starts with the first START of a session
/// (m_bIsStart), shows its countdown on the character panel, and while the package tip is open
/// the number of packages left drops. When the minute is over, or the package is bought or the
/// hero unlocked (m_bIsCountDownOver), the offer's button goes and the special offer's shows.
/// </summary>
public class TimeLimitActivityColdDown : MonoSingleton<TimeLimitActivityColdDown>
{
    private const float COLD_DOWN_TIME = 60f;
    // Packages "left" when the tip first opens; one goes every second, down to the last few.
    private const int PACKAGE_NUM_START = 50;
    private const int PACKAGE_NUM_MIN = 5;

    public bool m_bIsStart = false;
    public bool m_bIsCountDownOver = false;

    private float leftTime = COLD_DOWN_TIME;
    private bool packageNumDown = false;
    private float packageNum = PACKAGE_NUM_START;

    void Update()
    {
        if (!m_bIsStart || m_bIsCountDownOver)
        {
            return;
        }
        leftTime -= Time.deltaTime;
        if (leftTime <= 0f)
        {
            countDownOver();
            return;
        }
        CharacterPanelLogic.m_pIns.OneMinCountDown_lab.SetText(string.Format("{0:D2}:{1:D2}", (int)leftTime / 60, (int)leftTime % 60));

        if (packageNumDown)
        {
            packageNum = Mathf.Max(PACKAGE_NUM_MIN, packageNum - Time.deltaTime);
            PopPackageLogic.m_pIns.RefreshNewYearPackageNum(false, Mathf.CeilToInt(packageNum));
        }
    }

    /// <summary>
    /// The package tip has opened: its count of packages left starts dropping.
    /// </summary>
    public void StartPackageNumDown()
    {
        packageNumDown = true;
        PopPackageLogic.m_pIns.RefreshNewYearPackageNum(m_bIsCountDownOver, Mathf.CeilToInt(packageNum));
    }

    private void countDownOver()
    {
        m_bIsCountDownOver = true;
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        if (packageNumDown)
        {
            packageNumDown = false;
            PopPackageLogic.m_pIns.RefreshNewYearPackageNum(true, Mathf.CeilToInt(packageNum));
        }
        PopPackageLogic.m_pIns.SpecialOfferBtnInit();
    }
}
