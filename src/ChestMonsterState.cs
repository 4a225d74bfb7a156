/// <summary>
/// States of a chest monster encounter, in the order they come; Dismiss is also the state before it
/// appears.
/// </summary>
public enum ChestMonsterState
{
    Dismiss = 0,
    StartAppear,     // standing on the road, waiting for the player
    ConstantRate,    // woken, running at the player's speed
    SlowDownRate,    // slowed down, so the player can catch it
    StartRunAway,    // running off at twice the player's speed
    Dead,
}
