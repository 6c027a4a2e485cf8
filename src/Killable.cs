/*
 * Gives an object hit points and handles its death. Life starts at maxLife scaled by the
 * GameManager's currentRobotLifeRate. A collision with an object tagged specialWeaponTag kills at
 * once, while a targetTag object carrying a Projectile subtracts that projectile's Damage. On
 * death it records the kill event, tells the GameManager, and pays out a score that grows with
 * distance to the player, the body's speed and elapsed game time. It then shows that score as UI
 * text, resets each AbstractBehaviour on the object, deactivates and destroys the object, and
 * raises KillCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Killable : MonoBehaviour
{
    public Enemy type;
    public delegate void OnKill();
    public event OnKill KillCallback;

    public string targetTag = "Projectile";
    public string specialWeaponTag = "SpecialWeapon";
    public float maxLife = 1.0f;
    public float baseScore = 10;

    /// <summary>
    /// Weights for how much speed, distance and elapsed time add to the score; a weight of 0 makes
    /// that factor exactly 1.
    /// </summary>
    public float velocityMultiplierForScore;
    public float distanceMultiplierForScore;
    public float timeMultiplierForScore;

    private float currentLife;
    private Rigidbody2D body2d;
    private GameManager gameManager;
    private GameObject playerObject;
    private GameObject canvasObject;
    private GameObject displayedScoreObject;
    private bool paused;

    private void Awake()
    {
        // Relies on scene objects named GameManager, Player and Canvas, and on a prefab at this
        // Resources path; later code dereferences all four.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        playerObject = GameObject.Find("Player");
        body2d = GetComponent<Rigidbody2D>();
        canvasObject = GameObject.Find("Canvas");
        displayedScoreObject = (GameObject) Resources.Load("Prefab/UI/DisplayedScore", typeof(GameObject));
    }

    // Use this for initialization
    void Start()
    {
        currentLife = maxLife;
        // Example: maxLife 1 with currentRobotLifeRate 3 gives 3 life, so three hits of Damage 1
        // are needed.
        currentLife *= gameManager.currentRobotLifeRate;
    }

	// Update is called once per frame
	void Update () {
        if (paused) {
		}
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        var colliderObject = collision.gameObject;

        if (colliderObject == null)
        {
            return;
        }
        
        // A special weapon kills regardless of remaining life and needs no Projectile component.
        if (colliderObject.tag == specialWeaponTag)
        {
            OnKilled();
            return;
        }

        if (colliderObject != null)
        {
            // An object without a Projectile component is ignored, even if it carries targetTag.
            Projectile projectile = colliderObject.GetComponent<Projectile>();
            if (projectile == null)
            {
                return;
            }
        }
        else
        {
            return;
        }

        // The tag is also required: a Projectile on an object with another tag does no damage.
        if (colliderObject.tag == targetTag) {
            float projectileDamage = colliderObject.GetComponent<Projectile>().Damage;
            currentLife -= projectileDamage;
            if (currentLife <= 0) {
                OnKilled();
            }
        }
    }

    private void OnKilled()
    {
        trackKillEvent();
        gameManager.OnKill();
        // Start runs only once per component, so this refill is what gives the object full life if
        // it is made active again later.
        currentLife = maxLife;
        currentLife *= gameManager.currentRobotLifeRate;
        float score = CalculateScore();
        gameManager.ChangeMoney(score);
        ShowScore(score);

        foreach (AbstractBehaviour behaviour in gameObject.GetComponents<AbstractBehaviour>())
        {
            // Lets each behaviour clear its own state; Climb, for example, stops climbing here.
            behaviour.OnReset();
        }
        gameObject.SetActive(false);
        GameObjectUtil.Destroy(gameObject);

        // Raised after the object is deactivated and handed to GameObjectUtil.Destroy, so
        // subscribers see it already inactive.
        if (KillCallback != null)
        {
            KillCallback();
        }
    }

    private float CalculateScore()
    {
        // Score is baseScore * (1 + distance * distanceMultiplierForScore) * (1 + speed *
        // velocityMultiplierForScore) * (1 + time * timeMultiplierForScore). Example: baseScore
        // 10, distance factor 0.5 with weight 2, speed weight 0, and 30 s with weight 0.01 give 10
        // * 2 * 1 * 1.3 = 26.
        float currentScore = baseScore;
        float scoreMultiplier = 1.0f;
        scoreMultiplier *= getOnePlusMultiplier(CalculateDistanceMultiplier(), distanceMultiplierForScore);
        Debug.Log("distance: " + scoreMultiplier);
        scoreMultiplier *= getOnePlusMultiplier(CalculatorUtil.CalculatePower(body2d.velocity), velocityMultiplierForScore);
        Debug.Log("velocity: " + scoreMultiplier);
        scoreMultiplier *= getOnePlusMultiplier(gameManager.TimeElapsed, timeMultiplierForScore);
        Debug.Log("timeElapsed: " + scoreMultiplier);
        currentScore *= scoreMultiplier;
        Debug.Log("score: " + currentScore);

        return currentScore;
    }

    // Formula: (1 + baseNum * multiplier)
    // With 0 multiplier returns 1
    private float getOnePlusMultiplier(float baseNum, float multiplier)
    {
        return 1 + (baseNum * multiplier);
    }

    // Distance from the player, relative to the screen width
    private float CalculateDistanceMultiplier()
    {
        float distance = CalculatorUtil.CalculatePower(new Vector2(this.transform.position.x - playerObject.transform.position.x, this.transform.position.y - playerObject.transform.position.y));
        // The distance is divided by Screen.width in pixels, so the same world distance yields a
        // smaller factor on a screen with a higher resolution.
        float distanceMultiplier = distance / Screen.width;

        return distanceMultiplier;
    }

    private void ShowScore(float score)
    {
        // The text is parented to the Canvas without keeping its world position, then placed at
        // the enemy's screen point from the main camera. It shows the score truncated to an int,
        // so 26.9 shows 26.
        GameObject instantiadedScoreObject = Instantiate(displayedScoreObject);
        instantiadedScoreObject.transform.SetParent(canvasObject.transform, false);
        Vector3 position = Camera.main.WorldToScreenPoint(this.transform.position);
        instantiadedScoreObject.transform.position = position;
        Text scoreText = instantiadedScoreObject.GetComponent<Text>();
        scoreText.fontSize = 40;
        scoreText.text = ((int)score) + "";
    }

    public void OnPauseGame()
    {
        this.paused = true;
    }

    public void OnResumeGame()
    {
        this.paused = false;
    }

    void trackKillEvent() {
        EventTrackerUtil.trackKillEvent(Events.enemyKillEvents, type);
    }
}
