/*
 * Tests a run end to end through the Game helper: each test seeds the save if needed, enters a run
 * with Play and drives it by waits, clicks and direct calls on the camera's scripts. It then
 * checks on-screen texts, logged audio lines, medals and the saved file. Polling loops wait in
 * small steps with an upper count, so a state that never comes fails an assertion instead of
 * looping forever.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// Looked up by name on each use, so after a scene reload it gives the new player rather than
    /// the one destroyed with the old scene.
    /// </summary>
    static GameObject Player { get { return GameObject.Find("Player"); } }

    /// <summary>The player stops colliding, so a test can run on without dying.</summary>
    static void Invulnerable(Game game)
    {
        game.Camera<GlobalScript>().switch_collision();
    }

    /// <summary>
    /// Kills the player directly and gives the game 0.1 s to open the death panel, so every caller
    /// continues from an open death menu.
    /// </summary>
    static void Die(Game game)
    {
        game.Camera<GlobalScript>().set_player_dead();
        game.Wait(0.1f);
        Assert.True(game.Shown("DeathPanel"));
    }

    /// <summary>
    /// The copy starts on the player's position, so the two boxes overlap on the next physics step
    /// and the collision reaches both objects.
    /// </summary>
    static GameObject Spawn(GameObject prefab)
    {
        return UnityEngine.Object.Instantiate(prefab, Player.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// The first clone found among the three obstacle kinds, checked in the order trashcan,
    /// barrier, cake; null while none has been spawned.
    /// </summary>
    static GameObject FirstObstacle()
    {
        return GameObject.Find("Trashcan(Clone)") ?? GameObject.Find("Barrier(Clone)") ?? GameObject.Find("Cake(Clone)");
    }

    [Fact]
    public void RunWaitsTwoSecondsThenScoresScrollsSpawnsAndRemoves()
    {
        using var game = new Game();
        game.Play();
        Invulnerable(game);
        float ground = GameObject.Find("Ground1").transform.position.x;
        // Play already waited 2.5 s after the click, and 1.5 s more still shows eight zeros,
        // unmoved ground and no obstacle, so the run holds still through its opening.
        game.Wait(1.5f);
        Assert.Equal("00000000", game.Text("CurrentScore"));
        Assert.Equal(ground, GameObject.Find("Ground1").transform.position.x);
        Assert.Null(FirstObstacle());

        GameObject obstacle = FirstObstacle();
        // At most 100 steps of 0.02 s (2 s), so the obstacle is caught near where it appears,
        // which must be between x 10.5 and 11.
        for (int i = 0; i < 100 && obstacle == null; i++) { game.Wait(0.02f); obstacle = FirstObstacle(); }
        Assert.InRange(obstacle.transform.position.x, 10.5f, 11.0f);
        game.Wait(0.5f);
        Assert.Equal("first_trashcan", obstacle.tag);
        Assert.NotEqual(ground, GameObject.Find("Ground1").transform.position.x);
        Assert.Matches("^0000000[1-9]$", game.Text("CurrentScore"));
        game.Wait(5.0f);
        // The test still holds the reference, so this relies on a destroyed object comparing equal
        // to null: the obstacle has been destroyed within 5.5 s of being found.
        Assert.True(obstacle == null);

        game.Wait(13.0f);
        // The saved high score equals the live score while the player is still alive, so it is
        // updated during the run and not only at death.
        Assert.Equal(game.Camera<GlobalScript>().score(), game.Save.HighScore());
        Assert.InRange(game.Camera<GlobalScript>().score(), 100U, 110U);
        Assert.True(game.Has(VanillaAchievement.HighScore_100));
        Assert.True(Time.timeScale > 1.0f);
        Assert.True(GameObject.Find("Building1(Clone)") || GameObject.Find("Building2(Clone)") || GameObject.Find("Building3(Clone)"));
    }

    [Fact]
    public void StartScoreModifierStartsTheRunAt500()
    {
        using var game = new Game();
        game.Seed(d => d.mods_settings = (ushort)ModsEnum.StartScore);
        // As the first test shows, scoring has not begun when Play returns, so the score is
        // exactly the value the modifier starts with.
        game.Play();
        Assert.Equal(500U, game.Camera<GlobalScript>().score());
    }

    [Fact]
    public void TouchAreaJumpsLandsWithDustAndCountsJumpsForTheMedal()
    {
        using var game = new Game();
        // 99 saved jumps make the next one the hundredth, which must unlock Jump_100 before the
        // player lands.
        game.Seed(d => d.jumps = 99);
        game.Play();
        Invulnerable(game);
        game.Wait(2.0f);
        float floor = Player.transform.position.y;
        game.Click("TouchArea");
        Assert.Contains("audio: play jump_start", game.Output);
        game.Wait(0.1f);
        Assert.True(Player.transform.position.y > floor + 1.0f);
        Assert.True(game.Has(VanillaAchievement.Jump_100));
        // Polls frame by frame, up to 50 frames (1 s), until the landing sound is logged, then
        // checks the player is back at the height it left.
        for (int i = 0; i < 50 && !game.Output.Contains("jump_end"); i++)
            game.Wait(0.02f);
        Assert.Equal(floor, Player.transform.position.y);
        Assert.True(game.Shown("Dust"));
        game.Wait(0.3f);
        Assert.False(game.Shown("Dust"));

        Die(game);
        // A fresh GameData reads the save file, so the 100 jumps must be on disk once the death
        // menu shows.
        Assert.Equal(100U, new GameData(IO_StateEnum.Local).NumberOfJumps());
    }

    [Theory]
    [InlineData(0, 2U)]
    [InlineData((ushort)ModsEnum.Jump, 3U)]
    public void JumpsInTheAirStopAtTheLimit(ushort mods, uint allowed)
    {
        using var game = new Game();
        game.Seed(d => d.mods_settings = mods);
        game.Play();
        Invulnerable(game);
        game.Wait(2.0f);
        // The four taps come in one frame, so only the first is from the ground; the saved count
        // is the jumps accepted, 2 without the Jump modifier and 3 with it.
        for (int i = 0; i < 4; i++)
            game.Click("TouchArea");
        Assert.Equal(allowed, game.Save.NumberOfJumps());
    }

    [Fact]
    public void TouchingACoinAddsATokenAndPlaysInsertCoin()
    {
        using var game = new Game();
        game.Play();
        GameObject coin = Spawn(GameObject.Find("CoinGenerator").GetComponent<CoinGenerator>().coin_prefab);
        game.Wait(0.04f);
        Assert.True(coin == null);
        Assert.Equal(1U, game.Save.NumberOfCoins());
        Assert.Equal("0001", game.Text("CoinsText"));
        Assert.Contains("audio: play insert_coin", game.Output);
        Assert.True(game.Camera<GlobalScript>().player_alive());
    }

    [Fact]
    public void HittingTheFirstObstacleKillsAndShowsTheDeathMenu()
    {
        using var game = new Game();
        game.Play();
        // Collision is left on here, so the run ends on whatever it meets first; 300 steps of 0.05
        // s give it up to 15 s.
        for (int i = 0; i < 300 && !game.Shown("DeathPanel"); i++)
            game.Wait(0.05f);
        Assert.True(game.Shown("DeathPanel"));
        Assert.Contains("audio: play death", game.Output);
        Assert.True(game.Has(IndieAchievement.FirstTrashcan));
        Assert.Equal("0000 tokens", game.Text("TokensText"));
        Assert.Equal("NOT ENOUGH tokens", game.Text("ContinueText"));
        // Engine.Click is called directly because it returns false when no clickable Continue
        // exists, where Game.Click would fail the test.
        Assert.False(Engine.Click("Continue"));
        Assert.Equal(0.0f, Time.timeScale);
        Assert.False(game.Shown("TouchArea"));
        var saved = new GameData(IO_StateEnum.Local);
        Assert.Equal(1U, saved.NumberOfRuns());
        Assert.Equal((ulong)game.Camera<GlobalScript>().score(), saved.AllScore());
        Assert.Equal(saved.HighScore().ToString().PadLeft(8, '0'), game.Text("DeathHighScore"));
        Assert.Equal("NEW HIGH SCORE", game.Text("NewHighScoreText"));
    }

    [Fact]
    public void DeathMedalsNeedTheExactScoreAndTheCakeEarnsItsOwn()
    {
        using var game = new Game();
        game.Play();
        Invulnerable(game);
        while (game.Camera<GlobalScript>().score() < 42)
            game.Wait(0.02f);
        // The second switch turns collision back on, so the obstacle spawned next can kill at a
        // score of exactly 42.
        Invulnerable(game);
        Spawn(GameObject.Find("ObstacleGenerator").GetComponent<ObstacleGenerator>().prepreke[2]);
        game.Wait(0.06f);
        Assert.True(game.Shown("DeathPanel"));
        Assert.Equal(42U, game.Camera<GlobalScript>().score());
        Assert.True(game.Has(IndieAchievement.CakeIsALie));
        Assert.True(game.Has(DeathAchievement.Death_42));
        Assert.False(game.Has(DeathAchievement.Death_69));
        // FirstTrashcan is taken out of the count when earned, so exactly two medals remain, the
        // cake's and Death_42.
        Assert.Equal(2U, game.Save.NumberOfUnlockedAchievements() - (game.Has(IndieAchievement.FirstTrashcan) ? 1U : 0U));
    }

    [Fact]
    public void ContinuePaysCountsDownAndResumesThenRefusesWithoutTokens()
    {
        using var game = new Game();
        game.Seed(d => { d.coins = 1; d.watched_advertisements = 9; });
        game.Play();
        game.Wait(2.5f);
        Die(game);
        Assert.Equal("0001 token", game.Text("TokensText"));
        Assert.Equal("CONTINUE (1 token)", game.Text("ContinueText"));
        uint score = game.Camera<GlobalScript>().score();
        game.Click("Continue");
        Assert.Equal(0U, game.Save.NumberOfCoins());
        Assert.Equal("0000", game.Text("CoinsText"));
        Assert.False(game.Shown("DeathPanel"));
        Assert.Equal("3", game.Text("Countdown"));
        // The countdown reads 3 at the click, 2 after 0.7 s, GO after 2.1 s and is gone after 2.8
        // s, and the score is still the death score at 0.7 s.
        game.Wait(0.7f);
        Assert.Equal("2", game.Text("Countdown"));
        Assert.Equal(score, game.Camera<GlobalScript>().score());
        game.Wait(1.4f);
        Assert.Equal("GO", game.Text("Countdown"));
        // The seeded 9 watched advertisements reach 10 through this continue, as the later count
        // check confirms.
        Assert.True(game.Has(VanillaAchievement.Advertisement_10));
        game.Wait(0.7f);
        Assert.False(game.Shown("Countdown"));
        Invulnerable(game);
        game.Wait(1.0f);
        Assert.True(game.Camera<GlobalScript>().score() > score);
        Assert.Equal(10U, game.Save.NumberOfWatchedAdvertisements());

        Die(game);
        Assert.Equal("NOT ENOUGH tokens", game.Text("ContinueText"));
        Assert.False(Engine.Click("Continue"));
    }

    [Fact]
    public void RestartFromTheDeathMenuAddsPlayTimeAndReloadsTheRunOnce()
    {
        using var game = new Game();
        game.Seed(d => d.ingame_time = 899);
        game.Play();
        game.Wait(1.0f);
        Die(game);
        GameObject first = Player;
        game.Click("Restart");
        // Restart and DeathQuit are clicked in the same frame, and the new Player with no
        // TouchAnywhere after the reload shows that the first click, Restart, decides the scene.
        game.Click("DeathQuit");
        Assert.True(game.Camera<Transition>().enabled);
        Assert.Equal(900U, game.Save.IngameTime());
        Assert.True(game.Has(VanillaAchievement.Time_15));
        Assert.False(game.Has(IndieAchievement.AwayFromKeyboard));
        game.Wait(1.3f);
        Assert.True(first == null);
        Assert.True(game.Shown("Player"));
        Assert.False(game.Shown("TouchAnywhere"));
    }

    [Fact]
    public void QuitFromTheDeathMenuReturnsToTheMenuWithTheHighScore()
    {
        using var game = new Game();
        game.Play();
        Invulnerable(game);
        game.Wait(4.0f);
        Die(game);
        uint best = game.Save.HighScore();
        Assert.True(best > 0);
        game.Click("DeathQuit");
        Assert.Matches("audio: stop gameplay_", game.Output);
        game.Wait(1.3f);
        Assert.True(game.Shown("meni"));
        Assert.Equal(best.ToString().PadLeft(8, '0'), game.Text("HighScore"));
        Assert.Equal(best, new GameData(IO_StateEnum.Local).HighScore());
    }

    [Fact]
    public void PauseStopsTheGameAndReturnResumesThroughTheCountdown()
    {
        using var game = new Game();
        game.Play();
        Invulnerable(game);
        game.Wait(3.0f);
        game.Click("PauseButton");
        Assert.True(game.Shown("PausePanel"));
        Assert.Contains("audio: play pause", game.Output);
        Assert.Equal(0.0f, Time.timeScale);
        uint score = game.Camera<GlobalScript>().score();
        game.Wait(1.0f);
        Assert.Equal(score, game.Camera<GlobalScript>().score());
        game.Click("PauseReturn");
        Assert.False(game.Shown("PausePanel"));
        Assert.Equal("3", game.Text("Countdown"));
        Assert.True(Time.timeScale >= 1.0f);
        game.Wait(3.0f);
        Assert.True(game.Camera<GlobalScript>().score() > score);

        game.Click("PauseButton");
        game.Click("PauseQuit");
        // Three clicks in one frame: as at the death menu, the earlier of quit and restart
        // decides, so the menu loads rather than the run.
        game.Click("PauseRestart");
        game.Wait(1.3f);
        Assert.True(game.Shown("meni"));
    }

    [Fact]
    public void PauseRestartReloadsTheRun()
    {
        using var game = new Game();
        game.Play();
        GameObject first = Player;
        game.Click("PauseButton");
        game.Click("PauseRestart");
        game.Wait(1.3f);
        Assert.True(first == null);
        Assert.True(game.Shown("Player"));
    }

    [Fact]
    public void AwayFromKeyboardNeedsTwoMinutesOnTheMenu()
    {
        using var game = new Game();
        game.Play();
        // dt_stop is private and set through reflection, and moving it into the past makes the
        // pause seem that long without any engine waiting.
        FieldInfo stop = typeof(pause_menu).GetField("dt_stop", BindingFlags.Instance | BindingFlags.NonPublic);
        pause_menu menu = GameObject.Find("PauseMenu").GetComponent<pause_menu>();
        game.Click("PauseButton");
        // 119 s earns nothing and 120 s earns the medal, so the threshold lies after 119 s and at
        // or before 120 s of pause.
        stop.SetValue(menu, DateTime.Now.AddSeconds(-119));
        game.Click("PauseReturn");
        Assert.False(game.Has(IndieAchievement.AwayFromKeyboard));
        game.Click("PauseButton");
        stop.SetValue(menu, DateTime.Now.AddSeconds(-120));
        game.Click("PauseReturn");
        Assert.True(game.Has(IndieAchievement.AwayFromKeyboard));
    }

    [Fact]
    public void BlueScreenEarnsItsMedalAndRestartsAtTheSplash()
    {
        using var game = new Game();
        game.Play();
        Invulnerable(game);
        // Play cancelled the blue screen scheduled at start, so it is armed again here; the loop
        // allows 180 steps of 0.1 s for it to appear.
        game.Camera<MainScriptWrapper>().InitAchievementActivator(true, IndieAchievement.BlueScreenOfDeath, 10, 90, "ActivateBlueScreenOfDeath");
        for (int i = 0; i < 180 && !game.Shown("BSOD(Clone)"); i++)
            game.Wait(0.1f);
        Assert.True(game.Has(IndieAchievement.BlueScreenOfDeath));
        Assert.True(GameObject.Find("BSOD(Clone)").GetComponent<Canvas>().worldCamera == game.Camera<Camera>());
        game.Wait(0.1f);
        game.Click("BsodRestart");
        Assert.True(game.Shown("SplashLogo"));
        Assert.False(game.Shown("Player"));
    }

    [Fact]
    public void RandomDeathEarnsBadLuckAndOpensTheDeathMenu()
    {
        using var game = new Game();
        game.Play();
        Invulnerable(game);
        game.Camera<MainScriptWrapper>().InitAchievementActivator(true, IndieAchievement.RandomNumberGenerator, 100, 200, "ActivateRandomDeath");
        for (int i = 0; i < 520 && !game.Shown("DeathPanel"); i++)
            game.Wait(0.1f);
        Assert.True(game.Has(IndieAchievement.RandomNumberGenerator));
        Assert.True(game.Shown("DeathPanel"));
    }

    [Fact]
    public void NothingCollidesWhileTheDeathMenuHoldsTheGame()
    {
        using var game = new Game();
        game.Play();
        Die(game);
        // Only output written after this point is searched, since the first death already logged
        // its sound.
        int heard = game.Output.Length;
        GameObject barrier = Spawn(GameObject.Find("ObstacleGenerator").GetComponent<ObstacleGenerator>().prepreke[1]);
        game.Wait(0.1f);
        Assert.DoesNotContain("audio: play death", game.Output.Substring(heard));
        Assert.True(barrier != null);
    }

    [Fact]
    public void AdContinuesTheRunWhenItClosesAndHidesTheButtonWhenNoneIsReady()
    {
        using var game = new Game();
        game.Play();
        game.Wait(1.0f);
        Die(game);
        GameObject button = GameObject.Find("Continue");
        AdManager ads = UnityEngine.Object.FindObjectOfType<AdManager>();
        ads.DisplayAd();
        Assert.False(game.Shown("DeathPanel"));
        Assert.True(game.Shown("Countdown"));
        Assert.Equal(1U, game.Save.NumberOfWatchedAdvertisements());
        // The reference was taken while the death panel showed, so the button can still be checked
        // after the panel has closed.
        Assert.True(button.activeSelf);
        // The next interstitial is only requested now, so none is ready yet.
        ads.DisplayAd();
        Assert.False(button.activeSelf);
        Assert.Equal(1U, game.Save.NumberOfWatchedAdvertisements());
    }
}
