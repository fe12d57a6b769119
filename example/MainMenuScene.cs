/*
 * Builds the main menu scene and links its screens through the TouchAnywhere object, which
 * receives the logo, insert-coin text, menu panel, score panel, settings and achievements
 * canvases, flash object and day-streak canvas. The four menu buttons are wired to TouchAnywhere
 * methods as they are made, before those fields are filled in. SettingsCanvas and
 * AchievementsCanvas each get the same logo, meni and score objects that TouchAnywhere holds. The
 * settings canvas, the meni panel and the day-streak canvas start inactive; the achievements
 * canvas starts active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Host;

/// <summary>
/// The main menu: intro, menu panel, settings with codes and delete panel, the medal screen with
/// the card and the unlockables, the developer info window and the scrolling background.
/// </summary>
public static class MainMenuScene
{
    public static void Make()
    {
        GameObject camera = Build.Obj("Main Camera");
        camera.AddComponent<Camera>();
        // As in the gameplay scene, Transition and NoirBlood are attached but disabled.
        camera.AddComponent<Transition>().Off();
        camera.AddComponent<NoirBlood>().Off();
        camera.AddComponent<ScanlinesEffect>();
        camera.AddComponent<ChromaticAberration>();

        background_mode background = Backdrop.Make();
        horizontal_scrolling_main_menu skyline = Build.Obj("SkylineScrolling").AddComponent<horizontal_scrolling_main_menu>();
        // Only the third skyline layer scrolls, here through horizontal_scrolling_main_menu at
        // speed 0.5 against 1.5 in gameplay; the length of 20 matches the 20-unit spacing from
        // Backdrop.
        skyline.assets = new[] { background.skyline_3_1, background.skyline_3_2, background.skyline_3_3 };
        skyline.length = 20.0f;
        skyline.speed = 0.5f;

        GameObject canvas = Build.Obj("CanvasMenu");
        Image logo = Build.Picture("Logo", canvas, "Logo/logo");
        // The logo gets its own Button so it can be handed to developer_info as button_logo below.
        Button logo_button = logo.gameObject.AddComponent<Button>();
        Text insert = Build.Label("InsertCoin", canvas, "INSERT COIN");
        GameObject score = Build.Obj("ScorePanel", canvas);
        Build.Label("HighScoreLabel", score, "HIGH SCORE");
        Text highscore = Build.Label("HighScore", score, "00000000");
        // The day-streak canvas starts inactive, and only TouchAnywhere gets a reference to it.
        GameObject streak = Build.Obj("CanvasDayStreak", canvas, false);
        Text streak_text = Build.Label("DayStreakText", streak);

        TouchAnywhere touch = Build.Obj("TouchAnywhere").AddComponent<TouchAnywhere>();
        // The meni panel starts inactive, so its four buttons are not shown when the scene opens.
        GameObject meni = Build.Obj("meni", canvas, false);
        // touch.Play and the three below become Action delegates bound to this TouchAnywhere
        // instance.
        Build.Btn("Play", meni, "PLAY", touch.Play);
        Build.Btn("Achievements", meni, "MEDALS", touch.Achievements);
        Build.Btn("Settings", meni, "SETTINGS", touch.Settings);
        Build.Btn("Quit", meni, "QUIT", touch.Quit);

        // Both helpers run before touch receives their canvases below.
        GameObject settings = SettingsCanvas(logo.gameObject, meni, score);
        GameObject achievements = AchievementsCanvas(logo.gameObject, meni, score);

        GameObject flash = Build.Obj("Flash");
        flash_animation animation = flash.AddComponent<flash_animation>();
        animation.first = Build.Picture("FlashFirst", flash, "Flash/first");
        animation.second = Build.Picture("FlashSecond", flash, "Flash/second");
        animation.called_quit = "QuitGame";
        animation.adder = 0.05f;
        Engine.Prefab(flash);

        touch.textInsert = insert.gameObject;
        touch.logo = logo.gameObject;
        touch.meni = meni;
        touch.score = score;
        touch.highscore = highscore;
        touch.settings_canvas = settings;
        touch.achievements_canvas = achievements;
        touch.brzina = 1.0f;
        touch.MainCamera = camera;
        touch.flash_prefab = flash;
        touch.canvas_day_streak = streak;
        touch.text_day_streak = streak_text;

        GameObject info = Build.Obj("DeveloperInfo", canvas);
        developer_info developer = info.AddComponent<developer_info>();
        // The developer window, its text and its close button sit under DeveloperInfo, which is
        // itself under the menu canvas.
        developer.developer_info_window = Build.Obj("DeveloperWindow", info);
        developer.developer_text = Build.Label("DeveloperText", developer.developer_info_window);
        developer.button_close_window = Build.Btn("DeveloperClose", developer.developer_info_window, "X");
        developer.button_logo = logo_button;
        // developer_info gets the same meni panel as TouchAnywhere and the settings and
        // achievements screens.
        developer.panel_buttons = meni;
    }

    /// <summary>
    /// Builds the settings canvas and hands every button, text and panel to its Settings component,
    /// along with the shared logo, meni and score objects.
    /// </summary>
    static GameObject SettingsCanvas(GameObject logo, GameObject meni, GameObject score)
    {
        // A null parent leaves the canvas at the root, and false makes it start inactive together
        // with everything created under it.
        GameObject canvas = Build.Obj("CanvasSettings", null, false);
        Settings settings = canvas.AddComponent<Settings>();
        settings.logo = logo;
        settings.meni = meni;
        settings.score = score;
        // The three toggle buttons start with empty labels; each label comes back through out into
        // the matching Settings field, e.g. music_text.
        settings.music_button = Build.Btn("Music", canvas, "", out settings.music_text);
        settings.sfx_button = Build.Btn("SFX", canvas, "", out settings.sfx_text);
        settings.vfx_button = Build.Btn("VFX", canvas, "", out settings.vfx_text);
        settings.delete_progress_button = Build.Btn("DeleteProgress", canvas, "DELETE PROGRESS");
        settings.codes_button = Build.Btn("Codes", canvas, "CODES");
        settings.return_button = Build.Btn("SettingsReturn", canvas, "RETURN");

        // The delete and codes panels also start inactive inside the inactive canvas, so
        // activating the canvas alone does not show them.
        settings.delete_progress_panel = Build.Obj("DeletePanel", canvas, false);
        settings.delete_progress_text = Build.Label("DeleteText", settings.delete_progress_panel);
        settings.yes_button = Build.Btn("Yes", settings.delete_progress_panel, "YES");
        settings.no_button = Build.Btn("No", settings.delete_progress_panel, "NO");

        GameObject codes = settings.codes_panel = Build.Obj("CodesPanel", canvas, false);
        // Ten digit keys follow, each its own Button field labelled with its digit, then
        // backspace, enter and close.
        settings.CodeText = Build.Label("CodeText", codes, "CODE#");
        settings.key_0 = Build.Btn("Key0", codes, "0");
        settings.key_1 = Build.Btn("Key1", codes, "1");
        settings.key_2 = Build.Btn("Key2", codes, "2");
        settings.key_3 = Build.Btn("Key3", codes, "3");
        settings.key_4 = Build.Btn("Key4", codes, "4");
        settings.key_5 = Build.Btn("Key5", codes, "5");
        settings.key_6 = Build.Btn("Key6", codes, "6");
        settings.key_7 = Build.Btn("Key7", codes, "7");
        settings.key_8 = Build.Btn("Key8", codes, "8");
        settings.key_9 = Build.Btn("Key9", codes, "9");
        settings.backspace_button = Build.Btn("Backspace", codes, "<");
        settings.enter_button = Build.Btn("Enter", codes, "ENTER");
        settings.close_button = Build.Btn("CloseCodes", codes, "X");
        return canvas;
    }

    /// <summary>
    /// Builds the achievements canvas, active at creation, with a navigation bar, a card panel, six
    /// slots and an unlockables panel, all referenced by its Achievements component.
    /// </summary>
    static GameObject AchievementsCanvas(GameObject logo, GameObject meni, GameObject score)
    {
        GameObject canvas = Build.Obj("CanvasAchievements");
        Achievements achievements = canvas.AddComponent<Achievements>();
        achievements.logo = logo;
        achievements.meni = meni;
        achievements.score = score;

        GameObject navigation = achievements.navigation_panel = Build.Obj("NavigationPanel", canvas);
        achievements.left_button = Build.Btn("PageLeft", navigation, "<");
        achievements.page_show = Build.Label("PageText", navigation);
        achievements.right_button = Build.Btn("PageRight", navigation, ">");
        achievements.unlockables_button = Build.Btn("Unlockables", navigation, "UNLOCKABLES");
        achievements.return_button = Build.Btn("AchievementsReturn", navigation, "RETURN");

        // Every slot made below points at this one card object through achievement_card.
        GameObject card = achievements.card_panel = Build.Obj("CardPanel", canvas);
        AchievementCard card_script = card.AddComponent<AchievementCard>();
        card_script.icon = Build.Picture("CardIcon", card, "AchievementIcons/locked");
        card_script.title = Build.Label("CardTitle", card);
        card_script.description = Build.Label("CardDescription", card);
        card_script.go_left = Build.Btn("CardLeft", card, "<");
        card_script.go_right = Build.Btn("CardRight", card, ">");
        card_script.close_card = Build.Btn("CardClose", card, "X");

        GameObject panel = achievements.achievements_panel = Build.Obj("AchievementsPanel", canvas);
        // Slot numbers and names are 1-based, so index 0 gives "Slot1", button_number 1,
        // "SlotIcon1" and "SlotTitle1".
        GameObject[] slots = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = slots[i] = Build.Obj("Slot" + (i + 1), panel);
            AchievementSet set = slot.AddComponent<AchievementSet>();
            // The slot's Button sits on the slot object itself, with no Image added.
            set.achievement_button = slot.AddComponent<Button>();
            set.button_number = i + 1;
            set.achievement_card = card;
            set.icon = Build.Picture("SlotIcon" + (i + 1), slot, "AchievementIcons/locked");
            set.title = Build.Label("SlotTitle" + (i + 1), slot);
        }
        // The array only gathers the slots for the six fixed fields, achv_1 to achv_6 taking
        // slots[0] to slots[5].
        achievements.achv_1 = slots[0];
        achievements.achv_2 = slots[1];
        achievements.achv_3 = slots[2];
        achievements.achv_4 = slots[3];
        achievements.achv_5 = slots[4];
        achievements.achv_6 = slots[5];
        achievements.number_of_unlocked_achv = Build.Label("CountText", panel);

        GameObject unlockables_panel = achievements.unlockables_panel = Build.Obj("UnlockablesPanel", canvas);
        Unlockables unlockables = unlockables_panel.AddComponent<Unlockables>();
        // Each modifier button starts with an empty label and hands its Text back to the
        // Unlockables field with the same stem, e.g. mode_text.
        unlockables.mode_button = Build.Btn("Mode", unlockables_panel, "", out unlockables.mode_text);
        unlockables.extra_life_button = Build.Btn("ExtraLife", unlockables_panel, "", out unlockables.extra_life_text);
        unlockables.noir_button = Build.Btn("Noir", unlockables_panel, "", out unlockables.noir_text);
        unlockables.jump_button = Build.Btn("Jump", unlockables_panel, "", out unlockables.jump_text);
        unlockables.start_score_button = Build.Btn("StartScore", unlockables_panel, "", out unlockables.start_score_text);
        unlockables.information_text = Build.Label("InformationText", unlockables_panel);
        // The unlockables RETURN button is stored on Achievements, not on Unlockables.
        achievements.return_achievement_panel_button = Build.Btn("UnlockablesReturn", unlockables_panel, "RETURN");
        return canvas;
    }
}
