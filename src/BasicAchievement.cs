/// <summary>
/// Flags of the settings, time-of-day and tester medals, one bit each in the catalogue's order.
/// </summary>
public enum BasicAchievement : ulong
{
    SoundOfSilence = 1UL << 0,
    PlayInMorning = 1UL << 1,
    PlayAtNight = 1UL << 2,
    PlayAt_0420_PM = 1UL << 3,
    AlphaTester = 1UL << 4
}
