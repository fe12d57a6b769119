/*
 * Tests the cartridge scene, reached by starting the game, waiting 4 s and loading CartridgeScene
 * by name. With a microphone, three blows of 0.3 s unlock BlowMe and enable the camera's
 * Transition. The Transition slides the cartridge more than one unit along x within 0.5 s and,
 * within 2 s more, opens the menu with the Cartridge preference at 2. Ten 0.1 s blows unlock
 * nothing. Without a microphone the scene reloads about a second after it opens.
 */
using UnityEngine;
using UnityEngine.Host;
using Xunit;

public class CartridgeTests
{
    static void ToCartridge(Game game, bool microphone)
    {
        game.Start(microphone);
        game.Wait(4);
        Engine.LoadScene("CartridgeScene");
        game.Wait(0.1f);
    }

    [Fact]
    public void ThreeLongBlowsRunTheTransitionAndLoadTheMenu()
    {
        using var game = new Game();
        ToCartridge(game, true);
        for (int i = 0; i < 3; i++)
        {
            Assert.False(game.Camera<Transition>().enabled);
            Engine.Blow(0.3f);
            game.Wait(0.3f);
        }
        Assert.True(game.Camera<BlowMe>().unlocked);
        Assert.True(game.Camera<Transition>().enabled);
        float x = GameObject.Find("Cartridge").transform.position.x;
        game.Wait(0.5f);
        Assert.True(GameObject.Find("Cartridge").transform.position.x > x + 1.0f);
        game.Wait(1.5f);
        Assert.Equal(2, PlayerPrefs.GetInt("Cartridge"));
        Assert.True(game.Shown("meni"));
        Assert.False(game.Shown("Cartridge"));
    }

    [Fact]
    public void ShortBlowsCountNothing()
    {
        using var game = new Game();
        ToCartridge(game, true);
        for (int i = 0; i < 10; i++)
        {
            Engine.Blow(0.1f);
            game.Wait(0.3f);
        }
        Assert.False(game.Camera<BlowMe>().unlocked);
        Assert.True(game.Shown("Cartridge"));
    }

    [Fact]
    public void WithoutAMicrophoneTheSceneReloadsAfterASecond()
    {
        using var game = new Game();
        ToCartridge(game, false);
        GameObject camera = GameObject.Find("Main Camera");
        game.Wait(0.8f);
        // The reload destroys the old camera, so the held reference compares equal to null after
        // 1.1 s but not at 0.8 s.
        Assert.True(camera != null);
        game.Wait(0.3f);
        Assert.True(camera == null);
        Assert.True(game.Shown("Cartridge"));
    }
}
