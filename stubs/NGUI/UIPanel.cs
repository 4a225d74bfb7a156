// Part of the stand-in for the NGUI library: a panel; clipOffset is the scroll of its clip area.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}
