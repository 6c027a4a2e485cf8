/*
 * Drives the game scene end to end through the Play helpers. Each test clicks Play and Go, lets
 * frames pass with Engine.Run or RunUntil, and then reads GameManager fields, on-screen texts
 * through Shown, Button state through Enabled, and the recorded Analytics events, PlayerPrefs and
 * Social scores. RunUntil's limits are ceilings that return false rather than hang, so each call
 * is wrapped in Assert.True.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void PlayStartsLevelOneWithTheBowPausedUntilGo()
    {
        // Play alone loads the game but holds it: two seconds later the timer is still 0 and Go
        // shows its pre-game text.
        Click("PlayButton");
        GameManager game = Find<GameManager>();
        Engine.Run(2);
        Assert.Equal(1, game.currentLevel);
        Assert.Equal("Bow", Find<WeaponManager>().GetCurrentWeapon().name);
        Assert.Equal(0f, game.TimeElapsed);
        Assert.Equal(Strings.ENG_BUTTON_BEFORE_GAME_GO, Shown("GoButtonText"));
        // The game-over string is already in gameOverText while Shown finds no GameOverText on
        // screen, so defeat only has to reveal it.
        Assert.Equal(Strings.ENG_GAME_OVER, game.gameOverText.text);
        Assert.Null(Shown("GameOverText"));

        Click("GoButton");
        Engine.Run(1);
        // One second after Go the timer reads 00:01, and the truck and plane show their level-1
        // prices, which level 2 doubles.
        ShowsAFreshGame();
        Assert.Equal("Time: 00:01", Shown("TimeText"));
        Assert.Equal("300 $", Shown("TruckButtonText"));
        Assert.Equal("500 $", Shown("PlaneButtonText"));
    }

    [Fact]
    public void PauseButtonStopsTimeRobotsArrowsSpawnersAndFiringUntilTappedAgain()
    {
        GameManager game = StartGame();
        // Waits for the first robot, then fires once so that one arrow is in flight when the game
        // pauses.
        Assert.True(RunUntil(() => Count<Killable>() > 0, 8));
        Tap(600, 650);
        Rigidbody2D robot = Find<Killable>().GetComponent<Rigidbody2D>();
        Rigidbody2D arrow = Find<Projectile>().GetComponent<Rigidbody2D>();
        float arrowSpeed = arrow.velocity.x;

        // The tap at (1240, 680) toggles pause; the tap at (600, 650) in between fires nothing,
        // and ten paused seconds bring no second robot.
        Tap(1240, 680);
        float time = game.TimeElapsed;
        Vector3 robotAt = robot.transform.position, arrowAt = arrow.transform.position;
        Engine.Run(0.5f);
        Tap(600, 650);
        Engine.Run(10);
        Assert.Equal(time, game.TimeElapsed);
        Assert.Equal(robotAt, robot.transform.position);
        Assert.Equal(arrowAt, arrow.transform.position);
        Assert.Equal(1, Count<Killable>());
        Assert.Equal(1, Count<Projectile>());

        Tap(1240, 680);
        Assert.True(game.TimeElapsed > time);
        // On resume the robot walks at -20 on x again and the arrow has its pre-pause x speed.
        Assert.Equal(-20f, robot.velocity.x);
        Assert.Equal(arrowSpeed, arrow.velocity.x);
    }

    [Fact]
    public void LevelsEndAfterTheirTimeAndEveryFifthImprovesTheRobots()
    {
        GameManager game = StartGame();
        // The normal spawner switching off marks the end of level 1's time, at most 0.05 s after
        // timeForLevels.
        Assert.True(RunUntil(() => !game.normalSpawner.active, 7));
        Assert.Equal(1, game.currentLevel);
        Assert.InRange(game.TimeElapsed, game.timeForLevels, game.timeForLevels + 0.05f);
        Assert.True(RunUntil(() => game.currentLevel == 2, 3));
        Assert.InRange(game.TimeElapsed, game.timeForLevels + game.timeBetweenLevels, game.timeForLevels + game.timeBetweenLevels + 0.1f);
        Assert.True(game.normalSpawner.active);
        Assert.Equal(1f, game.currentRobotLifeRate);

        // Level 5 doubles the life rate to 2, logs all 10 jobs, and sets the spawner's low delay
        // to 4 / 1.1^5 ≈ 2.4837.
        Assert.True(RunUntil(() => game.currentLevel == 5, 30));
        Assert.Equal(Strings.ENG_GAME_IMPROVED_ROBOTS, Shown("TextDisplayer"));
        Assert.Equal(2f, game.currentRobotLifeRate);
        Assert.Equal(10, Analytics.events.Single(e => e.Key == "onLevel5").Value["jobs"]);
        Assert.Equal(4f / Mathf.Pow(1.1f, 5), game.normalSpawner.delayRange.x, 4);
    }

    [Fact]
    public void EachLevelSwitchesOnItsSpawners()
    {
        GameManager game = StartGame();
        // One entry per level from 1 to 10: the normal spawner is always on, and at most one other
        // joins it.
        string[] expected = { "normal", "normal", "normal bunny", "normal rocket", "normal", "normal miniBunny", "normal parachuter", "normal bunny", "normal rocket", "normal super" };
        for (int level = 1; level <= expected.Length; level++)
        {
            Assert.True(RunUntil(() => game.currentLevel == level, 9));
            string active = (game.normalSpawner.active ? "normal" : "") + (game.parachuterSpawner.active ? " parachuter" : "")
                + (game.bunnySpawner.active ? " bunny" : "") + (game.rocketSpawner.active ? " rocket" : "")
                + (game.superSpawner.active ? " super" : "") + (game.miniBunnySpawner.active ? " miniBunny" : "");
            Assert.Equal(expected[level - 1], active);
        }
    }

    [Fact]
    public void RobotsReachingTheGoalTakeTheJobsUntilTheGameIsOver()
    {
        GameManager game = StartGame();
        // A robot that gets through costs one job, and the game goes on with restart still
        // disabled.
        Assert.True(RunUntil(() => Shown("JobsText") == "Jobs: 9", 80));
        Assert.False(Enabled("RestartButton"));

        // At game over the defeat shows, restart turns on, the time is saved as longest defense
        // and a most-kills score is posted.
        Assert.True(RunUntil(() => Shown("GameOverText") != null, 60));
        Assert.Equal(Strings.ENG_GAME_OVER, Shown("GameOverText"));
        Assert.True(game.defeatImage.enabled);
        Assert.True(Enabled("RestartButton"));
        Assert.Equal(game.TimeElapsed, PlayerPrefs.GetFloat(PlayerPreferences.LONGEST_DEFENSE_KEY));
        Assert.Contains(Social.scores, score => score.Key == GameIds.LEADERBOARD_MOST_KILLS);
    }

    [Fact]
    public void RestartReloadsAFreshGame()
    {
        // Buying the pistol drops money to 1500, so the 2500 seen after restart shows that nothing
        // carries over.
        GameManager game = StartGame();
        Click("PistolButton");
        Click("BuyButton");
        Assert.True(RunUntil(() => Enabled("RestartButton"), 140));

        Click("RestartButton");
        // Restart builds a new GameManager and leaves no robot from the old game.
        Assert.NotSame(game, Find<GameManager>());
        Assert.Equal(0, Count<Killable>());
        Click("GoButton");
        ShowsAFreshGame();
    }

    [Fact]
    public void WhileTheQuitPanelIsOpenNoInputIsHandledAndYesEndsTheGameForTheMenu()
    {
        GameManager game = StartGame();
        Engine.Run(1);
        // While the quit panel is open, a tap in the field and a tap on the pause spot do nothing:
        // no arrow, and the timer runs on.
        Click("QuitButton");
        Tap(600, 300);
        Tap(1240, 680);
        float time = game.TimeElapsed;
        Engine.Run(1);
        Assert.Equal(0, Count<Projectile>());
        Assert.True(game.TimeElapsed > time);

        // Yes logs quitGame with level 1 and 10 jobs, saves the time and returns to the menu with
        // the tip hidden.
        Click("QuitYesButton");
        var quit = Analytics.events.Last();
        Assert.Equal("quitGame", quit.Key);
        Assert.Equal(1, quit.Value["level"]);
        Assert.Equal(10, quit.Value["jobs"]);
        Assert.Equal(game.TimeElapsed, PlayerPrefs.GetFloat(PlayerPreferences.LONGEST_DEFENSE_KEY));
        Assert.Equal(Strings.ENG_BUTTON_PLAY, Shown("PlayButtonText"));
        Assert.Null(Shown("TipText"));

        StartGame();
        Engine.Run(1);
        ShowsAFreshGame();
        Assert.Equal("Time: 00:01", Shown("TimeText"));
    }

    // The HUD of a game at its start: level 1, all jobs, the starting money.
    private static void ShowsAFreshGame()
    {
        Assert.Equal("Level:\n1", Shown("LevelText"));
        Assert.Equal("Jobs: 10", Shown("JobsText"));
        Assert.Equal("Money: 2500 $", Shown("MoneyText"));
    }
}
