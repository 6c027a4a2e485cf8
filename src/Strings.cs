/*
 * Holds the game's user-facing texts as paired constants, an ENG_ version in English and a HUN_
 * version in Hungarian for each message. They cover dialog answers, currency signs, loading tips,
 * menu button labels, and in-game labels for time, jobs, money, weapon upgrades, buying, levels
 * and warnings. Each ENG_ constant is followed directly by its HUN_ partner with the same suffix,
 * so a language can be picked by prefix.
 */
using UnityEngine;

public class Strings
{
    public static readonly string ENG_YES = "Yes";
    public static readonly string HUN_YES = "Igen";

    public static readonly string ENG_NO = "No";
    public static readonly string HUN_NO = "Nem";

    /// <summary>
    /// Currency signs for each language, kept separate from the money label further down.
    /// </summary>
    public static readonly string ENG_CURRENCY = "$";
    public static readonly string HUN_CURRENCY = "Ft";

    /// <summary>
    /// Each tip embeds its own number and a newline after the title; that number equals the tip's
    /// position plus one in englishTips and hungarianTips.
    /// </summary>
    public static readonly string ENG_TIP_SIGN_IN = "Tip #1:\nAfter you have been signed in with your Google+ account, you can play for achievements, and post your score to leaderboards. Be the best!";
    public static readonly string HUN_TIP_SIGN_IN = "Tipp #1:\nMiután bejelentkeztél a Google+os fiókoddal, játék közben szerezhetsz jutalmakat, illetve egyre feljebb kerülhetsz a ranglistán. Légy te a legjobb!";
    public static readonly string ENG_TIP_BULLETS = "Tip #2:\nMore expensive weapons' bullets are more expensive.";
    public static readonly string HUN_TIP_BULLETS = "Tipp #2:\nA drágább fegyverhez a töltény is drágább.";
    public static readonly string ENG_TIP_SHOOTING = "Tip #3:\nYou can shoot continuously with the rifles.";
    public static readonly string HUN_TIP_SHOOTING = "Tipp #3:\nAz automata fegyverekkel lehet folyamatosan is löni.";

    /// <summary>
    /// Static initializers run in text order, so the tip constants must stay declared above these
    /// arrays, or the arrays would hold nulls. Both arrays list three tips in the same order, so
    /// one index gives the same tip in either language.
    /// </summary>
    public static readonly string[] englishTips = { ENG_TIP_SIGN_IN, ENG_TIP_BULLETS, ENG_TIP_SHOOTING };
    public static readonly string[] hungarianTips = { HUN_TIP_SIGN_IN, HUN_TIP_BULLETS, HUN_TIP_SHOOTING };

    public static readonly string ENG_BUTTON_TIP_NEXT = "Next tip";
    public static readonly string HUN_BUTTON_TIP_NEXT = "Következö tipp";

    public static readonly string ENG_BUTTON_TIP_CLOSE = "Close";
    public static readonly string HUN_BUTTON_TIP_CLOSE = "Bezárás";

    /// <summary>
    /// Quit confirmation for the main menu; the in-game one below asks about returning to the main
    /// menu instead.
    /// </summary>
    public static readonly string ENG_MENU_QUIT_DIALOG_TEXT = "Are you sure you want to quit?";
    public static readonly string HUN_MENU_QUIT_DIALOG_TEXT = "Biztosan ki akarsz lépni?";

    public static readonly string ENG_BUTTON_LOGIN = "Log in";
    public static readonly string HUN_BUTTON_LOGIN = "Bejelentkezés";

    /// <summary>
    /// Shown while a login is in progress, between the login label and the success or failure text.
    /// </summary>
    public static readonly string ENG_BUTTON_LOGGING_IN = "Logging in...";
    public static readonly string HUN_BUTTON_LOGGING_IN = "Bejelentkezés...";

    public static readonly string ENG_BUTTON_FAILED_TO_LOG_IN = "Failed to log in";
    public static readonly string HUN_BUTTON_FAILED_TO_LOG_IN = "Hiba bejelentkezéskor";

