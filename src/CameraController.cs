/*
 * Singleton, set in Awake, that switches the main and UI cameras between panel setups. It does
 * this by changing clip planes and draw order (depth) and, for the character panel, orthographic
 * mode and local position.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController m_pIns = null;

    public Camera MainCamera;
    public Camera UICamera;

    void Awake()
    {
        m_pIns = this;
    }


    public void MainPanelRoleSetCamera()
    {
        MainCamera.SetViewArea(0.3f, 60f);
        MainCamera.depth = 0;
        UICamera.depth = 1;
    }

    public void MainPanelRoleResetCamera()
    {
        MainCamera.SetViewArea(-3, 4.3f);
        MainCamera.depth = 1;
        UICamera.depth = 0;
    }



    public void CharacterPanelRoleSetCamera()
    {
        MainCamera.orthographic = true;
        MainCamera.SetViewArea(-3, 4.3f);
        UICamera.depth = 0;

        var localPos = MainCamera.transform.localPosition;
        localPos = new Vector3(-14.7f, 0.072f, -0.53f);
        MainCamera.transform.localPosition = localPos;

    }

    public void CharacterPanelRoleResetCamera()
    {
        // Only the position is restored here; orthographic mode, clip planes and UI depth stay as
        // the set call left them.
        var localPos = MainCamera.transform.localPosition;
        localPos = new Vector3(0, 0.072f, -0.53f);
        MainCamera.transform.localPosition = localPos;
    }


}
