// Part of the stand-in for the NGUI library: one sprite's frame in an atlas.
public class UISpriteData
{
    public string name;
    public int width;
    public int height;

    /// <summary>The frame's size; its place in the atlas is not kept (nothing reads it).</summary>
    public void SetRect(int _x, int _y, int _width, int _height)
    {
        width = _width;
        height = _height;
    }
}
