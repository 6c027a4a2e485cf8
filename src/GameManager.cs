/*
 * Runs one play session. Start gives the player starting money, enters level 1 with the bow and
 * then asks for a pause. Each Update then moves a level timer through an active phase and then a
 * break of timeBetweenLevels seconds, after which ChangeLevel raises the level. ChangeLevel
 * recomputes truck and plane prices, switches every spawner off and turns some back on by level
 * pattern, then shortens spawn delays. Money moves only through ChangeMoney, which also steps down
 * to a cheaper weapon and redraws the texts; jobs taken count down to game over, and kills are
 * batched before being reported.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// When set, Update jumps to level 5 once and afterwards only refreshes texts, so the level
	/// timer never advances.
	/// </summary>
	public bool DEBUGMODE;
	/// <summary>
	/// Multiplies currentRobotLifeRate on every level whose number divides by 5, including level 5,
	/// so the effect compounds each cycle.
	/// </summary>
	public float robotLifeMultiplier;
	public float currentRobotLifeRate;

	public Text jobsText;
	public Text scoreText;
	public Text timeText;
	public Text levelText;
	public Text gameOverText;
	public Text truckPriceText;
	public Text planePriceText;

	public GameObject planeInitPosition;
    public Image defeatImage;
    public Button restartGameButton;

    public GameObject textDisplayer;
    private PopupTextUtil popupTextUtil;

    /// <summary>
    /// Length in seconds of each active phase; together with timeBetweenLevels it fixes the elapsed
    /// time at which a level ends, as checked in Update.
    /// </summary>
    public float timeForLevels;
	public float timeBetweenLevels;
	/// <summary>
	/// Used as an exponent: truck price = truckPricePerLevel * level^power, so 1 gives linear
	/// growth and larger values grow faster.
	/// </summary>
	public float truckPricePerLevelPower = 1f;
	public float planePricePerLevelPower = 1f;
	public int maximumJobs;
	/// <summary>
	/// Each level change divides both ends of every spawner's delay range by this, cumulatively;
	/// for example 1.1 turns a 2–4 s range into about 1.82–3.64 s.
	/// </summary>
	public float spawnDelayDecreaser;
	public float specialLevelSpawnerDecreaser;
	public float startingMoney;
	public float truckPricePerLevel;
	public float planePricePerLevel;

	public Spawner normalSpawner;
	public Spawner parachuterSpawner;
	public Spawner bunnySpawner;
	public Spawner rocketSpawner;
	public Spawner superSpawner;
	public Spawner miniBunnySpawner;

	public PlayPauseButton pauseResumeHandler;

	/// <summary>
	/// Filled in Start; StopSpawners and decreaseDelayRangeOnSpawners loop over it, so a spawner
	/// left out of it is neither switched off nor sped up.
	/// </summary>
	private Spawner[]  spawners;

	public GameObject playerObject;
	private WeaponManager weaponManager;

	public int currentLevel = 1;
	private float timeElapsed;

	/// <summary>
	/// Each onImmigrantTookAJob call takes one job, and game over starts when it reaches zero.
	/// </summary>
	private int remainingJobs = 10;

	private int truckCounter;
	private int planeCounter;

	private float currentTruckPrice;
	private float currentPlanePrice;

	private float pauseTime;
	public float money;
	/// <summary>
	/// pausing is the automatic break between levels; it is separate from paused below, which is
	/// the player's pause.
	/// </summary>
	private bool pausing;
	private bool gameOver;
    public bool adOpenedOnIOS;
    /// <summary>
    /// Player pause flag set by OnPauseGame and cleared by OnResumeGame; while true, Update returns
    /// before any timer or text work.
    /// </summary>
    private bool paused;

    public float TimeElapsed
	{
		get{ return timeElapsed; }
	}

    private void Awake()
    {
        // Fetched in Awake because Start already calls ChangeWeapon through weaponManager.
        weaponManager = playerObject.GetComponent<WeaponManager>();
        popupTextUtil = textDisplayer.GetComponent<PopupTextUtil>();
        GoogleManager.i.gameTextUtil = popupTextUtil;
    }

    void Start () {

        AdManager.i.showBanner(AdManager.i.gameBannerView);

        // Must be built before ChangeLevel(1), since ChangeLevel stops and rescales spawners
        // through this array.
        spawners = new Spawner[] { normalSpawner, parachuterSpawner, bunnySpawner, rocketSpawner, superSpawner, miniBunnySpawner };

        money = startingMoney;
		// Level 1 turns on only the normal spawner and also divides spawn delays once, so play
		// starts with delays already reduced by spawnDelayDecreaser.
		ChangeLevel (1);
		weaponManager.ChangeWeapon ((int) Weapons.Bow);
		killsToFlush = 0;
        // pauseGame clicks the pause button only when not already paused, so the session opens
        // paused until the player resumes.
        pauseGame();
    }

    /// <summary>
    /// Kills counted since the last report to the achievement service.
    /// </summary>
    private int killsToFlush;

    void Update () {

        // Placed before the pause check so the ad follow-up still runs while the game is paused.
        if (AdManager.i.adOpenedOnIOS)
        {
            AdManager.i.AfterAdClickedOnIOS();           
        }

        if (paused)
        {
            return;
        }

        if (DEBUGMODE)
        {
			if (currentLevel != 5)
			{ 
                ChangeLevel(5);
			}
            refreshTexts();
            return;
        }

		// After game over only the texts update; the timer and level stay frozen.
		if (gameOver)
		{
            refreshTexts();
            return;
		}

        if (pausing)
        {
			timeElapsed += Time.deltaTime;
			pauseTime += Time.deltaTime;

			// The break ends on the first frame in which pauseTime exceeds timeBetweenLevels;
			// pauseTime is then reset for the next break.
			if (pauseTime > timeBetweenLevels)
			{
				pausing = false;
				ChangeLevel (++currentLevel);
				pauseTime = 0;
			}
        } else
        {            
			// Level n ends after n active phases plus n−1 breaks, because timeElapsed also runs
			// during breaks. With 60 s levels and 10 s breaks, level 3 ends past 200 s and level 4
			// past 270 s, 60 s after its break.
			if (timeElapsed > timeForLevels * currentLevel + timeBetweenLevels * (currentLevel - 1))
			{				
				pausing = true;
				// Spawners go quiet for the break; ChangeLevel turns the right ones back on.
				StopSpawners ();
			}

            // Time is added after the comparison, so the check uses the total up to the previous
            // frame.
            timeElapsed += Time.deltaTime;
        }
        refreshTexts();

    }

	void ChangeLevel(int newLevel)
	{
        currentLevel = newLevel;

        // Example: truckPricePerLevel 100 with power 1.5 at level 4 gives 100 * 4^1.5 = 800.
        currentTruckPrice = truckPricePerLevel * Mathf.Pow(currentLevel, truckPricePerLevelPower);
        currentPlanePrice = planePricePerLevel * Mathf.Pow(currentLevel, planePricePerLevelPower);

        // Achievements and the longest-defense time are sent on every level change, using the time
        // elapsed so far.
        GoogleManager.i.CheckLevelBasedAchievements(newLevel);
        GoogleManager.i.ChangeLongestDefenseIfNeeded(timeElapsed);
        AdManager.i.showBanner(AdManager.i.gameBannerView);

        // Clears all spawners so only the ones chosen below run: the normal spawner plus at most
        // one special spawner.
        StopSpawners();

		Debug.Log ("handleLevelChanges:" + currentLevel);

		switch (currentLevel)
		{		
		case 0:
			break;
		case 1:
			normalSpawner.active = true;
			break;
		default: //infinite
			normalSpawner.active = true;
			// From level 2 on, levels repeat in a five-step cycle by remainder. Remainder 2 adds
			// parachuters only after level 5 (7, 12, …), 3 adds bunnies, 4 adds rockets, 1 adds
			// mini bunnies (6, 11, …). Remainder 0 adds the super spawner only after level 6 (10,
			// 15, …), so level 5 adds nothing extra but still toughens robots.
			int levelModulo = currentLevel % 5;

			switch (levelModulo)
			{
			case 2:
				if (currentLevel > 5)
				{
					parachuterSpawner.active = true;
				}
				break;
			case 3:
				bunnySpawner.active = true;
				break;
			case 4:
				rocketSpawner.active = true;
				break;
			case 0:
				if (currentLevel > 6)
				{
					superSpawner.active = true;
				}

                ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_IMPROVED_ROBOTS : Strings.ENG_GAME_IMPROVED_ROBOTS);

				// Compounds: by level 10 the rate has been multiplied twice.
				currentRobotLifeRate *= robotLifeMultiplier;

				// Snapshot for analytics; each weapon's value is its "speed-damage-multi" upgrade
				// levels, such as "2-1-0".
				string eventName = "onLevel" + currentLevel;
				Dictionary<string, object> eventValues = new Dictionary<string, object>();

				eventValues.Add("jobs", remainingJobs);
				eventValues.Add("money", money);
				eventValues.Add("truck", truckCounter);
				eventValues.Add("w1", weaponManager.weapons[(int)Weapons.Bow].reloadSpeedLevel + "-" + weaponManager.weapons[(int)Weapons.Bow].damageLevel + "-" + weaponManager.weapons[(int)Weapons.Bow].multiShotLevel);
				eventValues.Add("w2", weaponManager.weapons[(int)Weapons.Pistol].reloadSpeedLevel + "-" + weaponManager.weapons[(int)Weapons.Pistol].damageLevel + "-" + weaponManager.weapons[(int)Weapons.Pistol].multiShotLevel);
				eventValues.Add("w3", weaponManager.weapons[(int)Weapons.MediumRifle].reloadSpeedLevel + "-" + weaponManager.weapons[(int)Weapons.MediumRifle].damageLevel + "-" + weaponManager.weapons[(int)Weapons.MediumRifle].multiShotLevel);
				eventValues.Add("w4", weaponManager.weapons[(int)Weapons.BigRifle].reloadSpeedLevel + "-" + weaponManager.weapons[(int)Weapons.BigRifle].damageLevel + "-" + weaponManager.weapons[(int)Weapons.BigRifle].multiShotLevel);

				Analytics.CustomEvent(eventName, eventValues);
                break;
			case 1:
				miniBunnySpawner.active = true;
				break;
			}
			break;
		}

        // Runs on every level change, including level 1 and the debug jump to level 5.
        decreaseDelayRangeOnSpawners();
    }

    private void decreaseDelayRangeOnSpawners()
    {
        foreach (Spawner spawner in spawners)
        {
            spawner.delayRange = new Vector2(spawner.delayRange.x / spawnDelayDecreaser, spawner.delayRange.y / spawnDelayDecreaser);
        }
    }

    /// <summary>
    /// Rebuilds all HUD texts, in Hungarian when the system language is Hungarian and in English
    /// otherwise; called each unpaused frame and after every money change.
    /// </summary>
    private void refreshTexts()
	{
        levelText.text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_LEVEL : Strings.ENG_GAME_LEVEL) + currentLevel;

        // Example: 125.7 s gives minutes 2 and seconds 5, shown as "02:05".
        int minutes = (int) (timeElapsed / 60);
		int seconds = (int)(timeElapsed % 60);

        timeText.text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_TIME : Strings.ENG_GAME_TIME) + minutes.ToString("00") + ":" + seconds.ToString("00");
        jobsText.text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_JOBS : Strings.ENG_GAME_JOBS) + remainingJobs;
        scoreText.text = (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_MONEY : Strings.ENG_GAME_MONEY) +  ((int)money).ToString() + " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);
        // Prices are cut down to whole numbers for display only; comparisons use the float values.
        truckPriceText.text = ((int)(currentTruckPrice)).ToString() +  " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);
        planePriceText.text = ((int)(currentPlanePrice)).ToString() + " " + (Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_CURRENCY : Strings.ENG_CURRENCY);
    }

    /// <summary>
    /// Positive values earn and negative values spend; callers check that the player can pay before
    /// passing a negative amount.
    /// </summary>
    public void ChangeMoney(float moneyChange)
	{
		money += moneyChange;

		// If the player can no longer afford the current weapon's bullets, the weapon drops to the
		// next lower id, one step per call.
		if (money < weaponManager.GetCurrentWeapon ().bulletPrice)
		{
			weaponManager.ChangeWeapon (weaponManager.GetCurrentWeapon().id - 1);
		}

        refreshTexts();

        // The flag is tested first so the unlock is sent only while the flag is still unset.
        if (!Achievements.ACHIEVEMENT_MONEYMAKER_UNLOCKED
            && money > Achievements.ACHIEVEMENT_MONEYMAKER_REQUIRED_MONEY)
        {
            Achievements.ACHIEVEMENT_MONEYMAKER_UNLOCKED = true;
            GoogleManager.i.UnlockAchievement(Achievements.ACHIEVEMENT_MONEYMAKER_ID);
        }
	}

	public void onImmigrantTookAJob()
	{
		// Pre-decrement: with 10 jobs the 10th call ends the game; later calls keep counting down,
		// but onGameOver returns at once.
		if (--remainingJobs <= 0)
		{
			onGameOver ();
		}
		Debug.Log ("onImmigrantTookAJob");
	}

	private void onGameOver()
	{
        // Guard makes repeat calls harmless, for example OnQuitGame after a defeat.
        if (gameOver)
        {
            return;
        }

        // Reports kills still waiting in the batch before the session ends.
        FlushKillsToAchievements();
        GoogleManager.i.ChangeLongestDefenseIfNeeded(timeElapsed);     
        gameOver = true;
        StopSpawners();

        gameOverText.enabled = true;
        defeatImage.enabled = true;
        restartGameButton.enabled = true;

        Debug.Log("onGameOver");
	}

	private void StopSpawners()
	{
		Debug.Log ("StopSpawners");

		foreach (Spawner spawner in spawners)
		{
			spawner.active = false;
		}
	}

	public void onRestartGame()
	{
		// Reloading the active scene rebuilds its objects and so resets this session's state.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

    public void OnPauseGame()
    {
        // Only sets the flag that Update checks; Time.timeScale is left as it is.
        paused = true;
    }

    public void OnResumeGame()
    {
        paused = false;
    }

	public void BuyNewWeaponButtonClicked()
	{
		Weapon currentWeapon = weaponManager.GetCurrentWeapon ();

		// Buying a weapon needs money of at least its price, while trucks and planes need strictly
		// more than theirs.
		if (money >= currentWeapon.weaponPrice)
		{
			ChangeMoney (currentWeapon.weaponPrice * -1);
			weaponManager.BuyWeapon (currentWeapon.id);
		}
		else
		{
			Debug.Log ("not enough money");
            ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_NOT_ENOUGH_MONEY : Strings.ENG_GAME_NOT_ENOUGH_MONEY);
		}
	}

    public void ShowMainText(string text)
    {
        popupTextUtil.ShowMainText(text);
    }

    public void OnKill()
    {
        if (gameOver)
        {
            return;
        }

        killsToFlush++;
        // Batch size grows with level: at level 3 kills are reported every 15.
        if (killsToFlush >=  5 * currentLevel)
        {
            FlushKillsToAchievements();
        }
    }

	public void FlushKillsToAchievements()
    {
        GoogleManager.i.IncrementTotalKills(killsToFlush);
        killsToFlush = 0;
    }

    public void OnQuitGame()
    {
        string eventName = "quitGame";
        Dictionary<string, object> eventValues = new Dictionary<string, object>();
        eventValues.Add("level", currentLevel);
        eventValues.Add("jobs", remainingJobs);
        eventValues.Add("money", money);
        eventValues.Add("time", timeElapsed);

        Analytics.CustomEvent(eventName, eventValues);

        // Quitting records its analytics event and then ends the session through the same path as
        // a defeat.
        onGameOver();
    }

    /// <summary>
    /// pauseGame and resumeGame act only when the paused flag shows a toggle is needed, and they go
    /// through pauseResumeHandler.Clicked instead of setting paused directly.
    /// </summary>
    public void pauseGame()
    {
        if (!paused)
        {
            pauseResumeHandler.Clicked();
        }
    }

    public void resumeGame()
    {
        if (paused)
        {
            pauseResumeHandler.Clicked();
        }
    }


    public void onSpecialWeaponSelected(SpecialWeapon specialWeapon)
    {
        switch (specialWeapon)
        {
            case SpecialWeapon.TRUCK:

                // Strictly greater, so holding exactly the price is not enough.
                if(money > currentTruckPrice)
                {
                    GameObject truckObject = (GameObject)Resources.Load("Prefab/Guns/Truck", typeof(GameObject));
                    // The truck appears 100 units above the player, with the player's rotation.
                    Vector2 position = new Vector2(playerObject.transform.position.x, playerObject.transform.position.y + 100);
                    Instantiate(truckObject, position, playerObject.transform.rotation);
                    // The charge goes through ChangeMoney, so the weapon fallback and text refresh
                    // apply here too.
                    ChangeMoney(currentTruckPrice * -1);
                    truckCounter++;
                }
                else
                {
                    ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_NOT_ENOUGH_MONEY : Strings.ENG_GAME_NOT_ENOUGH_MONEY);
                }

                break;
            case SpecialWeapon.PLANE:

                if (money > currentPlanePrice)
                {
                    GameObject planeObject = (GameObject)Resources.Load("Prefab/Guns/Plane", typeof(GameObject));                    
                    // Unlike the truck, the plane spawns at the fixed planeInitPosition object.
                    Instantiate(planeObject, planeInitPosition.transform.position, playerObject.transform.rotation);

                    ChangeMoney(currentPlanePrice * -1);
                    planeCounter++;
                }
                else
                {
                    ShowMainText(Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_NOT_ENOUGH_MONEY : Strings.ENG_GAME_NOT_ENOUGH_MONEY);
                }
                break;
        }

    }
}
