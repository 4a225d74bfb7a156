// Part of the stand-in for the NGUI library: a sprite widget (nothing is drawn; the name is kept).
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField]
    private string mSpriteName;
    [SerializeField]
    private float mFillAmount = 1f;
    private UIAtlas mAtlas;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>
    /// Share of the sprite shown, from 0 to 1.
    /// </summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// Sizes the sprite to its frame in the atlas; a sprite the atlas doesn't hold keeps its size.
    /// </summary>
    public void MakePixelPerfect()
    {
        if (mAtlas == null)
            return;

        UISpriteData data = mAtlas.spriteList.Find(s => s.name == mSpriteName);
        if (data != null)
        {
            mWidth = data.width;
            mHeight = data.height;
        }
    }
}
