/// <summary>
/// What an accelerate or decelerate pad does: it multiplies the run speed by SpeedRate for
/// Duration seconds and adds Score to the run's score (less than zero takes it off).
/// </summary>
public class SpeedTrickInfo
{
    public float SpeedRate;
    public float Duration;
    public int Score;

    public SpeedTrickInfo(float _speedRate, float _duration, int _score)
    {
        SpeedRate = _speedRate;
        Duration = _duration;
        Score = _score;
    }
}
