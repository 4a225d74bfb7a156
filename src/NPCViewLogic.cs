using UnityEngine;

/// <summary>
/// The rival's HP bar during a PK race (part of the PK progress bar).
/// </summary>
public class NPCViewLogic : MonoBehaviour
{
    public static NPCViewLogic m_pIns = null;

    public GameObject HPRoot;
    public UISprite HPSprite;

    private bool hpShown = false;
    /// <summary> False while the player is a titan, whose size hides the bar. </summary>
    private bool couldShow = true;

    void Awake()
    {
        m_pIns = this;
    }

    public void SetCouldShow(bool _show)
    {
        couldShow = _show;
        HPRoot.SetActive(hpShown && couldShow);
    }

    public void UpdateHP(int _hp, int _maxHP)
    {
        hpShown = true;
        HPSprite.SetValue((float)_hp / _maxHP);
        HPRoot.SetActive(couldShow);
    }

    public void HideHP()
    {
        hpShown = false;
        HPRoot.SetActive(false);
    }
}
