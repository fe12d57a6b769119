/// <summary>
/// Modifier bits stored in SerializedData.mods_settings; a set bit reads as ON.
/// </summary>
public enum ModsEnum : ushort
{
    Mode = 1,
    ExtraLife = 2,
    Noir = 4,
    Jump = 8,
    StartScore = 16,

    // Other names the scripts use for the same bits
    Low_Gravity_Moon = Mode,
    MoreBlood = Noir,
    noir_music = Noir,
    DoubleJump = Jump,
    START_FROM_500 = StartScore
}
