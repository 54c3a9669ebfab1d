/*
 * Walks the menu scene with simulated key presses and checks which panels show and where the
 * cursor sits. Key presses take effect at once, since most checks follow Host.Key with no frame.
 * Loading another scene needs an Engine.Frame before its objects can be found. OpenMainMenu waits
 * out the title scroll and presses space, and OpenSettings goes one row down from Play and enters.
 * Only the waiting-screen test runs frames paced by the real clock, because the prompt's first
 * appearance is checked in wall time.
 */
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

public class MenuTests
{
    static void OpenMainMenu()
    {
        Host.Load(0);
        // 4.1 s is just past the moment, between 3.8 and 4.0 s, when the waiting screen appears.
        Host.Run(4.1f);
        Host.Key("space");
    }

    static void OpenSettings()
    {
        OpenMainMenu();
        Host.Key("downArrow");
        Host.Key("enter");
        Engine.Frame();
    }

    [Fact]
    public void TitleShowsOnlyTheBackgroundUntilItHasScrolled()
    {
        Host.Load(0);
        // At load every menu and the cursor are hidden. The menu name doubles as the failure
        // message.
        foreach (string menu in new[] { "WaitingMenu", "MainMenu", "SettingsMenu", "CreditsMenu", "HowToPlay", "Cursor" })
            Assert.False(Host.Find(menu).activeSelf, menu);
        // The waiting screen is still hidden at 3.8 s and shown by 4.0 s, with the background
        // scrolled to y = 1280.
        Host.Run(3.8f);
        Assert.False(Host.Find("WaitingMenu").activeSelf);
        Host.Run(0.2f);
        Assert.True(Host.Find("WaitingMenu").activeSelf);
        Assert.Equal(1280, Host.At("Background").y);
    }

    [Fact]
    public void WaitingScreenGrowsTheLogoShowsTheBlinkingPromptAndSpaceOpensTheMainMenu()
    {
        static void Paced(double seconds)
        {
            // Sleeps about 20 ms between frames, so frames come at roughly real-time pace for
            // behaviour timed by the wall clock rather than by frames.
            for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < seconds; Thread.Sleep(20)) Engine.Frame();
        }
        Host.Load(0);
        WaitingMenu waiting = Host.Find("WaitingMenu").GetComponent<WaitingMenu>();
        (waiting.animChance, waiting.approx) = (2, 0);
        Host.Run(4.1f);
        Animator logo = Host.Find("Logo").GetComponent<Animator>();
        GameObject info = Host.Find("Info");
        // The logo is in S-PASS as soon as the waiting screen is up, and 0.9 s later it has grown
        // to twice its size.
        Assert.Equal("S-PASS", logo.state);
        Host.Run(0.9f);
        Assert.Equal(new Vector3(2, 2, 2), logo.transform.localScale);
        var clock = Stopwatch.StartNew();
        while (!info.activeSelf && clock.Elapsed.TotalSeconds < 5) Paced(0.02);
        Assert.InRange(clock.Elapsed.TotalSeconds, 1.9, 3.5);
        // The prompt then blinks on fixed frames: 0.52 s (26 frames) hides it and another 0.52 s
        // shows it again.
        Host.Run(0.52f);
        Assert.False(info.activeSelf);
        Host.Run(0.52f);
        Assert.True(info.activeSelf);

        // Forced to Idle, the logo must be back in S-PASS within 2.1 s of paced play.
        logo.Play("Idle");
        Paced(2.1);
        Assert.Equal("S-PASS", logo.state);

