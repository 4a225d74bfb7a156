/*
 * DoNothing is zero, so an unset field of this type holds it.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing        = 0,
        EnableThenPlay   = 1,
        IgnoreDisabledState = 2,
    }
} // namespace AnimationOrTween
