/*
 * Drives the mods settings screen, where each of five buttons toggles one saved mod setting. Each
 * label joins a fixed-width name with the text of the current option. A change is refused until
 * the number of unlocked achievements reaches the threshold held in the matching ModsTargetEnum
 * value. A refused click shows for three seconds how many more achievements are needed. Changing
 * Mode or Noir also updates the background or the camera's NoirBlood effect at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Unlockables : MonoBehaviour
{
    public Button mode_button;
    public Button extra_life_button;
    public Button noir_button;
    public Button jump_button;
    public Button start_score_button;

    public Text mode_text;
    public Text extra_life_text;
    public Text noir_text;
    public Text jump_text;
    public Text start_score_text;

    public Text information_text;

    private GameObject savegame;

    /// <summary>
    /// Fixed-width label pieces; each label is a name segment ending in "|" followed by option
    /// text.
    /// </summary>
    private string ModeString = "    MODE    |";
    private string ExtraLifeString = " EXTRA LIFE |";
    private string NoirString = "    NOIR    |";
    private string JumpString = "    JUMP    |";
    private string StartString = " START SCORE |";

    private string ModeLightString = "    LIGHT   ";
    private string ModeDarkString = "    DARK    ";
    private string ExtraLifeOneString = "      1     ";
    private string ExtraLifeThreeString = "      3     ";
    private string NoirColorString = "    COLOR   ";
    private string NoirBloodString = "    BLOOD   ";
    private string JumpDoubleString = "    DOUBLE  ";
    private string JumpTripleString = "    TRIPLE  ";
    private string StartScoreZeroString = "      0      ";
    private string StartScoreFiveString = "     500     ";

    public void Awake()
    {
        savegame = GameObject.Find("SaveGameObject");

        mode_button.onClick.AddListener(SwitchMode);
        extra_life_button.onClick.AddListener(SwitchExtraLife);
        noir_button.onClick.AddListener(SwitchNoir);
        jump_button.onClick.AddListener(SwitchJump);
        start_score_button.onClick.AddListener(SwitchStartScore);

        // Calls Start itself so the labels are filled once the listeners exist; Unity then runs
        // Start again before the first frame and rebuilds the same labels.
        Start();
    }

    public void Start()
    {
        information_text.text = "";
        InitButtonText(mode_text,        ModeString, savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Mode),       ModeDarkString,      ModeLightString);
        InitButtonText(extra_life_text, ExtraLifeString, savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.ExtraLife),   ExtraLifeThreeString, ExtraLifeOneString);
        InitButtonText(noir_text,              NoirString, savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Noir),       NoirBloodString,     NoirColorString);
        InitButtonText(jump_text,              JumpString, savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Jump),       JumpTripleString,    JumpDoubleString);
        InitButtonText(start_score_text,      StartString, savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.StartScore), StartScoreFiveString, StartScoreZeroString);
    }

    private void InitButtonText(Text text, string base_text, bool active, string add_op1, string add_op2)
    {
        // The first option is shown when the setting is true, e.g. ModeString + ModeDarkString
        // while Mode is on.
        text.text = base_text + (active ? add_op1 : add_op2);
    }

    private void SetInformationText(string mod_string, int unlocked)
    {
        // Cancelling the pending reset gives each new message its own full three seconds.
        CancelInvoke("ResetInformationText");

        // E.g. a threshold of 5 with 3 unlocked shows "Unlock 2 more achievements to change
        // setting < MODE >".
        int to_go = unlocked - (int)savegame.GetComponent<SaveObj>().savegame.NumberOfUnlockedAchievements();
        information_text.text  = "Unlock ";
        information_text.text += to_go.ToString();
        information_text.text += " more ";
        information_text.text += (to_go == 1 ? "achievement" : "achievements");
        information_text.text += " to change setting < " + mod_string + " >";

        Invoke("ResetInformationText", 3.0f);
    }

    private void ResetInformationText()
    {
        information_text.text = "";
    }

    private void SwitchMode()
    {
        SwitchState(ModsEnum.Mode, ModsTargetEnum.Mode,
                    "MODE", mode_text,
                    ModeString, ModeDarkString, ModeLightString);

        GameObject.Find("BackgroundSpace").GetComponent<background_mode>().UpdateMode();
    }

    private void SwitchExtraLife()
    {
        SwitchState(ModsEnum.ExtraLife, ModsTargetEnum.ExtraLife,
                    "EXTRA LIFE", extra_life_text,
                    ExtraLifeString, ExtraLifeThreeString, ExtraLifeOneString);
    }

    private void SwitchNoir()
    {
        SwitchState(ModsEnum.Noir, ModsTargetEnum.Noir,
                    "NOIR", noir_text,
                    NoirString, NoirBloodString, NoirColorString);

        // Turns the effect on exactly when the stored Noir setting is true.
        GameObject.Find("Main Camera").GetComponent<NoirBlood>().enabled = savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Noir);
    }

    private void SwitchJump()
    {
        SwitchState(ModsEnum.Jump, ModsTargetEnum.Jump,
                    "JUMP", jump_text,
                    JumpString, JumpTripleString, JumpDoubleString);
    }

    private void SwitchStartScore()
    {
        SwitchState(ModsEnum.StartScore, ModsTargetEnum.StartScore,
                    "START SCORE", start_score_text,
                    StartString, StartScoreFiveString, StartScoreZeroString);
    }


    private void SwitchState(ModsEnum mode_enum, ModsTargetEnum mode_target_enum, string mode_name, Text text, string base_text, string op1, string op2)
    {
        // The enum value doubles as the number of achievements this mod requires.
        if (savegame.GetComponent<SaveObj>().savegame.NumberOfUnlockedAchievements() < (ushort)mode_target_enum)
        {
            FindObjectOfType<AudioManager>().Play("toggle");
            SetInformationText(mode_name, (ushort)mode_target_enum);
        }
        else
        {
            FindObjectOfType<AudioManager>().Play("button");
            savegame.GetComponent<SaveObj>().savegame.SetModsSettings(mode_enum);
            // Reads the stored setting back after the change so the label matches what was saved.
            text.text = base_text + (savegame.GetComponent<SaveObj>().savegame.ModsSettings(mode_enum) ? op1 : op2);
        }
    }
}
