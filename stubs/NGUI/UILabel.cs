// Part of the stand-in for the NGUI library: a text widget (nothing is drawn; the text is kept).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Outline,
    }

    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;

    [SerializeField]
    private string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
