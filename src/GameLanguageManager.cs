/*
 * Sets five UI labels once at start: Hungarian strings when the device's system language is
 * Hungarian, and English strings for every other language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLanguageManager : MonoBehaviour
{

    public Text startGameButtonText;
    public Text gameOverText;
    public Text quitGamePanelText;
    public Text quitGamePanelYesButtonText;
    public Text quitGamePanelNoButtonText;

    private void Start()
    {
        // Each label repeats the same language check, so adding a label means adding one more line
        // of this form with its own string pair.
        startGameButtonText.text = Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_BUTTON_BEFORE_GAME_GO : Strings.ENG_BUTTON_BEFORE_GAME_GO;
        gameOverText.text = Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_OVER : Strings.ENG_GAME_OVER;
        quitGamePanelText.text = Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_GAME_QUIT_DIALOG_TEXT : Strings.ENG_GAME_QUIT_DIALOG_TEXT;
        quitGamePanelYesButtonText.text = Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_YES : Strings.ENG_YES;
        quitGamePanelNoButtonText.text = Application.systemLanguage == SystemLanguage.Hungarian ? Strings.HUN_NO : Strings.ENG_NO;

    }


    private void Update()
    {
    }

}
