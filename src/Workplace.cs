using UnityEngine;

/// <summary>
/// The robots' goal. A robot that reaches it takes a job and leaves the field.
/// </summary>
public class Workplace : MonoBehaviour
{
    private GameManager gameManager;

    private void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.GetComponent<Killable>() != null)
        {
            gameManager.onImmigrantTookAJob();
            GameObjectUtil.Destroy(target.gameObject);
        }
    }
}
