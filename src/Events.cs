/*
 * Holds the event identifier strings the game reports: constants for starting a game signed in or
 * out, for logging in and out, for opening achievements and leaderboards, and for killing each
 * enemy kind. A static constructor fills lookup maps from Enemy values to kill events, and from
 * Weapons values to speed, damage and multi-shot upgrade events. Killable passes enemyKillEvents
 * and its own type to EventTrackerUtil.trackKillEvent.
 */
using System.Collections.Generic;

public class Events
{
    /// <summary>
    /// Holds one entry for each Enemy value added in the constructor, six in all.
    /// </summary>
    public static Dictionary<Enemy, string> enemyKillEvents = new Dictionary<Enemy, string>();

    // Main
    public static readonly string EVENT_START_GAME_LOGGED_IN = "YOUR_EVENT_ID_START_GAME_LOGGED_IN";
    public static readonly string EVENT_START_GAME_LOGGED_OUT = "YOUR_EVENT_ID_START_GAME_LOGGED_OUT";

    public static readonly string EVENT_LOGIN = "YOUR_EVENT_ID_LOGIN";
    public static readonly string EVENT_LOGOUT = "YOUR_EVENT_ID_LOGOUT";

    public static readonly string EVENT_OPEN_ACHIEVEMENTS = "YOUR_EVENT_ID_OPEN_ACHIEVEMENTS";
    public static readonly string EVENT_OPEN_LEADERBOARDS = "YOUR_EVENT_ID_OPEN_LEADERBOARDS";

    // Enemies
    public static readonly string EVENT_KILLED_NORMAL = "YOUR_EVENT_ID_KILLED_NORMAL";
    public static readonly string EVENT_KILLED_FLYING = "YOUR_EVENT_ID_KILLED_FLYING";
    public static readonly string EVENT_KILLED_ROCKET = "YOUR_EVENT_ID_KILLED_ROCKET";
    public static readonly string EVENT_KILLED_BUNNY = "YOUR_EVENT_ID_KILLED_BUNNY";
    public static readonly string EVENT_KILLED_SUPER = "YOUR_EVENT_ID_KILLED_SUPER";
    public static readonly string EVENT_KILLED_MINIBUNNY = "YOUR_EVENT_ID_KILLED_MINIBUNNY";

    public static Dictionary<Weapons, string> weaponSpeedUpgradeEvents = new Dictionary<Weapons, string>();
    public static Dictionary<Weapons, string> weaponDamageUpgradeEvents = new Dictionary<Weapons, string>();
    public static Dictionary<Weapons, string> weaponMultiUpgradeEvents = new Dictionary<Weapons, string>();

    /// <summary>
    /// Static field initializers run before this static constructor, so the EVENT_KILLED_ strings
    /// are already set when they are added. The constructor itself runs once, before the first
    /// access to any static member of Events.
    /// </summary>
    static Events()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so each Enemy or Weapons
        // value can be added only once per map.
        enemyKillEvents.Add(Enemy.NORMAL_WALKING_ROBOT, EVENT_KILLED_NORMAL);
        enemyKillEvents.Add(Enemy.ROCKET_ROBOT, EVENT_KILLED_ROCKET);
        enemyKillEvents.Add(Enemy.SUPER_WALKING_ROBOT, EVENT_KILLED_SUPER);
        enemyKillEvents.Add(Enemy.FLYING_ROBOT, EVENT_KILLED_FLYING);
        enemyKillEvents.Add(Enemy.MINI_BUNNY_ROBOT, EVENT_KILLED_MINIBUNNY);
        enemyKillEvents.Add(Enemy.BUNNY_ROBOT, EVENT_KILLED_BUNNY);

        // Upgrade events exist only for Bow, Pistol, MediumRifle and BigRifle. Indexing any of the
        // three maps with another Weapons value throws KeyNotFoundException.
        weaponSpeedUpgradeEvents.Add(Weapons.Bow, "YOUR_EVENT_ID_BOW_SPEED_UPGRADE");
        weaponSpeedUpgradeEvents.Add(Weapons.Pistol, "YOUR_EVENT_ID_PISTOL_SPEED_UPGRADE");
        weaponSpeedUpgradeEvents.Add(Weapons.MediumRifle, "YOUR_EVENT_ID_MEDIUM_RIFLE_SPEED_UPGRADE");
        weaponSpeedUpgradeEvents.Add(Weapons.BigRifle, "YOUR_EVENT_ID_BIG_RIFLE_SPEED_UPGRADE");

        weaponDamageUpgradeEvents.Add(Weapons.Bow, "YOUR_EVENT_ID_BOW_DAMAGE_UPGRADE");
        weaponDamageUpgradeEvents.Add(Weapons.Pistol, "YOUR_EVENT_ID_PISTOL_DAMAGE_UPGRADE");
        weaponDamageUpgradeEvents.Add(Weapons.MediumRifle, "YOUR_EVENT_ID_MEDIUM_RIFLE_DAMAGE_UPGRADE");
        weaponDamageUpgradeEvents.Add(Weapons.BigRifle, "YOUR_EVENT_ID_BIG_RIFLE_DAMAGE_UPGRADE");

        weaponMultiUpgradeEvents.Add(Weapons.Bow, "YOUR_EVENT_ID_BOW_MULTI_UPGRADE");
        weaponMultiUpgradeEvents.Add(Weapons.Pistol, "YOUR_EVENT_ID_PISTOL_MULTI_UPGRADE");
        weaponMultiUpgradeEvents.Add(Weapons.MediumRifle, "YOUR_EVENT_ID_MEDIUM_RIFLE_MULTI_UPGRADE");
        weaponMultiUpgradeEvents.Add(Weapons.BigRifle, "YOUR_EVENT_ID_BIG_RIFLE_MULTI_UPGRADE");
    }
}
