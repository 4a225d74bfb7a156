using UnityEngine;

/// <summary>
/// One row of the local ladder: rank badge, head icon, name and score; the player's own row is
/// marked.
/// </summary>
public class RankItemInfo : MonoBehaviour
{
    [SerializeField]
    private UISprite rankIcon;
    [SerializeField]
    private UISprite headIcon;
    [SerializeField]
    private UILabel nameTxt;
    [SerializeField]
    private UILabel scoreTxt;
    [SerializeField]
    private GameObject selfMark;

    public void InitItemDec(string _rankIconName, string _headIconName, string _name, int _score, bool _isSelf)
    {
        rankIcon.spriteName = _rankIconName;
        headIcon.spriteName = _headIconName;
        nameTxt.SetText(_name);
        scoreTxt.SetText(_score);
        selfMark.SetActive(_isSelf);
    }

    /// <summary>
    /// The first three places get the large badge.
    /// </summary>
    public void ResizeRankIcon(int _index)
    {
        rankIcon.transform.localScale = _index < 3 ? Vector3.one : new Vector3(0.8f, 0.8f, 1f);
    }

    public void SetScore(int _score)
    {
        scoreTxt.SetText(_score);
    }

    public void UpdateIcon(string _headIconName)
    {
        headIcon.spriteName = _headIconName;
    }

    public void UpdateRankIcon(string _rankIconName, int _index)
    {
        rankIcon.spriteName = _rankIconName;
        ResizeRankIcon(_index);
    }
}
