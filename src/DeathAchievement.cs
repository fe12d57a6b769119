/// <summary>
/// Flags of the medals for dying on an exact score, one bit each in the catalogue's order.
/// </summary>
public enum DeathAchievement : ulong
{
    Null = 0,
    Death_69 = 1UL << 0,
    Death_999 = 1UL << 1,
    Death_666 = 1UL << 2,
    Death_1337 = 1UL << 3,
    Death_42 = 1UL << 4,
    Death_404 = 1UL << 5
}
