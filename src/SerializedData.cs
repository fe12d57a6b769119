/*
 * Holds one player's saved record as plain value-type fields: settings bit masks, scores, four
 * achievement bit sets, running counters and the last login date. GameData keeps one instance and
 * writes it whole to a file with BinaryFormatter after most changes. It reads the record back
 * through a binder that admits only this type. The default constructor gives the all-zero record
 * that GameData.Empty compares against, the copy constructor duplicates a record, and == compares
 * every field. Each field must appear in all three, or copies lose it and comparisons ignore it.
 */
using System;
using UnityEngine;

/// <summary>
/// BinaryFormatter refuses to serialize a type without this attribute. It stores fields by name, so
/// renaming or retyping a field stops existing save files from loading, because each field must be
/// found in the stream.
/// </summary>
[Serializable]
public class SerializedData
{
    /// <summary>
    /// Bit mask over SettingsEnum, toggled with XOR by GameData. Its PlayerSettings(flag) returns
    /// true when that bit is clear, so a zeroed record reports every player setting as true.
    /// </summary>
    public ushort   player_settings;
    /// <summary>
    /// Bit mask over ModsEnum, toggled with XOR. Unlike player_settings, GameData's
    /// ModsSettings(flag) returns true when the bit is set, so a zeroed record has every mod off.
    /// </summary>
    public ushort   mods_settings;
    public ushort   placeholder_settings;
    /// <summary>
    /// GameData.SetHighScore stores the given value without comparing it to this one and without
    /// saving to disk.
    /// </summary>
    public uint     high_score;
    /// <summary>
    /// A ulong, so it can hold the sum of many uint run scores.
    /// </summary>
    public ulong    cumulative_score;

    /// <summary>
    /// Each achievement field is a 64-bit set for one achievement enum, indexed by the enum value's
    /// bit. GameData sets bits with OR, so an unlock is never undone. It counts every set call in
    /// unlocked_achievements, even when the bit was already on.
    /// </summary>
    public ulong    achievement_vanilla;
    public ulong    achievement_indie;
    public ulong    achievement_death;
    public ulong    achievement_basic;
    public ulong    achievement_placeholder_1;
    public ulong    achievement_placeholder_2;
    public ulong    achievement_placeholder_3;
    public ulong    achievement_placeholder_4;

    /// <summary>
    /// Running totals stored as uint. GameData adds to them without bounds checks, so a total past
    /// 4294967295 wraps around.
    /// </summary>
    public uint     ingame_time;
    public uint     jumps;
    public uint     played_runs;
    public uint     watched_advertisements;
    public uint     day_streak;
    public uint     unlocked_achievements;
    public uint     installs;
    /// <summary>
    /// Changed through GameData.AddNumberOfCoins, which adds a signed int in a long and casts the
    /// sum back to uint.
    /// </summary>
    public uint     coins;
    public uint     placeholder_3;
    public uint     placeholder_4;
    public uint     placeholder_5;
    public uint     placeholder_6;
    public uint     placeholder_7;
    public uint     placeholder_8;
    public uint     placeholder_9;
    public uint     placeholder_10;
    public uint     placeholder_11;
    public uint     placeholder_12;
    public uint     placeholder_13;
    public uint     placeholder_14;
    public uint     placeholder_15;
    /// <summary>
    /// The login date is split into day and month chars and a ushort year. GameData treats all
    /// three being zero as no login recorded. In that case it writes the current date before
    /// building a DateTime from them, since a month or day of zero is not a valid DateTime.
    /// </summary>
    public char     last_log_day;
    public char     last_log_month;
    public ushort   last_log_year;

    /// <summary>
    /// Sets every field to zero, matching the C# field defaults. BinaryFormatter does not run this
    /// constructor when loading, so a loaded record's values come only from the file.
    /// </summary>
    public SerializedData()
    {
        mods_settings           =
        player_settings         =
        placeholder_settings    = 0;
        cumulative_score        =
        high_score              = 0;

        achievement_vanilla     =
        achievement_indie       =
        achievement_death       =
        achievement_basic       =

        achievement_placeholder_1       =
        achievement_placeholder_2       =
        achievement_placeholder_3       =
        achievement_placeholder_4       = 0;

        ingame_time             =
        jumps                   =
        played_runs             =
        watched_advertisements  =
        day_streak              =
        unlocked_achievements   =
        installs                =
        coins                   =

        placeholder_3           =
        placeholder_4           =
        placeholder_5           =
        placeholder_6           =
        placeholder_7           =
        placeholder_8           =
        placeholder_9           =
        placeholder_10          =
        placeholder_11          =
        placeholder_12          =
        placeholder_13          =
        placeholder_14          =
        placeholder_15          = 0;

        last_log_day            =
        last_log_month          = '\0';

        last_log_year           = 0;
    }

