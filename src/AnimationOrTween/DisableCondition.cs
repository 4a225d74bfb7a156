/*
 * Signs mirror Direction's values; DoNotDisable is zero, the default value.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable        = 0,
        DisableAfterForward = 1,
    }
}
