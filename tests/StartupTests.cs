/*
 * Checks the startup splash timeline and the objects that must persist across scenes. The splash
 * shows the logo, fades it, shows and then fades a loading label, and hands over to the touch
 * prompt while counting application loads in PlayerPrefs. Reloading the splash must keep the
 * single AudioManager and AchievementHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartupTests
{
    /// <summary>
    /// Objects that must still exist once gameplay is loaded.
    /// </summary>
    static readonly string[] persistent = { "SaveGameObject", "AchievementHandler", "AudioManager", "time_achievement", "StatusIndicators", "RenderSettings", "AdManager", "fps_real_time" };

    [Fact]
    public void SplashShowsLogoFadesLoadsMenuAndKeepsThePersistentObjects()
    {
        using var game = new Game();
        game.Start();
        game.Wait(1.9f);
        // At 1.9 seconds the logo is drawn plainly; by 2.2 seconds it carries an alpha, so the
        // fade has begun.
        Assert.Contains("SplashLogo: sprite Splash/logo\n", UnityEngine.Host.Engine.Screen());
        game.Wait(0.3f);
        Assert.Contains("SplashLogo: sprite Splash/logo (alpha", UnityEngine.Host.Engine.Screen());
        Assert.False(game.Shown("LoadingText"));
        game.Wait(0.4f);
        Assert.True(game.Shown("LoadingText"));
        game.Wait(0.2f);
        // At 2.8 seconds the loading label has a red channel above 0.05, so its fade-in is under
        // way.
        Assert.True(game.Text("LoadingText") != null && GameObject.Find("LoadingText").GetComponent<Text>().color.r > 0.05f);
        game.Wait(1.0f);
        Assert.False(game.Shown("SplashLogo"));
        Assert.False(game.Shown("LoadingText"));
        Assert.True(game.Shown("TouchAnywhere"));
        // LoadedApplication counts application loads: 1 after the first start and 2 after a
        // restart.
        Assert.Equal(1, PlayerPrefs.GetInt("LoadedApplication"));

        game.Wait(2);
        UnityEngine.Host.Engine.Tap();
        game.Wait(2);
        game.Click("Play");
        game.Wait(2.5f);
        Assert.True(game.Shown("Player"));
        foreach (string name in persistent)
            Assert.True(game.Shown(name), name);
        // Gameplay runs with the target frame rate set to 60.
        Assert.Equal(60, Application.targetFrameRate);

        game.Restart();
        game.Wait(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("LoadedApplication"));
    }

    [Fact]
    public void LoadingSplashAgainKeepsOneOfEachSingleton()
    {
        using var game = new Game();
        game.Menu();
        AudioManager audio = Object.FindObjectOfType<AudioManager>();
        AchievementHandler handler = AchievementHandler.instance;
        // Loading the splash scene again must not create second copies. The same AudioManager,
        // handler instance and handler component are expected, and no exception may be logged.
        UnityEngine.Host.Engine.LoadScene("SplashScreen");
        game.Wait(0.1f);
        Assert.True(audio == Object.FindObjectOfType<AudioManager>());
        Assert.True(handler == AchievementHandler.instance);
        Assert.True(GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>() == handler);
        game.NoException();
    }
}