    /// <summary>
    /// Copies every field, and all of them are value types, so the new record shares nothing with
    /// data. A null data throws NullReferenceException on the first read.
    /// </summary>
    public SerializedData(SerializedData data)
    {
        player_settings             = data.player_settings;
        mods_settings               = data.mods_settings;
        placeholder_settings        = data.placeholder_settings;
        high_score                  = data.high_score;
        cumulative_score            = data.cumulative_score;

        achievement_vanilla         = data.achievement_vanilla;
        achievement_indie           = data.achievement_indie;
        achievement_death           = data.achievement_death;
        achievement_basic           = data.achievement_basic;
        achievement_placeholder_1   = data.achievement_placeholder_1;
        achievement_placeholder_2   = data.achievement_placeholder_2;
        achievement_placeholder_3   = data.achievement_placeholder_3;
        achievement_placeholder_4   = data.achievement_placeholder_4;

        ingame_time                 = data.ingame_time;
        jumps                       = data.jumps;
        played_runs                 = data.played_runs;
        watched_advertisements      = data.watched_advertisements;
        day_streak                  = data.day_streak;
        unlocked_achievements       = data.unlocked_achievements;
        installs                    = data.installs;
        coins                       = data.coins;

        placeholder_3               = data.placeholder_3;
        placeholder_4               = data.placeholder_4;
        placeholder_5               = data.placeholder_5;
        placeholder_6               = data.placeholder_6;
        placeholder_7               = data.placeholder_7;
        placeholder_8               = data.placeholder_8;
        placeholder_9               = data.placeholder_9;
        placeholder_10              = data.placeholder_10;
        placeholder_11              = data.placeholder_11;
        placeholder_12              = data.placeholder_12;
        placeholder_13              = data.placeholder_13;
        placeholder_14              = data.placeholder_14;
        placeholder_15              = data.placeholder_15;

        last_log_day                = data.last_log_day;
        last_log_month              = data.last_log_month;
        last_log_year               = data.last_log_year;
    }
    
    /// <summary>
    /// Compares field by field and stops at the first difference. Neither argument may be null;
    /// GameData's own operator handles null before calling this one.
    /// </summary>
    public static bool operator == (SerializedData sd1, SerializedData sd2)
    {
        if (
                sd1.player_settings             != sd2.player_settings              ||
                sd1.mods_settings               != sd2.mods_settings                ||
                sd1.placeholder_settings        != sd2.placeholder_settings         ||
                sd1.high_score                  != sd2.high_score                   ||
                sd1.cumulative_score            != sd2.cumulative_score             ||

                sd1.achievement_vanilla         != sd2.achievement_vanilla          ||
                sd1.achievement_indie           != sd2.achievement_indie            ||
                sd1.achievement_death           != sd2.achievement_death            ||
                sd1.achievement_basic           != sd2.achievement_basic            ||
                sd1.achievement_placeholder_1   != sd2.achievement_placeholder_1    ||
                sd1.achievement_placeholder_2   != sd2.achievement_placeholder_2    ||
                sd1.achievement_placeholder_3   != sd2.achievement_placeholder_3    ||
                sd1.achievement_placeholder_4   != sd2.achievement_placeholder_4    ||

                sd1.ingame_time                 != sd2.ingame_time                  ||
                sd1.jumps                       != sd2.jumps                        ||
                sd1.played_runs                 != sd2.played_runs                  ||
                sd1.watched_advertisements      != sd2.watched_advertisements       ||
                sd1.day_streak                  != sd2.day_streak                   ||
                sd1.unlocked_achievements       != sd2.unlocked_achievements        ||
                sd1.installs                    != sd2.installs                     ||
                sd1.coins                       != sd2.coins                        ||

                sd1.placeholder_3               != sd2.placeholder_3                ||
                sd1.placeholder_4               != sd2.placeholder_4                ||
                sd1.placeholder_5               != sd2.placeholder_5                ||
                sd1.placeholder_6               != sd2.placeholder_6                ||
                sd1.placeholder_7               != sd2.placeholder_7                ||
                sd1.placeholder_8               != sd2.placeholder_8                ||
                sd1.placeholder_9               != sd2.placeholder_9                ||
                sd1.placeholder_10              != sd2.placeholder_10               ||
                sd1.placeholder_11              != sd2.placeholder_11               ||
                sd1.placeholder_12              != sd2.placeholder_12               ||
                sd1.placeholder_13              != sd2.placeholder_13               ||
                sd1.placeholder_14              != sd2.placeholder_14               ||
                sd1.placeholder_15              != sd2.placeholder_15               ||

                sd1.last_log_day                != sd2.last_log_day                 ||
                sd1.last_log_month              != sd2.last_log_month               ||
                sd1.last_log_year               != sd2.last_log_year
            )
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Defined as the negation of == so the two operators always agree.
    /// </summary>
    public static bool operator != (SerializedData sd1, SerializedData sd2)
    {
        return !(sd1==sd2);
    }
}
