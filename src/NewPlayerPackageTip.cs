/*
 * Newcomer package popup. Showing it plays the tween and a level-up sound. Claiming adds 5000
 * gold, refreshes the upgradable-item count, switches to the claimed view and replays the tween.
 * Closing runs tutorial dialog step 14, plays a voice line, restores the unclaimed view and hides
 * the popup.
 */
using UnityEngine;

public class NewPlayerPackageTip : MonoBehaviour 
{
    public GameObject[] NewPlayerPackageGet;
    public TweenScale NewPlayerTween;

    //显示
    public void ShowNewPlayerPackage()
    {
        gameObject.SetActive(true);
        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    //获取新手礼包
    public void Invoke_GetNewPlayerPackage()
    {
        // Adds 5000 gold on every call of this handler.
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(5000);
        PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
        NewPlayerPackageGet[0].SetActive(false);
        NewPlayerPackageGet[1].SetActive(true);
        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

	// 关闭新手礼包
	public void Invoke_CloseNewPlayerPackage () 
    {
        TutorialDialogManager.m_pIns.TutorialDialogLogic(14);
        SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Upgrade attribute");
        // Restoring the unclaimed view here means the next ShowNewPlayerPackage starts from it.
        NewPlayerPackageGet[0].SetActive(true);
        NewPlayerPackageGet[1].SetActive(false);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
	}
}
