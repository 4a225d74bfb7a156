using UnityEngine;

/// <summary>
/// One player in the grand-prix list; a click opens the player's detail.
/// </summary>
public class RankViewItem : ViewItem<RankItem>
{
    [SerializeField]
    private UILabel rankTxt;
    [SerializeField]
    private UISprite headIcon;
    [SerializeField]
    private UILabel nameTxt;
    [SerializeField]
    private UILabel scoreTxt;

    public override void Init(RankItem _item)
    {
        base.Init(_item);
        rankTxt.SetText(item.Rank);
        headIcon.spriteName = item.Icon;
        nameTxt.SetText(item.Name);
        scoreTxt.SetText(item.Score);
    }

    public void Invoke_Click()
    {
        RankPanel.m_pIns.ShowDetail(item);
    }
}
