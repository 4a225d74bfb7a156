// Part of the stand-in for the NGUI library: a check box; value is whether it is checked.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public bool value;
}
