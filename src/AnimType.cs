/// <summary>
/// Swing direction of an arched door or a seesaw, read from the Others column of its road row and
/// broadcast to the obstacle as msg_setAnimType.
/// </summary>
public enum AnimType
{
    None = 0,
    Left = 1,
    Right = 2,
}
