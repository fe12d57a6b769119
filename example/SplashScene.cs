/*
 * Builds the first scene: the save object, achievement handler, audio manager with its render and
 * frame-rate children, time-achievement object, status indicators and ad manager, then a splash
 * camera, the logo and loading canvases and the SplashScreen component that receives them.
 * Notification makes the achievement prefab handed to AchievementHandler, and Effect and Track
 * make the audio clips that AudioManager lists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Host;

/// <summary>
/// The first scene: the persistent objects, then the splash logo and loading text.
/// </summary>
public static class SplashScene
{
    public static void Make()
    {
        Build.Obj("SaveGameObject").AddComponent<SaveObj>();

        GameObject handler = Build.Obj("AchievementHandler");
        handler.AddComponent<AchievementHandler>().unlock_achv_prefab = Notification();

        GameObject audio = Build.Obj("AudioManager");
        AudioManager manager = audio.AddComponent<AudioManager>();
        // Each clip's length comes from its seconds argument; main_menu is the only entry in
        // sounds that loops.
        manager.sounds = new[]
        {
            Effect("button", 0.3f), Effect("toggle", 0.3f), Effect("pause", 0.5f), Effect("play_game", 1.5f),
            Effect("insert_coin", 1.0f), Effect("shutdown", 1.5f), Effect("jump_start", 0.3f),
            Effect("jump_end", 0.2f), Effect("death", 1.0f), Track("main_menu", 48.0f, true)
        };
        // The gameplay and noir tracks are all made with loop false.
        manager.soundtrack = new[] { Track("gameplay_1", 30.0f, false), Track("gameplay_2", 36.0f, false) };
        manager.noir_soundtrack = new[] { Track("noir_1", 32.0f, false), Track("noir_2", 34.0f, false) };
        Build.Obj("RenderSettings", audio).AddComponent<RenderSettings>().target_fps = 60;
        Build.Obj("fps_real_time", audio).AddComponent<fps_real_time>();

        Build.Obj("time_achievement").AddComponent<time_achievement>();

        GameObject indicators = Build.Obj("StatusIndicators");
        StatusIndicators status = indicators.AddComponent<StatusIndicators>();
        status.disk = Build.Picture("Disk", indicators, "StatusIndicators/disk").gameObject;
        status.download = Build.Picture("Download", indicators, "StatusIndicators/download").gameObject;
        status.upload = Build.Picture("Upload", indicators, "StatusIndicators/upload").gameObject;
        // The three indicator pictures start inactive, and StatusIndicators holds them by
        // reference.
        status.disk.SetActive(false);
        status.download.SetActive(false);
        status.upload.SetActive(false);

        Build.Obj("AdManager").AddComponent<AdManager>();

        // Not named "Main Camera": the menu's scripts look theirs up by that name while this one
        // still stands.
        GameObject camera = Build.Obj("Splash Camera");
        camera.AddComponent<Camera>();

        GameObject logo_canvas = Build.Obj("CanvasSplashLogo");
        Image logo = Build.Picture("SplashLogo", logo_canvas, "Splash/logo");
        // The loading canvas starts inactive while the logo canvas is active.
        GameObject loading_canvas = Build.Obj("CanvasLoadingText", null, false);
        Text loading = Build.Label("LoadingText", loading_canvas, "LOADING ...");

        SplashScreen splash = Build.Obj("SplashScreen").AddComponent<SplashScreen>();
        splash.canvas_splash_logo = logo_canvas;
        splash.canvas_loading_text = loading_canvas;
        splash.MainCamera = camera;
        splash.loading_text = loading;
        splash.logo = logo;
        splash.logo_duration = 2.0f;
    }

    static GameObject Notification()
    {
        GameObject canvas = Build.Obj("AchievementNotification");
        canvas.AddComponent<Canvas>();
        UnlockAchievement notice = canvas.AddComponent<UnlockAchievement>();
        notice.icon = Build.Picture("NotificationIcon", canvas, "AchievementIcons/locked");
        notice.title = Build.Label("NotificationTitle", canvas);
        notice.description = Build.Label("NotificationDescription", canvas);
        return Engine.Prefab(canvas);
    }

    static Sound Effect(string name, float seconds)
    {
        // Clips are 44100 Hz stereo and not streamed; the samples per channel are seconds times
        // 44100, truncated, e.g. 0.3 gives 13230 and 1.5 gives 66150, and duration keeps the
        // seconds value.
        return new Sound { name = name, clip = AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false), volume = 0.8f, pitch = 1.0f, duration = seconds };
    }

    static Sound Track(string name, float seconds, bool loop)
    {
        // A track starts as an Effect, then gets volume 0.6 instead of 0.8 and an explicit loop
        // flag.
        Sound track = Effect(name, seconds);
        track.volume = 0.6f;
        track.loop = loop;
        return track;
    }
}
