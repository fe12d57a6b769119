/*
 * Builds the gameplay scene in one call and wires every reference its components need through
 * their public fields. The camera carries GlobalScript and MainScriptWrapper, which end up holding
 * the buildings, rings, player and most HUD objects, while the generators receive objects made by
 * the private helpers Building, Obstacle and BlueScreen. Order matters where a value is read back:
 * wrapper.building must be set before BuildingsGenerator takes it, Backdrop.Make must run before
 * its skyline_3_* sprites go to the scroller, and wrapper.ring must be set before death.ring
 * copies it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Host;

/// <summary>
/// A run: the camera with the game's drivers, the generators and their prefabs, the player, the
/// scrolling ground, lamps, background, and the HUD with the pause, death and countdown panels.
/// </summary>
public static class GameplayScene
{
    /// <summary>
    /// Shared by the ground scroller and every obstacle and coin, so they all get the same speed
    /// value; buildings use 3.0 instead.
    /// </summary>
    const float obstacle_speed = 6.0f;

    public static void Make()
    {
        GameObject camera = Build.Obj("Main Camera");
        camera.AddComponent<Camera>();
        GlobalScript global = camera.AddComponent<GlobalScript>();
        MainScriptWrapper wrapper = camera.AddComponent<MainScriptWrapper>();
        camera.AddComponent<score>();
        // Off disables each component right after AddComponent, so Transition and NoirBlood stay
        // attached but switched off.
        camera.AddComponent<Transition>().Off();
        camera.AddComponent<NoirBlood>().Off();
        camera.AddComponent<ScanlinesEffect>();
        camera.AddComponent<ChromaticAberration>();

        // The sprite path comes from the name in Building, e.g. "Building1" loads
        // "Buildings/building1".
        wrapper.building = new[] { Building("Building1"), Building("Building2"), Building("Building3") };
        wrapper.bsod_prefab = BlueScreen();
        // The generator receives the same array instance as the wrapper, not a copy.
        Build.Obj("BuildingsGenerator").AddComponent<BuildingsGenerator>().building = wrapper.building;
        // The trashcan and barrier share the "obstacle" tag while the cake gets "cake"; the two
        // numbers are the collider's width and height.
        Build.Obj("ObstacleGenerator").AddComponent<ObstacleGenerator>().prepreke = new[]
        {
            Obstacle("Trashcan", "obstacle", 0.8f, 1.0f), Obstacle("Barrier", "obstacle", 1.0f, 0.8f), Obstacle("Cake", "cake", 0.6f, 0.6f)
        };
        // The coin is made by Obstacle too, so it also gets a box collider, its own "coin" tag and
        // obstacle_speed.
        Build.Obj("CoinGenerator").AddComponent<CoinGenerator>().coin_prefab = Obstacle("Coin", "coin", 0.5f, 0.5f);

        background_mode background = Backdrop.Make();
        horizontal_scrolling skyline = Build.Obj("SkylineScrolling").AddComponent<horizontal_scrolling>();
        // Only the third skyline layer scrolls here; its three copies sit 20 apart, matching
        // length 20.
        skyline.assets = new[] { background.skyline_3_1, background.skyline_3_2, background.skyline_3_3 };
        skyline.length = 20.0f;
        skyline.speed = 1.5f;
        horizontal_scrolling ground = Build.Obj("GroundScrolling").AddComponent<horizontal_scrolling>();
        // Both ground sprites have no parent, sit at y -4.35 and are 20 apart on x, matching
        // length 20.
        ground.assets = new[] { Build.Sprite("Ground1", null, "Ground/ground", 0, -4.35f).gameObject, Build.Sprite("Ground2", null, "Ground/ground", 20, -4.35f).gameObject };
        ground.length = 20.0f;
        ground.speed = obstacle_speed;
        Lamp("Lamp1", -4);
        Lamp("Lamp2", 6);

        // The player starts at y -3.1, the same value given to min_y_pos_jump below.
        GameObject player = global.player = Build.Obj("Player").At(-5, -3.1f);
        player.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Player/run");
        jump jumper = player.AddComponent<jump>();
        jumper.anim = player.AddComponent<Animator>();
        jumper.min_y_pos_jump = -3.1f;
        jumper.init_speed = 15.0f;
        jumper.init_acc = 1.0f;
        jumper.dust = Build.Sprite("Dust", player, "Player/dust", 0, -0.7f).gameObject;
        player.AddComponent<collision_detection>();
        // The four points form a box 0.8 wide and 1.5 tall, with corners at ±0.4 on x and ±0.75 on
        // y around the player's origin.
        player.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.4f, -0.75f), new Vector2(0.4f, -0.75f), new Vector2(0.4f, 0.75f), new Vector2(-0.4f, 0.75f) };

        // The rings have no parent and sit at the origin; the same array is handed to death.ring
        // at the end.
        wrapper.ring = new[] { Build.Sprite("Ring1", null, "Rings/ring").gameObject, Build.Sprite("Ring2", null, "Rings/ring").gameObject, Build.Sprite("Ring3", null, "Rings/ring").gameObject };

        GameObject canvas = Build.Obj("CanvasGameplay");
        // The touch area is a bare Button with no Image; touch_control gets this button and adds
        // its own listener to it in Start.
        Button area = Build.Obj("TouchArea", canvas).AddComponent<Button>();
        area.gameObject.AddComponent<touch_control>().button = area;
        global.touch_control_area_UI = area.gameObject;
        Button pause = Build.Btn("PauseButton", canvas, "II");
        pause_button pauser = pause.gameObject.AddComponent<pause_button>();
        pauser.button = pause;
        // The chained assignment hands the one pause button object to both pause_button and
        // GlobalScript.
        pauser.pause_button_UI = global.pause_button_UI = pause.gameObject;
        global.score_count_UI = Build.Obj("ScoreCount", canvas);
        wrapper.current_score = Build.Label("CurrentScore", global.score_count_UI, "00000000");
        global.coins_text = Build.Label("CoinsText", canvas, "0000");

        GameObject counter = global.countdown_UI = Build.Obj("Countdown", canvas);
        countdown count = counter.AddComponent<countdown>();
        // The countdown's Text is on the Countdown object itself, not on a child label.
        count.text_timer = counter.AddComponent<Text>();
        count.start_time = 3;
        count.font_scale = 1.0f;

        GameObject pause_menu_object = global.pause_menu_UI = Build.Obj("PauseMenu", canvas);
        pause_menu pausing = pause_menu_object.AddComponent<pause_menu>();
        // One PausePanel object goes to pause_menu and to GlobalScript through chained assignment.
        GameObject pause_panel = pausing.pause_menu_UI = global.panel_pause = Build.Obj("PausePanel", pause_menu_object);
        Build.Label("PausedText", pause_panel, "PAUSED");
        pausing.return_button = Build.Btn("PauseReturn", pause_panel, "RETURN");
        pausing.restart_button = Build.Btn("PauseRestart", pause_panel, "RESTART");
        pausing.quit_button = Build.Btn("PauseQuit", pause_panel, "QUIT");

        GameObject death_object = global.death_menu_UI = Build.Obj("DeathMenu", canvas);
        death_menu death = death_object.AddComponent<death_menu>();
        GameObject death_panel = death.death_menu_ui = global.panel_death = Build.Obj("DeathPanel", death_object);
        // Created inactive, so its label child below is not shown until NewHighScore is activated.
        global.TextHighScoreObject = Build.Obj("NewHighScore", death_panel, false);
        global.text_high_score = Build.Label("NewHighScoreText", global.TextHighScoreObject, "HIGH SCORE");
        global.score_count = Build.Label("DeathScore", death_panel);
        global.high_score = Build.Label("DeathHighScore", death_panel);
        death.number_coins_text = Build.Label("TokensText", death_panel);
        // The continue button starts with an empty label; its Text comes back through the out
        // parameter straight into death.continue_button_text.
        death.ad_button = Build.Btn("Continue", death_panel, "", out death.continue_button_text);
        death.ad_button_game_object = death.ad_button.gameObject;
        death.restart_button = Build.Btn("Restart", death_panel, "RESTART");
        death.quit_button = Build.Btn("DeathQuit", death_panel, "QUIT");
        death.ring = wrapper.ring;
    }

    static GameObject Building(string name)
    {
        GameObject building = Build.Sprite(name, null, "Buildings/" + name.ToLowerInvariant()).gameObject;
        object_movement movement = building.AddComponent<object_movement>();
        movement.speed = 3.0f;
        movement.length = 17.0f;
        // Building sets speed 3.0 and length 17.0, against 6.0 and 15.0 for obstacles, before
        // passing the object to Engine.Prefab and returning that call's result.
        return Engine.Prefab(building);
    }

    static GameObject Obstacle(string name, string tag, float width, float height)
    {
        // The sprite path is the lowercase name, e.g. "Trashcan" loads "Obstacles/trashcan".
        GameObject obstacle = Build.Sprite(name, null, "Obstacles/" + name.ToLowerInvariant()).gameObject;
        obstacle.tag = tag;
        obstacle.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        object_movement movement = obstacle.AddComponent<object_movement>();
        movement.speed = obstacle_speed;
        movement.length = 15.0f;
        return Engine.Prefab(obstacle);
    }

    static void Lamp(string name, float x)
    {
        // Each lamp sits at the given x and y -2, and its bulb, light and shadow sprites are
        // children at its origin.
        GameObject lamp = Build.Obj(name).At(x, -2.0f);
        lamp_flashing flashing = lamp.AddComponent<lamp_flashing>();
        flashing.lamp_bulb = Build.Sprite(name + "Bulb", lamp, "Lamps/bulb").gameObject;
        flashing.lamp_light = Build.Sprite(name + "Light", lamp, "Lamps/light").gameObject;
        flashing.lamp_shadow = Build.Sprite(name + "Shadow", lamp, "Lamps/shadow").gameObject;
    }

    static GameObject BlueScreen()
    {
        GameObject canvas = Build.Obj("BSOD");
        canvas.AddComponent<Canvas>();
        Build.Label("BsodText", canvas, "A problem has been detected and the console has been shut down.");
        // The restart button is a child of the BSOD canvas and reaches bsod through its restart
        // field.
        canvas.AddComponent<bsod>().restart = Build.Btn("BsodRestart", canvas, "RESTART");
        return Engine.Prefab(canvas);
    }
}
