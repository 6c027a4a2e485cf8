using System.Collections.Generic;

/// <summary>
/// Counts the event ID that the dictionary holds for the enemy or weapon in EventManager.
/// </summary>
public static class EventTrackerUtil
{
    public static void trackKillEvent(Dictionary<Enemy, string> events, Enemy enemy)
    {
        EventManager.i.saveUntrackedEvent(events[enemy]);
    }

    public static void trackWeaponEvent(Dictionary<Weapons, string> events, Weapons weapon)
    {
        EventManager.i.saveUntrackedEvent(events[weapon]);
    }
}
