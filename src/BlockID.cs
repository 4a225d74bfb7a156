/// <summary>
/// Road blocks are the trigger boxes laid across a road (SceneBuilder._createTrigger). The prefab of
/// each is named after its member and tagged with the trigger tag RoleControl.OnTriggerEnter checks.
/// </summary>
public enum BlockID
{
    TRIGGER_ENTER_LAND = 1,   // TriggerEnterLand
    TRIGGER_ENTER_SEA,        // TriggerEnterSea
    TRIGGER_ENTER_PORTAL,     // TriggerEnterPortal
    TRIGGER_ENTER_SNOW,       // TriggerEnterSnow
    SLOW_ACTION,              // SlowAction
}
