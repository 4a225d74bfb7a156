// Part of the stand-in for the NGUI library: marks the camera that draws the UI.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// The UI's camera, set when a UICamera on a Camera's object wakes.
    /// </summary>
    public static Camera currentCamera;

    void Awake()
    {
        currentCamera = GetComponent<Camera>();
    }
}
