/// <summary>
/// Player settings bits stored in SerializedData.player_settings; a clear bit reads as ON.
/// </summary>
public enum SettingsEnum : ushort
{
    Music = 1,
    SFX = 2,
    VFX = 4,

    // Other names the scripts use for the same bits
    background = Music,
    sound_effects = SFX,
    Scanlines = VFX
}
