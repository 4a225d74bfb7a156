// Part of the stand-in for the NGUI library: puts the text for a key on the object's label.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
    [SerializeField]
    private string mKey;

    /// <summary>
    /// No localization table ships with the game, so the key itself is the text shown.
    /// </summary>
    public string key
    {
        get { return mKey; }
        set
        {
            mKey = value;
            UILabel label = GetComponent<UILabel>();
            if (label != null)
                label.text = value;
        }
    }
}
