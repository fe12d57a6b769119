/// <summary>
/// Flags of the one-off medals, one bit each in the catalogue's order.
/// </summary>
public enum IndieAchievement : ulong
{
    DeveloperOptions = 1UL << 0,
    CakeIsALie = 1UL << 1,
    Over_9000 = 1UL << 2,
    Quitter = 1UL << 3,
    AwayFromKeyboard = 1UL << 4,
    Clickable = 1UL << 5,
    Prestige = 1UL << 6,
    FirstTrashcan = 1UL << 7,
    BlueScreenOfDeath = 1UL << 8,
    RandomNumberGenerator = 1UL << 9
}
