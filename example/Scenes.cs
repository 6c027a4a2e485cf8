/*
 * Builds the Menu and Game scenes in code and registers each builder under its scene name.
 * SceneManager.LoadScene clears objects that are not kept, runs the builder, and wakes the live
 * objects only after the builder returns, so fields set right after AddComponent are in place
 * before any Awake. Before placing anything, the Game builder turns the gun, projectile, vehicle,
 * score and robot objects into Resources assets, which takes them out of the live scene; the
 * spawners then load the robot assets by path. Object names are also the handles Program uses: it
 * clicks buttons and prints texts, robots and sprites by gameObject.name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes and the prefabs, built in code as their files would hold them, with the settings
/// an inspector would show. The world is the 1280 x 720 screen: the player and the robots' goal on
/// the left, the robots coming from the right along the floor.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// AddScene stores each builder by name, so registering again replaces the earlier builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("Menu", Menu);
        SceneManager.AddScene("Game", Game);
    }

    public static void Menu()
    {
        // GoogleManager's Awake keeps the first instance across loads and destroys later copies,
        // so coming back to Menu still leaves a single GoogleManager.
        Make("GoogleManager").AddComponent<GoogleManager>();
        Make("EventManager").AddComponent<EventManager>();
        AdManager adManager = Make("AdManager").AddComponent<AdManager>();
        // These values are set before the scene wakes, so AdManager's Awake and Start already see
        // them.
        adManager.secondsToWaitForAd = 1f;
        adManager.adSleepModeInMinutes = 0.04f;
        TipManager tipManager = Make("TipManager").AddComponent<TipManager>();

        GameObject canvas = Make("Canvas");
        LanguageManager languageManager = canvas.AddComponent<LanguageManager>();
        // MakeButton adds no listener for a null action, so Login and Rate get no click handler
        // here; each caption Text goes to LanguageManager.
        languageManager.loginButtonText = Label(MakeButton("LoginButton", canvas, null));
        // A click from Program comes outside a frame, so LoadScene tears down the menu at once; a
        // click made inside a frame loads at the frame's end.
        languageManager.playGameButtonText = Label(MakeButton("PlayButton", canvas, () => SceneManager.LoadScene("Game")));
        languageManager.achievementsButtonText = Label(MakeButton("AchievementsButton", canvas, Social.ShowAchievementsUI));
        languageManager.leaderboardsButtonText = Label(MakeButton("LeaderboardsButton", canvas, Social.ShowLeaderboardUI));
        languageManager.rateButtonText = Label(MakeButton("RateButton", canvas, null));

        // The next and close buttons are children of the panel, so hiding the panel also hides
        // them.
        tipManager.tipPanel = Make("TipPanel", canvas);
        tipManager.tipText = MakeText("TipText", tipManager.tipPanel);
        languageManager.tipPanelNextTipButtonText = Label(MakeButton("NextTipButton", tipManager.tipPanel, () => tipManager.showNextTip()));
        languageManager.tipPanelCloseButtonText = Label(MakeButton("CloseTipButton", tipManager.tipPanel, () => tipManager.closeTip()));
        // TipManager shows it on its first start only.
        tipManager.tipPanel.SetActive(false);

        // QuitButton hangs on the canvas, not on the panel, so it stays usable while the panel is
        // hidden; the panel starts inactive and opens on that click.
        GameObject quitPanel = Make("QuitPanel", canvas);
        MakeButton("QuitButton", canvas, () => quitPanel.SetActive(true));
        quitPanel.SetActive(false);
        languageManager.quitGamePanelText = MakeText("QuitText", quitPanel);
        // Application.Quit sets Engine.quit, which ends Program's command loop before the screen
        // is printed again.
        languageManager.quitGamePanelQuitButtonText = Label(MakeButton("QuitYesButton", quitPanel, Application.Quit));
        languageManager.quitGamePanelCancelButtonText = Label(MakeButton("QuitNoButton", quitPanel, () => quitPanel.SetActive(false)));
    }

    private static void Game()
    {
        // Workplace finds this object with GameObject.Find("GameManager"), so this name must stay
        // as written.
        GameObject gameManagerObject = Make("GameManager");
        GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
        gameManagerObject.AddComponent<TimeManager>();
        // These values are set before the scene wakes, so GameManager's Awake and Start see them.
        gameManager.robotLifeMultiplier = 2f;
        gameManager.currentRobotLifeRate = 1f;
        gameManager.timeForLevels = 6f;
        gameManager.timeBetweenLevels = 2f;
        gameManager.maximumJobs = 10;
        gameManager.spawnDelayDecreaser = 1.1f;
        gameManager.specialLevelSpawnerDecreaser = 1.1f;
        gameManager.startingMoney = 2500f;
        gameManager.truckPricePerLevel = 300f;
        gameManager.planePricePerLevel = 500f;

        // This call must come before the MakeSpawner calls below. Resources.Load returns null for
        // a path that has not been added, which would leave a spawner with no prefab. On a second
        // load of Game, each Add replaces the asset already stored under that path.
        RegisterPrefabs();

        // Screen and world coordinates match, so the command tap 120 200 lands on the player's
        // position.
        GameObject player = Make("Player", null, 120, 200);
        gameManager.playerObject = player;
        WeaponManager weaponManager = player.AddComponent<WeaponManager>();
        weaponManager.upgradeLevelPriceMultiplier = 1.5f;
        weaponManager.reloadSpeedLevelMultiplier = 0.8f;
        weaponManager.damageLevelMultiplier = 1.5f;
        weaponManager.multiShotPriceMultiplier = 2f;
        FireProjectile fireProjectile = player.AddComponent<FireProjectile>();
        fireProjectile.multiShotDegree = 10f;
        fireProjectile.maxShotErrorDegree = 5f;

        GameObject canvas = Make("Canvas");
        gameManager.levelText = MakeText("LevelText", canvas);
        gameManager.timeText = MakeText("TimeText", canvas);
        gameManager.jobsText = MakeText("JobsText", canvas);
        gameManager.scoreText = MakeText("MoneyText", canvas);
        gameManager.gameOverText = MakeText("GameOverText", canvas);
        // Program prints only enabled Texts with non-empty text and only enabled Buttons, so these
        // stay off the printout until they are enabled.
        gameManager.gameOverText.enabled = false;
        gameManager.defeatImage = Make("DefeatImage", canvas).AddComponent<Image>();
        gameManager.defeatImage.enabled = false;
        gameManager.restartGameButton = MakeButton("RestartButton", canvas, () => gameManager.onRestartGame());
        gameManager.restartGameButton.enabled = false;
        gameManager.textDisplayer = Make("TextDisplayer", canvas);
        // The Text is added first because PopupTextUtil fetches it with GetComponent in Awake and
        // hides it.
        gameManager.textDisplayer.AddComponent<Text>();
        gameManager.textDisplayer.AddComponent<PopupTextUtil>();

        // This button is built without MakeButton, so it has no Image. A click resumes the game
        // and deactivates the button, so it works once per load of Game.
        GameObject startButton = Make("GoButton", canvas);
        startButton.AddComponent<Button>().onClick.AddListener(() =>
        {
            gameManager.resumeGame();
            startButton.SetActive(false);
        });
        weaponManager.buyButton = MakeButton("BuyButton", canvas, () => gameManager.BuyNewWeaponButtonClicked());
        weaponManager.upgradeSpeedButton = MakeButton("UpgradeSpeedButton", canvas, () => weaponManager.onUpgradeSpeedButtonClicked());
        weaponManager.upgradeSpeedButtonText = Label(weaponManager.upgradeSpeedButton);
        weaponManager.upgradeDamageButton = MakeButton("UpgradeDamageButton", canvas, () => weaponManager.onUpgradeDamageButtonClicked());
        weaponManager.upgradeDamageButtonText = Label(weaponManager.upgradeDamageButton);
        weaponManager.upgradeMultiButton = MakeButton("UpgradeMultiButton", canvas, () => weaponManager.onUpgradeMultiShotButtonClicked());
        weaponManager.upgradeMultiButtonText = Label(weaponManager.upgradeMultiButton);
        // The buy caption is created, but no field keeps a reference to it.
        Label(weaponManager.buyButton);
        // The button names come from the enum; PistolButton, for example, calls ChangeWeapon(2).
        // Each foreach pass has its own weapon variable, so every lambda keeps its own value.
        foreach (Weapons weapon in new[] { Weapons.Bow, Weapons.Pistol, Weapons.MediumRifle, Weapons.BigRifle })
        {
            MakeButton(weapon + "Button", canvas, () => weaponManager.ChangeWeapon((int)weapon));
        }
        gameManager.truckPriceText = Label(MakeButton("TruckButton", canvas, () => gameManager.onSpecialWeaponSelected(SpecialWeapon.TRUCK)));
        gameManager.planePriceText = Label(MakeButton("PlaneButton", canvas, () => gameManager.onSpecialWeaponSelected(SpecialWeapon.PLANE)));

        GameObject quitPanel = Make("QuitPanel", canvas);
        MakeButton("QuitButton", canvas, () => quitPanel.SetActive(true));
        quitPanel.SetActive(false);
        GameLanguageManager languageManager = canvas.AddComponent<GameLanguageManager>();
        languageManager.startGameButtonText = Label(startButton.GetComponent<Button>());
        languageManager.gameOverText = gameManager.gameOverText;
        languageManager.quitGamePanelText = MakeText("QuitText", quitPanel);
        // OnQuitGame runs before the load, because LoadScene called outside a frame destroys the
        // objects that are not kept right away.
        languageManager.quitGamePanelYesButtonText = Label(MakeButton("QuitYesButton", quitPanel, () =>
        {
            gameManager.OnQuitGame();
            SceneManager.LoadScene("Menu");
        }));
        languageManager.quitGamePanelNoButtonText = Label(MakeButton("QuitNoButton", quitPanel, () => quitPanel.SetActive(false)));

        // Both input scripts sit on this object and share the player; the confirmation panel is
        // the same one that QuitButton opens.
        GameObject inputManagerObject = Make("InputManager");
        inputManagerObject.AddComponent<TouchInputManager>().playerObject = player;
        InputManager inputManager = inputManagerObject.AddComponent<InputManager>();
        inputManager.playerObject = player;
        inputManager.quitConfirmationPanel = quitPanel;
        inputManager.buttonClickListener = inputManagerObject.AddComponent<ButtonClickListener>();
        inputManager.buttonClickDelay = 0.2f;

        // This is a world object, not a UI Button, so the click command cannot find it and the
        // buttons line leaves it out. Its 60 x 60 trigger spans x 1210–1270 and y 650–710.
        GameObject pauseButton = Make("PauseButton", null, 1240, 680);
        pauseButton.tag = "UI";
        Box(pauseButton, 60, 60).isTrigger = true;
        gameManager.pauseResumeHandler = pauseButton.AddComponent<PlayPauseButton>();

        // The floor box is centred at (640, 50) and measures 1400 x 100, so it spans x −60 to 1340
        // and y 0 to 100, with its top at y 100. The obstacle, centred at y 125 and 50 tall, spans
        // y 100–150 and sits on the floor.
        Box(Make("Floor", null, 640, 50), 1400, 100).gameObject.tag = "Floor";
        Box(Make("Obstacle", null, 700, 125), 60, 50).gameObject.tag = "Solid";
        // The 40 x 600 trigger spans x 0–40 and y 100–700. Any object with a Killable that enters
        // it counts as a job taken and is destroyed.
        GameObject workplace = Make("Workplace", null, 20, 400);
        Box(workplace, 40, 600).isTrigger = true;
        workplace.AddComponent<Workplace>();
        gameManager.planeInitPosition = Make("PlaneInitPosition", null, -60, 170);
        GameObject flower = Make("PowerUpFlower", null, 640, 450);
        flower.AddComponent<SpriteRenderer>();
        Box(flower, 40, 40).isTrigger = true;
        flower.AddComponent<PowerUpFlower>();

        // The ground spawners sit just right of the 1280-wide screen, each raised by half its
        // robot's height above the floor top. Normal at y 140 with an 80-tall box has its feet at
        // 100; Super at 150 with 100 and MiniBunny at 115 with 30 also land at 100. The last two
        // numbers are the delay range in seconds. A spawner does nothing until its active flag is
        // set.
        gameManager.normalSpawner = MakeSpawner("NormalSpawner", 1300, 140, 4f, 7f, "Prefab/Robots/Normal");
        gameManager.parachuterSpawner = MakeSpawner("ParachuterSpawner", 1000, 650, 5f, 8f, "Prefab/Robots/Parachuter");
        gameManager.bunnySpawner = MakeSpawner("BunnySpawner", 1300, 130, 4f, 7f, "Prefab/Robots/Bunny");
        gameManager.rocketSpawner = MakeSpawner("RocketSpawner", 1300, 350, 5f, 8f, "Prefab/Robots/Rocket");
        gameManager.superSpawner = MakeSpawner("SuperSpawner", 1300, 150, 6f, 9f, "Prefab/Robots/Super");
        gameManager.miniBunnySpawner = MakeSpawner("MiniBunnySpawner", 1300, 115, 4f, 7f, "Prefab/Robots/MiniBunny");
    }

    private static void RegisterPrefabs()
    {
        // Each gun asset gets a sprite and a body without gravity, but no collider.
        foreach (string gun in new[] { "Bow", "Pistol", "MediumRifle", "BigRifle" })
        {
            GameObject gunObject = Make(gun);
            gunObject.AddComponent<SpriteRenderer>();
            gunObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
            Resources.Add("Prefab/Guns/" + gun, gunObject);
        }
        // An arrow gets 2.5 times normal gravity and a bullet plain gravity, so arrows drop
        // faster.
        AddProjectile("Arrow", 2.5f);
        AddProjectile("PistolBullet", 1f);
        AddProjectile("RifleBullet", 1f);

        // The truck's InstantVelocity gets (200, 0) and it has gravity scale 30. The plane gets
        // (300, 0) with no gravity, and it takes the Truck script but not Climb.
        GameObject truck = MakeBody("Truck", 80, 40, 30f, 200f);
        truck.tag = "SpecialWeapon";
        truck.AddComponent<Truck>();
        truck.AddComponent<Climb>();
        Resources.Add("Prefab/Guns/Truck", truck);
        GameObject plane = MakeBody("Plane", 100, 30, 0f, 300f);
        plane.tag = "SpecialWeapon";
        plane.AddComponent<Truck>();
        Resources.Add("Prefab/Guns/Plane", plane);

        GameObject score = Make("DisplayedScore");
        score.AddComponent<Text>();
        Resources.Add("Prefab/UI/DisplayedScore", score);

        // The arguments are width, height, gravity scale, speed, life, score and jump power. Every
        // speed is negative, so each robot's velocity points left, toward the Workplace. Only
        // Bunny and MiniBunny have a jump power above zero.
        AddRobot("Normal", Enemy.NORMAL_WALKING_ROBOT, 40, 80, 30f, -20f, 1f, 10f, 0f).AddComponent<Climb>();
        AddRobot("Parachuter", Enemy.FLYING_ROBOT, 40, 80, 0.3f, -20f, 1f, 15f, 0f);
        AddRobot("Bunny", Enemy.BUNNY_ROBOT, 40, 60, 30f, -30f, 2f, 15f, 200f).AddComponent<Climb>();
        AddRobot("Rocket", Enemy.ROCKET_ROBOT, 60, 30, 0f, -60f, 1f, 20f, 0f);
        AddRobot("Super", Enemy.SUPER_WALKING_ROBOT, 50, 100, 30f, -15f, 4f, 30f, 0f).AddComponent<Climb>();
        AddRobot("MiniBunny", Enemy.MINI_BUNNY_ROBOT, 24, 30, 30f, -45f, 1f, 20f, 150f).AddComponent<Climb>();
    }

    private static void AddProjectile(string name, float gravityScale)
    {
        GameObject projectile = Make(name);
        projectile.tag = "Projectile";
        projectile.AddComponent<SpriteRenderer>();
        projectile.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        Box(projectile, 16, 4);
        projectile.AddComponent<RotatedProjectile>();
        Resources.Add("Prefab/Projectiles/" + name, projectile);
    }

    // Walking robots climb: they get Climb from the caller.
    private static GameObject AddRobot(string name, Enemy type, float width, float height, float gravityScale, float speed, float life, float score, float jumpPower)
    {
        // The asset is named with a Robot suffix, for example NormalRobot; Program prints robots
        // by this name with (Clone) removed.
        GameObject robot = MakeBody(name + "Robot", width, height, gravityScale, speed);
        robot.tag = "Enemy";
        robot.AddComponent<Animator>();
        Killable killable = robot.AddComponent<Killable>();
        killable.type = type;
        killable.maxLife = life;
        killable.baseScore = score;
        // The three score multipliers are the same for every kind of robot; only baseScore
        // differs.
        killable.distanceMultiplierForScore = 1f;
        killable.velocityMultiplierForScore = 0.02f;
        killable.timeMultiplierForScore = 0.01f;
        robot.AddComponent<RobotManager>();
        if (jumpPower > 0)
        {
            robot.AddComponent<BunnyJump>().jumpPower = jumpPower;
        }
        // The assets are stored under paths such as Prefab/Robots/Normal, which are the paths the
        // spawners load.
        Resources.Add("Prefab/Robots/" + name, robot);
        return robot;
    }

    private static GameObject MakeBody(string name, float width, float height, float gravityScale, float speed)
    {
        GameObject body = Make(name);
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        Box(body, width, height);
        // The speed becomes only the x part of the velocity; the y part is zero.
        body.AddComponent<InstantVelocity>().velocity = new Vector2(speed, 0f);
        return body;
    }

    private static Spawner MakeSpawner(string name, float x, float y, float minDelay, float maxDelay, string robot)
    {
        Spawner spawner = Make(name, null, x, y).AddComponent<Spawner>();
        spawner.delayRange = new Vector2(minDelay, maxDelay);
        // Load returns null for an unknown path, and the cast keeps the null.
        spawner.robotPrefab = (GameObject)Resources.Load(robot, typeof(GameObject));
        return spawner;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        // The position is set before parenting. SetParent keeps the world position by default, so
        // (x, y) stays a world point.
        gameObject.transform.position = new Vector2(x, y);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
        }
        return gameObject;
    }

    /// <summary>
    /// The box is centred on the object. It is returned so callers can set isTrigger or a tag on
    /// it.
    /// </summary>
    private static BoxCollider2D Box(GameObject gameObject, float width, float height)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    private static Text MakeText(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        // Every button built here gets an Image along with the Button; a null action leaves it
        // with no listener.
        GameObject buttonObject = Make(name, parent);
        buttonObject.AddComponent<Image>();
        Button button = buttonObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    // The button's caption, a Text on a child object.
    private static Text Label(Button button)
    {
        // The caption is named after its button, for example PlayButtonText, and that is the label
        // Program prints for it.
        return MakeText(button.gameObject.name + "Text", button.gameObject);
    }
}
