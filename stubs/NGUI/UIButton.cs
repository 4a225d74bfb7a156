// Part of the stand-in for the NGUI library: a button that runs its onClick list when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    private string mNormalSprite;

    /// <summary>
    /// The sprite the button shows at rest; setting it shows it on the button's UISprite.
    /// </summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
                sprite.spriteName = value;
        }
    }

    // Sent by a touch (or SendMessage("OnClick")) on this object.
    protected void OnClick()
    {
        if (enabled)
            EventDelegate.Execute(onClick);
    }
}
