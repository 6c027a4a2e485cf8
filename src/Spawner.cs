using UnityEngine;

/// <summary>
/// While active and not paused, makes a robot at its own place after a random delay of
/// delayRange.x to delayRange.y seconds, then draws the next delay.
/// </summary>
public class Spawner : MonoBehaviour
{
    public bool active;
    public Vector2 delayRange;
    public GameObject robotPrefab;

    private float timeUntilSpawn;
    private bool paused;

    private void Start()
    {
        timeUntilSpawn = Random.Range(delayRange.x, delayRange.y);
    }

    private void Update()
    {
        if (!active || paused)
        {
            return;
        }

        timeUntilSpawn -= Time.deltaTime;
        if (timeUntilSpawn <= 0)
        {
            GameObjectUtil.Instantiate(robotPrefab, transform.position);
            timeUntilSpawn = Random.Range(delayRange.x, delayRange.y);
        }
    }

    public void OnPauseGame()
    {
        paused = true;
    }

    public void OnResumeGame()
    {
        paused = false;
    }
}
