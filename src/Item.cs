using LitJson;

/// <summary>
/// One entry of a list the server sends (a mail, an activity), filled from its JSON object.
/// </summary>
public abstract class Item
{
    public int ID;

    public abstract void Init(JsonData _json);
}
