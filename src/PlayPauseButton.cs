using UnityEngine;

/// <summary>
/// Each click toggles the game between paused and running. Every live object hears OnPauseGame or
/// OnResumeGame.
/// </summary>
public class PlayPauseButton : MonoBehaviour
{
    private bool paused;

    public void Clicked()
    {
        paused = !paused;

        foreach (GameObject liveObject in FindObjectsOfType<GameObject>())
        {
            liveObject.SendMessage(paused ? "OnPauseGame" : "OnResumeGame", SendMessageOptions.DontRequireReceiver);
        }
    }
}
