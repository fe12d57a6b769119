/// <summary>
/// Modifier bits stored in SerializedData.mods_settings; a set bit reads as ON.
/// </summary>
public enum ModsEnum : ushort
{
    Mode = 1,
    ExtraLife = 2,
    Noir = 4,
    Jump = 8,
    StartScore = 16
}