        // Space acts with no frame: the main menu and cursor come on and the waiting screen goes
        // off.
        Host.Key("space");
        Assert.True(Host.Find("MainMenu").activeSelf);
        Assert.True(Host.Find("Cursor").activeSelf);
        Assert.False(Host.Find("WaitingMenu").activeSelf);
    }

    [Fact]
    public void MainMenuCursorWrapsBothWays()
    {
        OpenMainMenu();
        string[] places = { "Play", "Settings", "Credits", "Quit" };
        // Four presses from Play go to Settings, Credits, Quit and, by i % 4 = 0, back to Play.
        // One press up from Play then wraps to Quit.
        for (int i = 1; i <= 4; i++)
        {
            Host.Key("downArrow");
            Assert.Equal(Host.At(places[i % 4]), Host.At("Cursor"));
        }
        Host.Key("upArrow");
        Assert.Equal(Host.At("Quit"), Host.At("Cursor"));
    }

    [Fact]
    public void MainMenuEnterOpensWhatTheCursorIsOn()
    {
        OpenMainMenu();
        Host.Key("enter");
        // Play loads the player selection scene, so a frame passes before SelectPlayer can be
        // found.
        Engine.Frame();
        Assert.NotNull(Object.FindObjectOfType<SelectPlayer>());

        OpenMainMenu();
        Host.Key("downArrow");
        Host.Key("enter");
        Assert.True(Host.Find("SettingsMenu").activeSelf);
        Assert.False(Host.Find("MainMenu").activeSelf);
        // Settings opens with the cursor on its first row, Volume.
        Assert.Equal(Host.At("Volume"), Host.At("Cursor"));

        OpenMainMenu();
        Host.Key("downArrow");
        Host.Key("downArrow");
        Host.Key("enter");
        Assert.True(Host.Find("CreditsMenu").activeSelf);
        // Opening credits hides the cursor.
        Assert.False(Host.Find("Cursor").activeSelf);

        OpenMainMenu();
        // Up from Play wraps to Quit, which here only sets Application.QuitRequested.
        Host.Key("upArrow");
        Host.Key("enter");
        Assert.True(Application.QuitRequested);

        // An Enter held from the waiting screen and let go as the main menu opens is ignored once.
        Host.Load(0);
        Host.Run(4.1f);
        // Press and release arrive through InputAction.Send with no frame between them, so the
        // release lands in the same frame the main menu opens.
        InputAction.Send("<Keyboard>/enter", true);
        InputAction.Send("<Keyboard>/space", true);
        InputAction.Send("<Keyboard>/enter", false);
        Engine.Frame();
        Assert.Null(Object.FindObjectOfType<SelectPlayer>());
        Host.Key("enter");
        Engine.Frame();
        Assert.NotNull(Object.FindObjectOfType<SelectPlayer>());
    }

    [Fact]
    public void SettingsRowsWrapTheTimeRowTogglesAndEscapeReturns()
    {
        OpenSettings();
        // Settings rows run Volume, TimeFormat, HowToPlayRow, Back. Up from Volume wraps to Back,
        // and two downs from Back reach TimeFormat.
        Host.Key("upArrow");
        Assert.Equal(Host.At("Back"), Host.At("Cursor"));
        Host.Key("downArrow");
        Host.Key("downArrow");
        Assert.Equal(Host.At("TimeFormat"), Host.At("Cursor"));
        // Enter on TimeFormat leaves getTimeType false, with MinutesCheck marked instead of
        // SecondsCheck.
        Host.Key("enter");
        Assert.False(Host.Find("SettingsMenu").GetComponent<SettingsMenu>().getTimeType());
        Assert.False(Host.Find("SecondsCheck").activeSelf);
        Assert.True(Host.Find("MinutesCheck").activeSelf);
        // Escape returns to the main menu with the cursor back on Settings.
        Host.Key("escape");
        Assert.True(Host.Find("MainMenu").activeSelf);
        Assert.False(Host.Find("SettingsMenu").activeSelf);
        Assert.Equal(Host.At("Settings"), Host.At("Cursor"));
    }

    [Fact]
    public void SettingsLeftFromTheBackRowOpenAgainOnTheVolumeRow()
    {
        OpenSettings();
        // Three downs from Volume reach Back, and Enter there acts like Escape.
        for (int i = 0; i < 3; i++) Host.Key("downArrow");
        Host.Key("enter");
        Assert.True(Host.Find("MainMenu").activeSelf);
        Assert.Equal(Host.At("Settings"), Host.At("Cursor"));
        // Reopening puts the cursor back on Volume, not on Back where it was left, as the muting
        // Enter that follows proves.
        Host.Key("enter");
        Assert.Equal(Host.At("Volume"), Host.At("Cursor"));
        Host.Key("enter");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Host.Find("MuteCheck").activeSelf);
    }

    [Fact]
    public void VolumeStepsStayWithinZeroAndOneAndZeroMutes()
    {
        OpenSettings();
        // Settings opens at volume 0.5, even though Host.Load set 1, and each step is 0.1. One
        // right gives 0.6, and the slider sits at -62 + 0.6 × 122.5 = 11.5.
        Host.Key("rightArrow");
        Assert.Equal(0.6f, AudioListener.volume, 4);
        Assert.Equal(-62 + 0.6f * 122.5f, Host.Find("Slider").transform.localPosition.x, 2);
        // Six more steps would reach 1.2 but stop at 1. Ten steps down from 1 stop at 0, which
        // also marks MuteCheck.
        for (int i = 0; i < 6; i++) Host.Key("rightArrow");
        Assert.Equal(1, AudioListener.volume);
        for (int i = 0; i < 10; i++) Host.Key("leftArrow");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Host.Find("MuteCheck").activeSelf);
    }

    [Fact]
    public void EnterOnTheVolumeRowMutesAndRestores()
    {
        OpenSettings();
        // Enter mutes: volume 0, MuteCheck shown and SoundCheck hidden. Left while muted keeps 0.
        Host.Key("enter");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Host.Find("MuteCheck").activeSelf);
        Assert.False(Host.Find("SoundCheck").activeSelf);
        Host.Key("leftArrow");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Host.Find("MuteCheck").activeSelf);
        // A second Enter restores the 0.5 held before muting.
        Host.Key("enter");
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(Host.Find("SoundCheck").activeSelf);

        // Right unmutes a full volume without going past 1.
        for (int i = 0; i < 5; i++) Host.Key("rightArrow");
        // Five rights took 0.5 to 1 and Enter muted, so Right brings back 1. The slider's 60.5 is
        // -62 + 1 × 122.5.
        Host.Key("enter");
        Host.Key("rightArrow");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(60.5f, Host.Find("Slider").transform.localPosition.x);
    }

    [Fact]
    public void HowToPlayLogsOnEnterAndEscapeReturnsToItsSettingsRow()
    {
        OpenSettings();
        // Two downs from Volume reach HowToPlayRow. The page opens with the cursor on its back
        // entry.
        Host.Key("downArrow");
        Host.Key("downArrow");
        Host.Key("enter");
        Assert.True(Host.Find("HowToPlay").activeSelf);
        Assert.Equal(Host.At("HowToPlayBack"), Host.At("Cursor"));
        // Enter on that entry only prints a line containing "coming soon" and stays on the page.
        Assert.Contains("coming soon", Host.Output(() => Host.Key("enter")));
        // Escape goes back to settings on HowToPlayRow, so Enter reopens the page.
        Host.Key("escape");
        Assert.True(Host.Find("SettingsMenu").activeSelf);
        Assert.Equal(Host.At("HowToPlayRow"), Host.At("Cursor"));
        Host.Key("enter");
        Assert.True(Host.Find("HowToPlay").activeSelf);
    }

    [Fact]
    public void CreditsIgnoreOtherKeysAndEscapeReturnsToTheCreditsPlace()
    {
        OpenMainMenu();
        Host.Key("downArrow");
        Host.Key("downArrow");
        Host.Key("enter");
        // None of these keys leaves credits, not even Enter.
        foreach (string key in new[] { "upArrow", "downArrow", "leftArrow", "rightArrow", "enter" }) Host.Key(key);
        Assert.True(Host.Find("CreditsMenu").activeSelf);
        // Escape brings back the main menu, and the cursor that credits hid, on the Credits entry.
        Host.Key("escape");
        Assert.True(Host.Find("MainMenu").activeSelf);
        Assert.True(Host.Find("Cursor").activeSelf);
        Assert.Equal(Host.At("Credits"), Host.At("Cursor"));
    }
}