    public static readonly string ENG_BUTTON_SIGN_OUT = "Sign out";
    public static readonly string HUN_BUTTON_SIGN_OUT = "Kijelentkezés";

    public static readonly string ENG_BUTTON_PLAY = "Play Game";
    public static readonly string HUN_BUTTON_PLAY = "Játék";

    public static readonly string ENG_BUTTON_ACHIEVEMENTS = "Achievements";
    public static readonly string HUN_BUTTON_ACHIEVEMENTS = "Jutalmak";

    public static readonly string ENG_BUTTON_LEADERBOARDS = "Leaderboars";
    public static readonly string HUN_BUTTON_LEADERBOARDS = "Ranglisták";

    public static readonly string ENG_BUTTON_RATE = "Rate";
    public static readonly string HUN_BUTTON_RATE = "Értékelés";

    public static readonly string ENG_GAME_QUIT_DIALOG_TEXT = "Are you sure you want to quit to main menu?";
    public static readonly string HUN_GAME_QUIT_DIALOG_TEXT = "Biztosan ki akarsz lépni a fömenübe?";

    public static readonly string ENG_BUTTON_BEFORE_GAME_GO = "Go!";
    public static readonly string HUN_BUTTON_BEFORE_GAME_GO = "Gyerünk!";

    public static readonly string ENG_GAME_OVER = "Game Over!";
    public static readonly string HUN_GAME_OVER = "Vége!";

    /// <summary>
    /// Labels ending in a colon and a space are prefixes meant to have a value written right after
    /// them.
    /// </summary>
    public static readonly string ENG_GAME_TIME = "Time: ";
    public static readonly string HUN_GAME_TIME = "Idö: ";

    public static readonly string ENG_GAME_JOBS = "Jobs: ";
    public static readonly string HUN_GAME_JOBS = "Munkák: ";

    public static readonly string ENG_GAME_MONEY = "Money: ";
    public static readonly string HUN_GAME_MONEY = "Pénz: ";

    /// <summary>
    /// Weapon upgrade labels: speed and damage levels, then double and triple shot, which are the
    /// two levels above a single projectile in FireProjectile's multiShotLevel.
    /// </summary>
    public static readonly string ENG_GAME_WEAPON_SPEED = "Speed Lvl";
    public static readonly string HUN_GAME_WEAPON_SPEED = "Gyorsaság Szint";

    public static readonly string ENG_GAME_WEAPON_DAMAGE = "Damage Lvl";
    public static readonly string HUN_GAME_WEAPON_DAMAGE = "Sebzés Szint";

    public static readonly string ENG_GAME_WEAPON_DOUBLE_SHOT = "Double Shot";
    public static readonly string HUN_GAME_WEAPON_DOUBLE_SHOT = "Dupla Lövés";

    public static readonly string ENG_GAME_WEAPON_TRIPLE_SHOT = "Triple Shot";
    public static readonly string HUN_GAME_WEAPON_TRIPLE_SHOT = "Tripla Lövés";

    public static readonly string ENG_GAME_BUY = "Buy: ";
    public static readonly string HUN_GAME_BUY = "Vétel: ";

    /// <summary>
    /// Ends with a newline instead of a space, so a value placed after it goes on the next line.
    /// </summary>
    public static readonly string ENG_GAME_LEVEL = "Level:\n";
    public static readonly string HUN_GAME_LEVEL = "Szint:\n";

    public static readonly string ENG_GAME_NOT_ENOUGH_MONEY = "Not enough money!";
    public static readonly string HUN_GAME_NOT_ENOUGH_MONEY = "Nincs elég pénzed!";

    /// <summary>
    /// Warning and notice texts shown during play.
    /// </summary>
    public static readonly string ENG_GAME_IMPROVED_ROBOTS = "Improved Robots!!!";
    public static readonly string HUN_GAME_IMPROVED_ROBOTS = "Erösebb robotok!!!";
}
