using UnityEngine;

/// <summary>
/// Types a tutorial dialog's text into its label a few characters at a time; a tap can show the
/// rest at once.
/// </summary>
public class UIDialogShow : MonoBehaviour
{
    public static UIDialogShow m_pIns = null;

    /// <summary>
    /// Characters typed per second.
    /// </summary>
    [SerializeField]
    private float typeSpeed = 20f;

    private UILabel label;
    private string content = string.Empty;
    private float typedCount;

    /// <summary>
    /// True once the whole text is on screen.
    /// </summary>
    public bool ShowOver { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ShowOver = true;
    }

    /// <summary>
    /// Starts typing _str into _label from its first character.
    /// </summary>
    public void SetStr(string _str, UILabel _label)
    {
        content = _str ?? string.Empty;
        label = _label;
        typedCount = 0f;
        label.text = string.Empty;
        ShowOver = content.Length == 0;
    }

    public void ShowTextAll()
    {
        typedCount = content.Length;
        refreshLabel();
    }

    void Update()
    {
        if (ShowOver)
        {
            return;
        }
        typedCount += Time.deltaTime * typeSpeed;
        refreshLabel();
    }

    private void refreshLabel()
    {
        int _count = Mathf.Min((int)typedCount, content.Length);
        // The dialog may have been closed while typing.
        if (label != null)
        {
            label.text = content.Substring(0, _count);
        }
        ShowOver = _count >= content.Length;
    }
}
