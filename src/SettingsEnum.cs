/// <summary>
/// Player settings bits stored in SerializedData.player_settings; a clear bit reads as ON.
/// </summary>
public enum SettingsEnum : ushort
{
    Music = 1,
    SFX = 2,
    VFX = 4
}
