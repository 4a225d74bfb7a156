/*
 * Play directions as signed values; Toggle is zero, the default.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle  = 0,
        Forward = 1,
    }
}
