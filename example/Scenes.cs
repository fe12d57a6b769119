using UnityEngine.Host;

/// <summary>
/// Registers the game's scenes with the engine and loads the first one.
/// </summary>
public static class Scenes
{
    public static void Start(bool microphone)
    {
        Engine.RegisterScene("SplashScreen", SplashScene.Make);
        Engine.RegisterScene("MainMenu", MainMenuScene.Make);
        Engine.RegisterScene("Gameplay", GameplayScene.Make);
        Engine.RegisterScene("CartridgeScene", CartridgeScene.Make);
        if (microphone)
            Engine.AttachMicrophone("Built-in Microphone");
        Engine.LoadScene("SplashScreen");
    }
}
