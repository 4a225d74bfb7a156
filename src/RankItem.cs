using LitJson;

/// <summary>
/// One player of the grand-prix list from the server: place, account, score and the hero (with
/// its suit and max-level wing) of the best run.
/// </summary>
public class RankItem : Item
{
    public int Rank;
    public string UID;
    public string Name;
    public string Icon;
    public int Score;
    public int Hero;
    public bool IsMaxLevel;
    public string Decorate;

    public override void Init(JsonData _json)
    {
        ID = Rank = int.Parse(_json["rank"].ToString());
        UID = _json["uid"].ToString();
        Name = _json["name"].ToString();
        Icon = _json["icon"].ToString();
        Score = int.Parse(_json["score"].ToString());
        Hero = int.Parse(_json["hero"].ToString());
        IsMaxLevel = _json["max_level"].ToString().Equals("1");
        Decorate = _json["decorate"].ToString();
    }
}
