/// <summary>
/// The tutorial's lane-change lessons: while a flag is up the runner slows down and only that
/// move is taken (RoleControl clears the flag on the move and restores the speed).
/// </summary>
public static class TutorialSwitchRoad
{
    public static bool LeftTutorialFlag = false;
    public static bool RightTutorialFlag = false;
}
