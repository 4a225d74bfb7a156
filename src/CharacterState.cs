/// <summary>
/// What the runner is doing, for choosing clips and accepting commands.
/// </summary>
public enum CharacterState
{
    Running = 0,
    Jumping,
    Attacking,
}
