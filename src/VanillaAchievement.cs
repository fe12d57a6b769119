/// <summary>
/// Flags of the incremental medals, one bit each in the catalogue's order; Null marks a finished chain.
/// </summary>
public enum VanillaAchievement : ulong
{
    Null = 0,
    Time_15 = 1UL << 0,
    Time_30 = 1UL << 1,
    Time_60 = 1UL << 2,
    Jump_100 = 1UL << 3,
    Jump_1000 = 1UL << 4,
    Jump_5000 = 1UL << 5,
    AllScore_1000 = 1UL << 6,
    AllScore_10000 = 1UL << 7,
    AllScore_100000 = 1UL << 8,
    HighScore_100 = 1UL << 9,
    HighScore_1000 = 1UL << 10,
    HighScore_2500 = 1UL << 11,
    Die_9 = 1UL << 12,
    Die_250 = 1UL << 13,
    Die_1000 = 1UL << 14,
    Advertisement_10 = 1UL << 15,
    Advertisement_50 = 1UL << 16,
    Advertisement_150 = 1UL << 17,
    DayStreak_3 = 1UL << 18,
    DayStreak_7 = 1UL << 19,
    DayStreak_14 = 1UL << 20,
    AchievementsUnlocked_15 = 1UL << 21,
    AchievementsUnlocked_30 = 1UL << 22,
    AchievementsUnlocked_50 = 1UL << 23
}
