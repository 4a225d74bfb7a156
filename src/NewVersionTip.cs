/*
 * Update prompt that opens the download URL held by GameUIController. Closing the prompt hides it
 * and quits the application.
 */
using UnityEngine;
using Panel;

public class NewVersionTip : MonoBehaviour {
    //前往更新
    public void Invoke_GotoDownLoadUrl()
    {
        Application.OpenURL(GameUIController.m_pIns.url);
    }

    //显示
    public void Show()
    {
        gameObject.SetActive(true);
    }

    //关闭版本更新提示
    public void Invoke_CloseNewVersionPanel()
    {
        gameObject.SetActive(false);
        Application.Quit();
    }
}
