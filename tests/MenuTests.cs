/*
 * Checks the menu scene: texts in the language that Open reads from LANG, the tip panel's cycle
 * and close, and the quit dialog played through Program.Main with commands fed on standard input.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Theory]
    [InlineData("en_US.UTF-8")]
    [InlineData("hu_HU.UTF-8")]
    public void MenuShowsItsTextsAndTheFirstTipInTheSystemLanguage(string language)
    {
        // Reopens the menu with this LANG in place of the English one that the constructor opened;
        // a hu prefix expects the Hungarian strings.
        Open(language);
        bool hungarian = language.StartsWith("hu");
        LanguageManager texts = Find<LanguageManager>();

        Assert.Equal(hungarian ? Strings.HUN_BUTTON_PLAY : Strings.ENG_BUTTON_PLAY, Shown("PlayButtonText"));
        Assert.Equal(hungarian ? Strings.HUN_BUTTON_TIP_CLOSE : Strings.ENG_BUTTON_TIP_CLOSE, Shown("CloseTipButtonText"));
        Assert.Equal(hungarian ? Strings.HUN_MENU_QUIT_DIALOG_TEXT : Strings.ENG_MENU_QUIT_DIALOG_TEXT, texts.quitGamePanelText.text);
        Assert.Equal(hungarian ? Strings.HUN_TIP_SIGN_IN : Strings.ENG_TIP_SIGN_IN, Shown("TipText"));
    }

    [Fact]
    public void NextTipCyclesThroughTheTipsAndCloseHidesThePanel()
    {
        // Three presses lead back to the sign-in tip shown first, so the panel cycles through
        // three tips.
        Click("NextTipButton");
        Assert.Equal(Strings.ENG_TIP_BULLETS, Shown("TipText"));
        Click("NextTipButton");
        Assert.Equal(Strings.ENG_TIP_SHOOTING, Shown("TipText"));
        Click("NextTipButton");
        Assert.Equal(Strings.ENG_TIP_SIGN_IN, Shown("TipText"));

        Click("CloseTipButton");
        Assert.Null(Shown("TipText"));
        Assert.Null(Shown("NextTipButtonText"));
    }

    [Fact]
    public void TheQuitDialogOpensNoClosesItAndYesEndsTheStart()
    {
        // Five pieces mean four "> " prompts were printed, and the last piece holds only the Yes
        // command, so the run ends after Yes and PlayButton is never read.
        string[] screens = Start("click QuitButton", "click QuitNoButton", "click QuitButton", "click QuitYesButton", "click PlayButton").Split("> ");
        Assert.DoesNotContain("QuitText", screens[0]);
        Assert.Contains("QuitText: " + Strings.ENG_MENU_QUIT_DIALOG_TEXT, screens[1]);
        Assert.DoesNotContain("QuitText", screens[2]);
        Assert.Equal("click QuitYesButton", screens[4].Trim());
        Assert.Equal(5, screens.Length);
        Assert.True(Engine.quit);
    }
}
