using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a text on the Text of its object, and hides it again after displayTime seconds.
/// </summary>
public class PopupTextUtil : MonoBehaviour
{
    public float displayTime = 2f;

    private Text mainText;
    private float remainingTime;

    private void Awake()
    {
        mainText = GetComponent<Text>();
        mainText.enabled = false;
    }

    private void Update()
    {
        if (remainingTime > 0)
        {
            remainingTime -= Time.deltaTime;
            mainText.enabled = remainingTime > 0;
        }
    }

    public void ShowMainText(string text)
    {
        mainText.text = text;
        mainText.enabled = true;
        remainingTime = displayTime;
    }
}
