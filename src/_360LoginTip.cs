/*
 * Close button for the login tip: it hides the tip, clears Is360LoginState on LayoutManager4360SDK
 * and plays the click sound.
 */
using UnityEngine;

public class _360LoginTip : MonoBehaviour {

    public void Invoke_Close360TipPanel()
    {
        gameObject.SetActive(false);
        LayoutManager4360SDK.m_pIns.Is360LoginState = false;
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
