// Plain stand-in for EZ GUI's SpriteText (a text sprite; nothing is drawn, the text is kept).
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text = "";
}
