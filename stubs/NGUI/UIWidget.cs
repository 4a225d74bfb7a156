// Part of the stand-in for the NGUI library: the base of labels and sprites (colour and size).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    /// <summary>
    /// Which side leads when the size changes: the other one follows to keep the aspect ratio.
    /// </summary>
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

    [SerializeField]
    private Color mColor = Color.white;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            if (keepAspectRatio == AspectRatioSource.BasedOnWidth && mWidth > 0)
                mHeight = Mathf.RoundToInt(value * (float)mHeight / mWidth);
            mWidth = value;
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            if (keepAspectRatio == AspectRatioSource.BasedOnHeight && mHeight > 0)
                mWidth = Mathf.RoundToInt(value * (float)mWidth / mHeight);
            mHeight = value;
        }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }
}
