/*
 * Drives the menu scene end to end through the host engine's taps, clicks and timed waits. It
 * covers the intro blink and tap sequence, the daily login streak and its token pay, and the quit
 * path. It also covers the settings, delete and prestige flow, the developer code keypad, the logo
 * tap secret, the medal pages, the unlockable mods and the start of play. Most tests start from
 * Game.Menu(). Those that need the splash or startup logic use Start(), or Restart() after editing
 * the save.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Host;
using Xunit;

public class MenuTests
{
    [Fact]
    public void IntroBlinksWaitsForATapAfterOneSecondThenRaisesTheLogoAndShowsTheMenu()
    {
        using var game = new Game();
        // The seeded high score of 1234 is expected on screen padded to eight digits.
        game.Seed(d => d.high_score = 1234);
        game.Start();
        game.Wait(3.6f);
        Assert.False(game.Shown("meni"));
        Assert.Equal("00001234", game.Text("HighScore"));
        // This first tap only starts the blinking insert coin prompt; no insert_coin sound may
        // play yet.
        Engine.Tap();
        Assert.DoesNotContain("insert_coin", game.Output);
        bool blinked = false;
        // Forty waits of 0.05 seconds sample two seconds of blinking; the prompt only has to be
        // visible in at least one sample.
        for (int i = 0; i < 40; i++) { game.Wait(0.05f); blinked |= game.Shown("InsertCoin"); }
        Assert.True(blinked);
        Assert.True(game.Shown("Logo"));
        float low = GameObject.Find("Logo").transform.position.y;
        // The second tap plays insert_coin, hides the prompt and shows the menu within two
        // seconds, with the logo ending more than 1.5 units higher than before.
        Engine.Tap();
        Assert.Contains("audio: play insert_coin", game.Output);
        game.Wait(2);
        Assert.True(game.Shown("meni"));
        Assert.False(game.Shown("InsertCoin"));
        Assert.True(GameObject.Find("Logo").transform.position.y > low + 1.5f);

        // Reloading MainMenu after the intro has run shows the menu again within 0.1 seconds.
        Engine.LoadScene("MainMenu");
        game.Wait(0.1f);
        Assert.True(game.Shown("meni"));
    }

    [Fact]
    public void FirstStartStoresTheDateAndANewDayRaisesTheStreakAndPays()
    {
        using var game = new Game();
        game.Start();
        // On a first start the login date is stored as today, no tokens are paid, the install
        // counter reads 2 and no streak canvas appears.
        game.Wait(4);
        Assert.Equal(DateTime.Today, game.Save.LastLoginDate());
        Assert.Equal(0U, game.Save.NumberOfCoins());
        Assert.Equal(2U, game.Save.NumberOfInstalls());
        Assert.False(game.Shown("CanvasDayStreak"));

        // The last login is moved one day back with a streak of 1, so the restart counts a new
        // day: streak 2, two tokens and the matching streak text.
        MoveLogin(game, 1, 1);
        game.Restart();
        game.Wait(4);
        Assert.Equal(2U, game.Save.NumberOfDayStreaks());
        Assert.Equal(2U, game.Save.NumberOfCoins());
        Assert.Equal("2 DAY STREAK\n\n(+2) TOKENS", game.Text("DayStreakText"));
        Assert.Equal(2U, game.Save.NumberOfInstalls());
        // The streak canvas hides itself again after a further 3.6 seconds.
        game.Wait(3.6f);
        Assert.False(game.Shown("CanvasDayStreak"));
    }

    /// <summary>
    /// Rewrites the stored last login date and streak in the live save data, then writes it to
    /// disk, so the next Restart sees a login days_back days ago. Month and day are stored as char
    /// and the year as ushort.
    /// </summary>
    static void MoveLogin(Game game, int days_back, uint streak)
    {
        DateTime day = DateTime.Today.AddDays(-days_back);
        SerializedData data = game.Save.FileData();
        data.last_log_year = (ushort)day.Year;
        data.last_log_month = (char)day.Month;
        data.last_log_day = (char)day.Day;
        data.day_streak = streak;
        game.Save.SaveData();
    }

    [Theory]
    [InlineData(0, 4U, 4U, 0U)]
    [InlineData(1, 6U, 7U, 16U)]
    [InlineData(1, 7U, 8U, 2U)]
    [InlineData(3, 6U, 0U, 2U)]
    public void StreakFollowsTheGapAndEverySeventhDayPaysSixteen(int days_back, uint streak, uint expected_streak, uint expected_tokens)
    {
        using var game = new Game();
        game.Start();
        game.Wait(4);
        MoveLogin(game, days_back, streak);
        game.Restart();
        game.Wait(4);
        Assert.Equal(expected_streak, game.Save.NumberOfDayStreaks());
        Assert.Equal(expected_tokens, game.Save.NumberOfCoins());
        // DayStreak_3 is expected exactly when the resulting streak is at least 3.
        Assert.Equal(expected_streak >= 3, game.Has(VanillaAchievement.DayStreak_3));
    }

    [Fact]
    public void UnlockedCountMedalsAreCheckedEverySecond()
    {
        using var game = new Game();
        game.Menu();
        // The unlocked counter is raised straight to 15 without unlocking anything; the periodic
        // check must still grant the 15-medal award within 1.1 seconds and show CASUAL.
        game.Save.FileData().unlocked_achievements = 15;
        game.Wait(1.1f);
        Assert.True(game.Has(VanillaAchievement.AchievementsUnlocked_15));
        Assert.Equal("CASUAL", game.Text("NotificationTitle"));
    }

    [Fact]
    public void AlphaVersionEarnsTester()
    {
        using var game = new Game();
        // The version is read from this environment variable, so it is set before Start for the
        // startup check to see an alpha build.
        Environment.SetEnvironmentVariable("UNITY_APP_VERSION", "0.9-alpha");
        game.Start();
        game.Wait(4);
        Assert.True(game.Has(BasicAchievement.AlphaTester));
    }

    [Fact]
    public void QuitSaysItIsSafeEarnsQuitterFlashesAndEnds()
    {
        using var game = new Game();
        game.Menu();
        // Quit shows the safe-to-turn-off text, grants Quitter and stops the menu music at once.
        // The flash and shutdown sound follow after about a second.
        game.Click("Quit");
        Assert.Equal("It's now safe to turn off your computer.", game.Text("InsertCoin"));
        Assert.True(game.Has(IndieAchievement.Quitter));
        Assert.Contains("audio: stop main_menu", game.Output);
        game.Wait(1.1f);
        Assert.True(game.Shown("Flash(Clone)"));
        Assert.Contains("audio: play shutdown", game.Output);
        Assert.False(Engine.QuitRequested);
        // The quit request is only made after one more simulated second has passed.
        // StartedMainMenu is left at 0 afterwards.
        Assert.False(Engine.Command("wait 1"));
        Assert.True(Engine.QuitRequested);
        Assert.Equal(0, PlayerPrefs.GetInt("StartedMainMenu"));
    }

    [Fact]
    public void SettingsToggleLabelsMusicEffectsAndSilenceMedal()
    {
        using var game = new Game();
        game.Menu();
        game.Click("Settings");
        Assert.False(game.Shown("meni"));
        // Labels carry fixed padding, so the comparisons include the leading spaces.
        Assert.Equal(" MUSIC | ON", game.Text("MusicText"));
        game.Click("Music");
        Assert.Equal(" MUSIC | OFF", game.Text("MusicText"));
        Assert.EndsWith("audio: stop main_menu\n", game.Output);
        game.Click("Music");
        Assert.EndsWith("audio: play main_menu\n", game.Output);
        // Music is switched off again before SFX, because SoundOfSilence needs both off.
        game.Click("Music");
        game.Click("SFX");
        Assert.Equal("  SFX  | OFF", game.Text("SFXText"));
        Assert.True(game.Has(BasicAchievement.SoundOfSilence));
        Assert.Equal("SOUND OF SILENCE", game.Text("NotificationTitle"));
        // The output length is recorded so the VFX toggle can be shown to emit no audio lines.
        int length = game.Output.Length;
        game.Click("VFX");
        Assert.Equal("  VFX  | OFF", game.Text("VFXText"));
        // Turning VFX off disables both the scanline and the chromatic aberration camera effects.
        Assert.False(game.Camera<ScanlinesEffect>().enabled);
        Assert.False(game.Camera<ChromaticAberration>().enabled);
        Assert.Equal(length, game.Output.Length);
        game.Click("SettingsReturn");
        Assert.True(game.Shown("meni"));
        Assert.False(game.Shown("CanvasSettings"));

        // The VFX setting survives a scene reload: scanlines are still off.
        Engine.LoadScene("MainMenu");
        game.Wait(0.1f);
        Assert.False(game.Camera<ScanlinesEffect>().enabled);
    }

    [Fact]
    public void DeleteProgressKeepsPrestigeWipesTheSaveAndRestarts()
    {
        using var game = new Game();
        // The seed gives 12 unlocked medals, the AlphaTester flag and 40 tokens, so the test can
        // tell what survives the wipe.
        game.Seed(d => { d.unlocked_achievements = 12; d.achievement_basic = (ulong)BasicAchievement.AlphaTester; d.coins = 40; });
        game.Menu();
        game.Click("Settings");
        game.Click("DeleteProgress");
        Assert.Contains("Do you want to delete your game progress?", game.Text("DeleteText"));
        game.Click("No");
        Assert.False(game.Shown("DeletePanel"));
        game.Click("DeleteProgress");
        game.Click("Yes");
        // Confirming stores 10 under ActivatePrestige. The in-memory save still reports 40 tokens,
        // while a fresh load from the wiped file reports 0.
        Assert.Equal(10, PlayerPrefs.GetInt("ActivatePrestige"));
        Assert.Equal(40U, game.Save.NumberOfCoins());
        game.Wait(1.1f);
        Assert.True(game.Shown("SplashLogo"));
        Assert.Equal(0U, new GameData(IO_StateEnum.Local).NumberOfCoins());
        // After the restart through the splash, Prestige and AlphaTester are both unlocked, the
        // count is 2 and the ActivatePrestige key is cleared.
        game.Wait(4);
        Assert.True(game.Has(IndieAchievement.Prestige));
        Assert.True(game.Has(BasicAchievement.AlphaTester));
        Assert.Equal(2U, game.Save.NumberOfUnlockedAchievements());
        Assert.Equal(0, PlayerPrefs.GetInt("ActivatePrestige"));
    }

    [Fact]
    public void ReloadedSplashKeepsTheFirstAudioManagerAndLogsNoException()
    {
        using var game = new Game();
        game.Menu();
        AudioManager first = UnityEngine.Object.FindObjectOfType<AudioManager>();
        game.Click("Settings");
        game.Click("DeleteProgress");
        game.Click("Yes");
        game.Wait(1.1f);
        Assert.True(game.Shown("SplashLogo"));
        // The delete and restart path must keep the AudioManager instance from before the reload.
        Assert.Same(first, UnityEngine.Object.FindObjectOfType<AudioManager>());
        game.NoException();
    }

    [Fact]
    public void CodesOpenOnlyForDevelopersUnlockTheirMedalsAndRefuseOthers()
    {
        using var game = new Game();
        game.Menu();
        game.Click("Settings");
        game.Click("Codes");
        // Without DeveloperOptions unlocked the Codes button does nothing.
        Assert.False(game.Shown("CodesPanel"));
        game.Save.SetAchievementUnlocked(IndieAchievement.DeveloperOptions);
        game.Click("Codes");
        foreach (char key in "24583")
            game.Click("Key" + key);
        // Each key press appends its digit after the CODE# prefix, and a valid Enter clears back
        // to the bare prefix.
        Assert.Equal("CODE#24583", game.Text("CodeText"));
        game.Click("Enter");
        Assert.Equal("CODE#", game.Text("CodeText"));
        foreach (int index in new[] { 24, 25, 26, 30, 33 })
            Assert.True(game.Save.IsAchievementUnlocked(AchievementCollection.achievement[index]), AchievementCollection.achievement[index].title());
        // Index 24 is DEVELOPER itself, already unlocked.
        Assert.Equal(5U, game.Save.NumberOfUnlockedAchievements());

        foreach (char key in "12345")
            game.Click("Key" + key);
        // Backspace drops the last digit, so 1234 is submitted. An invalid code shows the INVALID
        // CODE text for about a second, then puts the typed digits back instead of clearing them.
        game.Click("Backspace");
        game.Click("Enter");
        Assert.Equal(" INVALID CODE ", game.Text("CodeText"));
        game.Wait(1.1f);
        Assert.Equal("CODE#1234", game.Text("CodeText"));
        game.Click("CloseCodes");
        Assert.False(game.Shown("CodesPanel"));
    }

    [Fact]
    public void CodesSkipBitsPastTheCatalogueAndClearTheKeypad()
    {
        using var game = new Game();
        game.Menu();
        game.Save.SetAchievementUnlocked(IndieAchievement.DeveloperOptions);
        game.Click("Settings");
        game.Click("Codes");
        // This accepted code clears the keypad but unlocks nothing, leaving the count at 1.
        foreach (char key in "4216")
            game.Click("Key" + key);
        game.Click("Enter");
        Assert.Equal("CODE#", game.Text("CodeText"));
        Assert.Equal(1U, game.Save.NumberOfUnlockedAchievements());
        // This one unlocks catalogue indices 42 and 44, raising the count to 3 including
        // DEVELOPER.
        foreach (char key in "4221")
            game.Click("Key" + key);
        game.Click("Enter");
        Assert.Equal("CODE#", game.Text("CodeText"));
        Assert.True(game.Save.IsAchievementUnlocked(AchievementCollection.achievement[42]));
        Assert.True(game.Save.IsAchievementUnlocked(AchievementCollection.achievement[44]));
        Assert.Equal(3U, game.Save.NumberOfUnlockedAchievements());
        game.NoException();
    }

    [Fact]
    public void SevenLogoTapsOnTheMenuEarnDeveloperThenTapsToggleTheInfo()
    {
        using var game = new Game();
        game.Start();
        game.Wait(5);
        // This click lands before the menu is shown and the tap opens it, so only the seven clicks
        // after that are counted.
        game.Click("Logo");
        Engine.Tap();
        game.Wait(2);
        for (int i = 0; i < 6; i++)
            game.Click("Logo");
        Assert.False(game.Has(IndieAchievement.DeveloperOptions));
        // The seventh click grants DeveloperOptions without opening the window; the eighth opens
        // it.
        game.Click("Logo");
        Assert.True(game.Has(IndieAchievement.DeveloperOptions));
        Assert.False(game.Shown("DeveloperWindow"));
        game.Click("Logo");
        Assert.StartsWith("telroza@guest_user:~# cat ./developer -all\n~version:1.0", game.Text("DeveloperText"));
        game.Click("DeveloperClose");
        Assert.False(game.Shown("DeveloperWindow"));
    }

    [Fact]
    public void MedalScreenPagesWithWrapEarnsCuriousAndTheCardStepsThroughUnlockedOnly()
    {
        using var game = new Game();
        // The seed sets two vanilla flag bits but not the unlocked counter, so the screen still
        // reports 0 / 45 while their slots show real icons.
        game.Seed(d => d.achievement_vanilla = (ulong)(VanillaAchievement.Time_15 | VanillaAchievement.Jump_5000));
        game.Menu();
        game.Click("Achievements");
        Assert.Equal("1  -  8", game.Text("PageText"));
        Assert.Equal("You have 0 / 45 medals.", game.Text("CountText"));
        Assert.Equal("AchievementIcons/STOPWATCH", GameObject.Find("SlotIcon1").GetComponent<Image>().sprite.name);
        // Unlocked titles are drawn fully opaque and locked ones at 25 percent alpha with the
        // locked icon.
        Assert.Equal(1.0f, GameObject.Find("SlotTitle1").GetComponent<Text>().color.a);
        Assert.Equal(0.25f, GameObject.Find("SlotTitle2").GetComponent<Text>().color.a);
        Assert.Equal("AchievementIcons/locked", GameObject.Find("SlotIcon2").GetComponent<Image>().sprite.name);
        // Paging left from page 1 wraps to page 8. Forty-five medals at six per page leave three
        // slots on the last page, so Slot4 is hidden.
        game.Click("PageLeft");
        Assert.Equal("8  -  8", game.Text("PageText"));
        Assert.Equal("TESTER", game.Text("SlotTitle3"));
        Assert.False(game.Shown("Slot4"));
        game.Click("PageRight");
        Assert.Equal("1  -  8", game.Text("PageText"));
        // Four steps right from page 1 reach page 5, whose sixth slot is CURIOUS.
        for (int i = 0; i < 4; i++)
            game.Click("PageRight");
        Assert.Equal("CURIOUS", game.Text("SlotTitle6"));

        // Clicking a locked slot does not open the card. Clicking CURIOUS unlocks Clickable, so
        // the count becomes 1 and the card opens on it.
        game.Click("Slot5");
        Assert.False(game.Shown("CardPanel"));
        game.Click("Slot6");
        Assert.True(game.Has(IndieAchievement.Clickable));
        Assert.Equal("You have 1 / 45 medals.", game.Text("CountText"));
        Assert.Equal("CURIOUS", game.Text("CardTitle"));
        // The card steps only through unlocked medals, wrapping from CURIOUS to the first seeded
        // one; two steps back return to CURIOUS.
        game.Click("CardRight");
        Assert.Equal("STOPWATCH", game.Text("CardTitle"));
        game.Click("CardRight");
        Assert.Equal("KANGAROO", game.Text("CardTitle"));
        game.Click("CardLeft");
        game.Click("CardLeft");
        Assert.Equal("CURIOUS", game.Text("CardTitle"));
        game.Click("CardClose");
        Assert.False(game.Shown("CardPanel"));
        game.Click("AchievementsReturn");
        Assert.True(game.Shown("meni"));
    }

    [Fact]
    public void UnlockablesRefuseBelowTheirCountAndToggleAtIt()
    {
        using var game = new Game();
        game.Seed(d => d.unlocked_achievements = 4);
        game.Menu();
        game.Click("Achievements");
        game.Click("Unlockables");
        Assert.Equal("    MODE    |    LIGHT   ", game.Text("ModeText"));
        game.Click("Mode");
        // With 4 unlocked, MODE needs 5 (1 more), START SCORE needs 25 (21 more). The message
        // clears after about three seconds.
        Assert.Equal("Unlock 1 more achievement to change setting < MODE >", game.Text("InformationText"));
        game.Click("StartScore");
        Assert.Equal("Unlock 21 more achievements to change setting < START SCORE >", game.Text("InformationText"));
        game.Wait(3.1f);
        Assert.Equal("", game.Text("InformationText"));

        // At 15 unlocked, MODE switches to dark, which swaps the sun and skyline sprites for moon
        // ones and shows the stars.
        game.Save.FileData().unlocked_achievements = 15;
        game.Click("Mode");
        Assert.Equal("    MODE    |    DARK    ", game.Text("ModeText"));
        Assert.Equal("Background/moon_background", GameObject.Find("SunBackground").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Skyline/skyline_moon_3", GameObject.Find("Skyline_3_2").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(game.Shown("Stars_1"));
        game.Click("Noir");
        Assert.Equal("    NOIR    |    BLOOD   ", game.Text("NoirText"));
        Assert.True(game.Camera<NoirBlood>().enabled);
        game.Click("Jump");
        // JUMP needs 20, so at 15 the message asks for 5 more. The mods saved to disk are exactly
        // Mode and Noir.
        Assert.Equal("Unlock 5 more achievements to change setting < JUMP >", game.Text("InformationText"));
        Assert.Equal((ushort)(ModsEnum.Mode | ModsEnum.Noir), new GameData(IO_StateEnum.Local).ModsSettings());
        game.Click("UnlockablesReturn");
        Assert.True(game.Shown("PageText"));
    }

    [Fact]
    public void PlayStopsTheMenuMusicRunsTheTransitionAndLoadsGameplay()
    {
        using var game = new Game();
        game.Menu();
        game.Click("Play");
        // The menu music stops before play_game starts, in that order in the output.
        Assert.Contains("audio: stop main_menu\naudio: play play_game\n", game.Output);
        Assert.True(game.Camera<Transition>().enabled);
        Assert.False(game.Shown("meni"));
        game.Wait(2.5f);
        Assert.True(game.Shown("Player"));
        Assert.False(game.Shown("TouchAnywhere"));
    }
}
