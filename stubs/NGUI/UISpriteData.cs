// Part of the stand-in for the NGUI library: one sprite's frame in an atlas.
public class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width;
    public int height;

    public void SetRect(int _x, int _y, int _width, int _height)
    {
        x = _x;
        y = _y;
        width = _width;
        height = _height;
    }
}
