// Part of the start (stubs/UnityPlayer): the prefabs that a Unity project keeps under Resources/,
// built in code for Resources.Load. A tip with no builder here comes from the engine stand-in as a
// fresh prefab carrying the component asked for.
using UnityEngine;

public static class Prefabs
{
    public static void Register()
    {
    }
}
