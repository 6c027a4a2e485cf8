/*
 * Sets the menu labels once in Awake. Each Text field gets a Hungarian string when the device's
 * system language is Hungarian and an English one otherwise. Start and Update are empty, so the
 * labels are not updated while the scene runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour {

    /// <summary>
    /// All ten Text references must be assigned, since setTexts writes to each one with no null
    /// check.
    /// </summary>
    public Text loginButtonText;
    public Text playGameButtonText;
    public Text achievementsButtonText;
    public Text leaderboardsButtonText;

    public Text quitGamePanelText;
    public Text quitGamePanelQuitButtonText;
    public Text quitGamePanelCancelButtonText;

    public Text tipPanelNextTipButtonText;
    public Text tipPanelCloseButtonText;

    public Text rateButtonText;

    // Use this for initialization
    void Awake () {

        // Done in Awake so the labels are set before any Start method runs and before the first
        // frame is drawn.
        setTexts();

    }

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void setTexts()
    {
        // Only Hungarian has its own branch; every other system language falls back to English.
        if(Application.systemLanguage == SystemLanguage.Hungarian)
        {
            loginButtonText.text = Strings.HUN_BUTTON_LOGIN;
            playGameButtonText.text = Strings.HUN_BUTTON_PLAY;
            achievementsButtonText.text = Strings.HUN_BUTTON_ACHIEVEMENTS;
            leaderboardsButtonText.text = Strings.HUN_BUTTON_LEADERBOARDS;
            quitGamePanelText.text = Strings.HUN_MENU_QUIT_DIALOG_TEXT;
            quitGamePanelQuitButtonText.text = Strings.HUN_YES;
            quitGamePanelCancelButtonText.text = Strings.HUN_NO;
            tipPanelNextTipButtonText.text = Strings.HUN_BUTTON_TIP_NEXT;
            tipPanelCloseButtonText.text = Strings.HUN_BUTTON_TIP_CLOSE;
            rateButtonText.text = Strings.HUN_BUTTON_RATE;
        } else
        {
            loginButtonText.text = Strings.ENG_BUTTON_LOGIN;
            playGameButtonText.text = Strings.ENG_BUTTON_PLAY;
            achievementsButtonText.text = Strings.ENG_BUTTON_ACHIEVEMENTS;
            leaderboardsButtonText.text = Strings.ENG_BUTTON_LEADERBOARDS;
            quitGamePanelText.text = Strings.ENG_MENU_QUIT_DIALOG_TEXT;
            quitGamePanelQuitButtonText.text = Strings.ENG_YES;
            quitGamePanelCancelButtonText.text = Strings.ENG_NO;
            tipPanelNextTipButtonText.text = Strings.ENG_BUTTON_TIP_NEXT;
            tipPanelCloseButtonText.text = Strings.ENG_BUTTON_TIP_CLOSE;
            rateButtonText.text = Strings.ENG_BUTTON_RATE;
        }
    }
}
