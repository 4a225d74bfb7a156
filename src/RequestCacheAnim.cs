/*
 * Toggles a loading indicator. The mask behind it is set separately on every call, and it defaults
 * to off.
 */
using UnityEngine;

public class RequestCacheAnim : MonoBehaviour
{
    #region Instance Filed
    [SerializeField]
    GameObject requestCacheMask;
    #endregion

    #region Instance Method
    public void ShowRequestCacheAnim(bool _state, bool _needMask = false)
    { 
        gameObject.SetActive(_state);
        requestCacheMask.SetActive(_needMask);
    }
    #endregion
}
