using UnityEngine;

/// <summary>
/// Fits full-screen backgrounds and the coin/gem counters to the screen, measured against the
/// resolution the UI was laid out for.
/// </summary>
public static class UIBackgroundFit
{
    // The UI's design resolution (the manual size of the UI Root).
    public const float ManualWidth = 1280f;
    public const float ManualHeight = 720f;

    /// <summary>
    /// How much wider the screen is than the design, with the UI fitted to the screen's height:
    /// 1 on a 16:9 screen, above 1 on a wider one.
    /// </summary>
    private static float widthRate
    {
        get { return Mathf.Max(1f, Screen.width * ManualHeight / (Screen.height * ManualWidth)); }
    }

    /// <summary>
    /// Stretches a full-screen background so that it still covers a wider screen.
    /// </summary>
    public static void AdaptiveBG(UISprite _bg)
    {
        float _rate = widthRate;
        _bg.width = Mathf.CeilToInt(_bg.width * _rate);
        _bg.height = Mathf.CeilToInt(_bg.height * _rate);
    }

    /// <summary>
    /// Moves a corner counter (coins or gems) out with the screen's edge.
    /// </summary>
    public static void AdaptiveCoinGem(GameObject _obj)
    {
        Vector3 _pos = _obj.transform.localPosition;
        _obj.transform.localPosition = new Vector3(_pos.x * widthRate, _pos.y, _pos.z);
    }

    /// <summary>
    /// Scales the start screen's back layer, a plain object rather than a sprite, the same way.
    /// </summary>
    public static void AdaptiveLastBG(Transform _bg)
    {
        _bg.localScale = _bg.localScale * widthRate;
    }
}
