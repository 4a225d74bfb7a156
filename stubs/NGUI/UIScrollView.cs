// Part of the stand-in for the NGUI library: a scrolled area and its scroll bar.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public UIProgressBar verticalScrollBar;
}
