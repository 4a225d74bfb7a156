using UnityEngine;

/// <summary>
/// The "+N" that floats up on the HUD when a coin or score buff is won; the main panel pools
/// these and takes one back once its animation has played.
/// </summary>
public class BuffTipAnim : MonoBehaviour
{
    [SerializeField]
    private UILabel buffTxt;

    /// <summary>
    /// Seconds the tip's animation plays (1 when it has no clip).
    /// </summary>
    public float AnimLength
    {
        get { return (animation != null && animation.clip != null) ? animation.clip.length : 1f; }
    }

    public void SetBuff(int _buffValue)
    {
        buffTxt.SetText("+" + _buffValue);
    }
}
