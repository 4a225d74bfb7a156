/// <summary>
/// The tutorial's jump lesson: while the flag is up the run waits, paused, for the player's first
/// jump (RoleControl clears it on that jump and resumes the run).
/// </summary>
public static class TutorialJump
{
    public static bool JumpTutorialFlag = false;
}
