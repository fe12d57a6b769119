/*
 * Runs the settings screen. Start wires every button, and the Music, SFX and VFX toggles flip
 * flags kept in the SaveObj save data, with each label showing its flag. A two-step dialog deletes
 * progress, and a keypad takes codes that grant achievements. Every button handler first plays the
 * button sound, then reads or writes the save object that Start found by the name SaveGameObject.
 * The delete path leaves PlayerPrefs keys that TouchAnywhere.Start reads on its next intro. The
 * code path splits a matched entry into a start index and a bit mask for ParseCode. Closing the
 * screen brings back the three main menu canvases.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
    //reset button
    public Button return_button;

    //buttons
    public Button music_button;
    public Button sfx_button;
    public Button vfx_button;

    //text
    public Text music_text;
    public Text sfx_text;
    public Text vfx_text;

    //associated canvases
    public GameObject logo;
    public GameObject meni;
    public GameObject score;

    //Delete progress function panel
    public GameObject delete_progress_panel;
    public Button delete_progress_button;
    public Button yes_button;
    public Button no_button;
    public Text delete_progress_text;
    /// <summary>
    /// Only DeleteProgress sets this, and nothing in this class clears it, so after the first Yes
    /// the dialog stays locked for the life of this instance.
    /// </summary>
    bool active_delete_action;
    const string notice_message = "---> DELETE GAME PROGRESS <---\n\nDeleting game progress is permanent, all savefiles on your device and cloud will be deleted immediately. After deleting your progress BitPunk will restart.\n";

    //Codes
    public Button codes_button;
    public GameObject codes_panel;
    public Button key_1;
    public Button key_2;
    public Button key_3;
    public Button key_4;
    public Button key_5;
    public Button key_6;
    public Button key_7;
    public Button key_8;
    public Button key_9;
    public Button key_0;
    public Button backspace_button;
    public Button enter_button;
    public Button close_button;
    public Text CodeText;
    /// <summary>
    /// Reset to empty by OpenCodesPanel, by a matching EnterCode and by CloseCodesPanel; KeyPress
    /// caps it at 20 digits.
    /// </summary>
    string input_code;
    readonly string code_text = "CODE#";
    /// <summary>
    /// Accepted entries; EnterCode treats the first two characters of a match as a start index and
    /// the rest as a bit mask, as traced at ParseCode.
    /// </summary>
    readonly string[] codes = {"002137855", "24583", "3618", "4221", "24384", "4216"};

    /// <summary>
    /// Found by name in Start, so every handler depends on Start having run first.
    /// </summary>
    GameObject savegame, MainCamera;

    public void Start()
    {
        // Both lookups use exact scene names; if either object is renamed the field stays null and
        // each handler that uses it fails.
        savegame = GameObject.Find("SaveGameObject");
        MainCamera = GameObject.Find("Main Camera");
        // The padded names make these first labels match the strings the toggles write later, e.g.
        // " " + " SFX " + " | ON" gives "  SFX  | ON".
        InitButtonText(SettingsEnum.Music, music_text, "MUSIC");
        InitButtonText(SettingsEnum.SFX, sfx_text, " SFX ");
        InitButtonText(SettingsEnum.VFX, vfx_text, " VFX ");

        music_button.onClick.AddListener(SwitchMusicState);
        sfx_button.onClick.AddListener(SwitchSFXState);
        vfx_button.onClick.AddListener(SwitchVFXState);
        delete_progress_button.onClick.AddListener(OpenDeleteProgressPanel);
        active_delete_action = false;
        yes_button.onClick.AddListener(DeleteProgress);
        no_button.onClick.AddListener(CloseDeleteProgressPanel);
        codes_button.onClick.AddListener(OpenCodesPanel);
        backspace_button.onClick.AddListener(BackspaceCodes);
        enter_button.onClick.AddListener(EnterCode);
        close_button.onClick.AddListener(CloseCodesPanel);
        key_0.onClick.AddListener(kp0);
        key_1.onClick.AddListener(kp1);
        key_2.onClick.AddListener(kp2);
        key_3.onClick.AddListener(kp3);
        key_4.onClick.AddListener(kp4);
        key_5.onClick.AddListener(kp5);
        key_6.onClick.AddListener(kp6);
        key_7.onClick.AddListener(kp7);
        key_8.onClick.AddListener(kp8);
        key_9.onClick.AddListener(kp9);
        return_button.onClick.AddListener(CloseSettingsPanel);
    }

    /// <summary>
    /// Full white marks a setting that is on and half grey one that is off, the same scheme the
    /// three toggles use.
    /// </summary>
    void InitButtonText(SettingsEnum pref_name, Text button_text, string button_name)
    {
        if (savegame.GetComponent<SaveObj>().savegame.PlayerSettings(pref_name))
        {
            button_text.text = " " + button_name + " | ON";
            button_text.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            button_text.text = " " + button_name + " | OFF";
            button_text.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    public void SwitchMusicState()
    {
        FindObjectOfType<AudioManager>().Play("button");

        // Only the key is passed and the state is read back straight after, so the label follows
        // whatever the save object now holds, not an assumed flip.
        savegame.GetComponent<SaveObj>().savegame.SetPlayerSettings(SettingsEnum.Music);

        if (savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.Music))
        {
            music_text.text = " MUSIC | ON";
            // Starts or stops the main menu loop at once, so the change is heard without leaving
            // the screen.
            FindObjectOfType <AudioManager>().PlayLoop("MainMenu");
            music_text.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            music_text.text = " MUSIC | OFF";
            FindObjectOfType<AudioManager>().StopLoop("MainMenu");
            music_text.color = new Color(0.5f, 0.5f, 0.5f);
        }

        // Music and SFX changes both re-check SoundOfSilence; the VFX toggle does not, since that
        // achievement depends only on these two flags.
        CheckAchievementStack();
    }

    public void SwitchSFXState()
    {
        FindObjectOfType<AudioManager>().Play("button");

        savegame.GetComponent<SaveObj>().savegame.SetPlayerSettings(SettingsEnum.SFX);

        if (savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.SFX))
        {
            sfx_text.text = "  SFX  | ON";
            sfx_text.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            sfx_text.text = "  SFX  | OFF";
            sfx_text.color = new Color(0.5f, 0.5f, 0.5f);
        }

        CheckAchievementStack();
    }

    public void SwitchVFXState()
    {
        FindObjectOfType<AudioManager>().Play("button");

        savegame.GetComponent<SaveObj>().savegame.SetPlayerSettings(SettingsEnum.VFX);

        if (savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.VFX))
        {
            // Turns both camera effects on or off together; TouchAnywhere.Start applies the saved
            // VFX flag when the menu scene loads.
            MainCamera.GetComponent<ScanlinesEffect>().enabled = true;
            MainCamera.GetComponent<ChromaticAberration>().enabled = true;
            vfx_text.text = "  VFX  | ON";
            vfx_text.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            MainCamera.GetComponent<ScanlinesEffect>().enabled = false;
            MainCamera.GetComponent<ChromaticAberration>().enabled = false;
            vfx_text.text = "  VFX  | OFF";
            vfx_text.color = new Color(0.5f, 0.5f, 0.5f);
        }

    }

    /// <summary>
    /// Grants SoundOfSilence once both Music and SFX are off and it is not yet unlocked; turning
    /// music off and then SFX off grants it on the second toggle.
    /// </summary>
    public void CheckAchievementStack()
    {
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(BasicAchievement.SoundOfSilence))
        {
            if (!savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.Music) && !savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.SFX))
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(BasicAchievement.SoundOfSilence);
            }
        }
    }

    public void OpenDeleteProgressPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        delete_progress_text.text = notice_message + "\nDo you want to delete your game progress?";
        delete_progress_panel.SetActive(true);
    }

    public void CloseDeleteProgressPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        // While active_delete_action is set, the No button cannot close the panel.
        if (active_delete_action)
            return;

        delete_progress_panel.SetActive(false);
    }

    public void DeleteProgress()
    {
        FindObjectOfType<AudioManager>().Play("button");
        // Set until the scene reloads, so a second Yes schedules nothing more.
        if (active_delete_action)
            return;
        active_delete_action = true;

        // Ten or more unlocked achievements leave ActivatePrestige in PlayerPrefs; on its next
        // intro TouchAnywhere.Start grants Prestige from it and clears it.
        if (savegame.GetComponent<SaveObj>().savegame.NumberOfUnlockedAchievements() >= 10)
        {
            PlayerPrefs.SetInt("ActivatePrestige", 10);
        }

        // TouchAnywhere.Start reads this key only inside the Prestige branch, so AlphaTester is
        // re-granted there only when ActivatePrestige was also set.
        if (savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(BasicAchievement.AlphaTester))
        {
            PlayerPrefs.SetInt("UnlockTesterWithPrestige", 10);
        }

        // Invoke finds the method by name, so renaming FinilizeDeleteProgress breaks this
        // one-second delayed call without any compile error.
        Invoke("FinilizeDeleteProgress", 1.0f);
    }

    public void FinilizeDeleteProgress()
    {
        savegame.GetComponent<SaveObj>().DeleteGameData();
    }

    public void OpenCodesPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        // Without the DeveloperOptions achievement the button only plays its sound and the keypad
        // stays closed.
        if (!savegame.GetComponent<SaveObj>().savegame.IsAchievementUnlocked(IndieAchievement.DeveloperOptions))
            return;

        codes_panel.SetActive(true);
        input_code = "";
        CodeText.text = code_text;
    }

    public void EnterCode()
    {
        FindObjectOfType<AudioManager>().Play("button");

        // Matching is by exact string, so leading zeros count and only listed entries reach
        // ParseCode.
        foreach (string code in codes)
            if (code == input_code)
            {
                ParseCode(System.Convert.ToUInt64(input_code.Substring(2)), System.Convert.ToUInt32(input_code.Substring(0, 2)));
                input_code = "";
                CodeText.text = code_text;
                return;
            }

        // The typed digits are kept on failure; RemoveErrorText puts them back on screen one
        // second later.
        CodeText.text = " INVALID CODE ";
        Invoke("RemoveErrorText",1.0f);
    }

    public void RemoveErrorText() 
    {
        CodeText.text = code_text + input_code;
    }

    /// <summary>
    /// Each digit key gets its own parameterless wrapper because onClick listeners take no
    /// arguments.
    /// </summary>
    public void kp0()
    {
        KeyPress(0);
    }
    public void kp1()
    {
        KeyPress(1);
    }
    public void kp2()
    {
        KeyPress(2);
    }
    public void kp3()
    {
        KeyPress(3);
    }
    public void kp4()
    {
        KeyPress(4);
    }
    public void kp5()
    {
        KeyPress(5);
    }
    public void kp6()
    {
        KeyPress(6);
    }
    public void kp7()
    {
        KeyPress(7);
    }
    public void kp8()
    {
        KeyPress(8);
    }
    public void kp9()
    {
        KeyPress(9);
    }
    public void KeyPress(int number)
    {
        FindObjectOfType<AudioManager>().Play("button");
        // Rejects a digit once 20 are held, since only lengths up to 19 pass.
        if (input_code.Length > 19)
            return;
        input_code += number.ToString();
        CodeText.text = code_text + input_code;
    }

    public void BackspaceCodes()
    {
        FindObjectOfType<AudioManager>().Play("button");

        // Backspace on an empty code does nothing beyond the sound.
        if (input_code.Length == 0)
            return;

        input_code = input_code.Substring(0, input_code.Length - 1);
        CodeText.text = code_text + input_code;
    }

    public void CloseCodesPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        input_code = "";
        CodeText.text = code_text;
        codes_panel.SetActive(false);
    }

    /// <summary>
    /// Walks the mask from its lowest bit. For example, start_index 4 and cheatcode 6 (binary 110)
    /// skip bit 0 and add the achievements at indexes 5 and 6.
    /// </summary>
    public void ParseCode(ulong cheatcode, uint start_index)
    {
        int i;
        // Loops 65 times over a 64-bit value; after 64 shifts the mask is zero, so the last pass
        // adds nothing. Each set bit maps to achievement start_index + i; bits past the end of
        // AchievementCollection.achievement are skipped.
        for (i = 0; i <= 64; i++)
        {
            if ((cheatcode & 1) != 0 && start_index + i < AchievementCollection.achievement.Length)
            {
                GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().AddAchievement(AchievementCollection.achievement[start_index + i]);
            }
            cheatcode = cheatcode >> 1;
        }

    }

    public void CloseSettingsPanel()
    {
        FindObjectOfType<AudioManager>().Play("button");
        // Undoes TouchAnywhere.Settings, which hid the menu, logo and score canvases before
        // opening this one.
        this.gameObject.SetActive(false);
        meni.SetActive(true);
        logo.SetActive(true);
        score.SetActive(true);
    }
}
