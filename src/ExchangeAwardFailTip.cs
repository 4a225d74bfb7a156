/*
 * Popup for a failed exchange that only activates or deactivates its own GameObject.
 */
using UnityEngine;

public class ExchangeAwardFailTip : MonoBehaviour {

    public void ShowExPanel()
    {
        this.gameObject.SetActive(true);
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Invoke_CloseExPanel()
    {
        Close();
    }

}
