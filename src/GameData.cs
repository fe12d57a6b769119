using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds one save record in memory and mirrors it to a file under Application.persistentDataPath.
/// Most setters write the whole record to disk at once; the ones noted below only change memory.
/// </summary>
public class GameData
{
    SerializedData      gamedata;
    string              filename;
    IO_StateEnum        io_loc;
    /// <summary>
    /// The leading slash is there because these names are appended directly to persistentDataPath.
    /// The Cloud and Device name methods strip it.
    /// </summary>
    const string        local_filename  = "/lsvgdat.btp";
    const string        remote_filename = "/rsvgdat.btp";
    const string        alpha_filename  = "/v001000lsvgdat.btp";

    public GameData(IO_StateEnum io_state)
    {
        io_loc = io_state;

        // Any state other than Local or Remote selects the alpha file.
        filename = io_loc == IO_StateEnum.Local  ? local_filename  :
                  (io_loc == IO_StateEnum.Remote ? remote_filename :
                                                   alpha_filename);

        gamedata = new SerializedData();

        // Without a file the record stays all zero, which Empty() reports as true.
        if (File.Exists(Application.persistentDataPath + filename))
        {
            BinaryFormatter     bformatter  = new BinaryFormatter();
            // The binder lets the stream construct only SerializedData. Any other type in the file
            // throws SerializationException instead of being loaded.
            bformatter.Binder               = new SerializedDataBinder();
            using Stream        stream      = new FileStream(Application.persistentDataPath + filename, FileMode.Open);
            gamedata                        = bformatter.Deserialize(stream) as SerializedData;

            stream.Close();
        }
    }

    /// <summary>
    /// Replaces the record with a new all-zero one and writes it to this instance's file. The other
    /// save files are left as they are.
    /// </summary>
    public void Delete()
    {
        BinaryFormatter bformatter = new BinaryFormatter();
        Stream          stream     = new FileStream(Application.persistentDataPath + filename, FileMode.OpenOrCreate);
        SerializedData  temp       = new SerializedData();

        bformatter.Serialize(stream, temp);
        stream.Close();

        gamedata = temp;

        SaveData();
    }

    public void SaveData()
    {
        BinaryFormatter bformatter = new BinaryFormatter();
        Stream          stream     = new FileStream(Application.persistentDataPath + filename, FileMode.OpenOrCreate);

        bformatter.Serialize(stream, gamedata);
        stream.Close();
    }

    /// <summary>
    /// Returns the live record, not a copy. Changes made through it reach disk only on the next
    /// SaveData.
    /// </summary>
    public SerializedData FileData()
    {
        return gamedata;
    }

    public string CloudLocalFilename()
    {
        // Drops the slash and the four-character ".btp" extension: "/lsvgdat.btp" has length 12,
        // so Substring(1, 7) gives "lsvgdat".
        return local_filename.Substring(1, local_filename.Length - 5);
    }

    public string CloudRemoteFilename()
    {
        return remote_filename.Substring(1, remote_filename.Length - 5);
    }

    public string DeviceLocalFilename()
    {
        // Drops only the slash and keeps the extension, giving "lsvgdat.btp".
        return local_filename.Substring(1);
    }

    public string DeviceRemoteFilename()
    {
        return remote_filename.Substring(1);
    }

    /// <summary>
    /// Serializes into memory only, so the file on disk is neither read nor changed.
    /// </summary>
    public int SizeInBytes()
    {
        byte[]          retarr;
        BinaryFormatter bformatter  = new BinaryFormatter();
        using (MemoryStream ms      = new MemoryStream())
        {
            bformatter.Serialize(ms, gamedata);
            retarr                  = ms.ToArray();
        }
        return retarr.Length;
    }

    public void SetGameData(GameData gd)
    {
        // Shares the other instance's record rather than copying it, so later changes through
        // either GameData show in both. It is then written to this instance's file.
        gamedata = gd.gamedata;
        SaveData();
    }

    public void SetSerializedData(SerializedData sd)
    {
        gamedata = sd;
        SaveData();
    }

    /// <summary>
    /// Compares the two records field by field through SerializedData's operator; null equals
    /// only null.
    /// </summary>
    public static bool operator == (GameData gd1, GameData gd2)
    {
        if (ReferenceEquals(gd1, null) || ReferenceEquals(gd2, null))
            return ReferenceEquals(gd1, gd2);
        return gd1.gamedata == gd2.gamedata;
    }

    public static bool operator != (GameData gd1, GameData gd2)
    {
        return !(gd1 == gd2);
    }

    /// <summary>
    /// True when every field equals a freshly constructed record, which is all zero.
    /// </summary>
    public bool Empty()
    {
        SerializedData temp = new SerializedData();
        return gamedata == temp;
    }
    /// <summary>
    /// Checking if a player settings flag is set
    /// </summary>
    /// <param name="state">bit mask of a player setting which we want to check.</param>
    /// <returns></returns>
    public bool PlayerSettings(SettingsEnum state)
    {
        // Reads the opposite way to ModsSettings: true while the bit is clear. A new save has
        // every bit clear, so each player setting reads true until it is toggled once.
        return ((gamedata.player_settings & (ushort)state) == 0);
    }
    /// <summary>
    /// Setting a player settings flag
    /// </summary>
    /// <param name="state">bit mask of a player setting which we want to set/unset.</param>
    public void SetPlayerSettings(SettingsEnum state)
    {
        // XOR toggles the flag rather than setting it, so two calls restore the previous value.
        gamedata.player_settings ^= (ushort)state;
        SaveData();
    }
    /// <summary>
    /// Checking if a mods settings flag is set
    /// </summary>
    /// <param name="state">bit mask of a mod which we want to check.</param>
    /// <returns></returns>
    public bool ModsSettings(ModsEnum state)
    {
        // True while the bit is set.
        return ((gamedata.mods_settings & (ushort)state) != 0);
    }
    /// <summary>
    /// Setting a mods settings flag
    /// </summary>
    /// <param name="state">bit mask of a mod which we want to set/unset.</param>
    /// <returns></returns>
    public void SetModsSettings(ModsEnum state)
    {
        // Same toggle rule as SetPlayerSettings.
        gamedata.mods_settings ^= (ushort)state;
        SaveData();
    }
    /// <summary>
    /// Getting player settings
    /// </summary>
    /// <returns></returns>
    public ushort PlayerSettings()
    {
        return gamedata.player_settings;
    }
    /// <summary>
    /// Getting mods settings
    /// </summary>
    /// <returns></returns>
    public ushort ModsSettings()
    {
        return gamedata.mods_settings;
    }
    /// <summary>
    /// Getting high score
    /// </summary>
    /// <returns></returns>
    public uint HighScore()
    {
        return gamedata.high_score;
    }
    /// <summary>
    /// Setting a new high score
    /// </summary>
    /// <param name="score">current (new) score achieved in the game</param>
    public void SetHighScore(uint score)
    {
        // Only changes memory. The new value reaches disk with the next SaveData.
        gamedata.high_score = score;
    }
    /// <summary>
    /// Getting cumulative score for all scores achieved in given scenarios
    /// </summary>
    /// <returns></returns>
    public ulong AllScore()
    {
        return gamedata.cumulative_score;
    }
    /// <summary>
    /// Adding current score to a cumulative score
    /// </summary>
    /// <param name="score">score achieved</param>
    public void AddAllScore(uint score)
    {
        gamedata.cumulative_score += score;
        SaveData();
    }
    /// <summary>
    /// Getting information if achievement is already unlocked
    /// </summary>
    /// <param name="achv">achievement which we would like to check</param>
    /// <returns></returns>
    public bool IsAchievementUnlocked(Achievement achv)
    {
        // mask() is dynamic, so the overload is chosen at run time from the flag's actual type,
        // which needs Microsoft.CSharp. A type with no matching overload throws at run time.
        return IsAchievementUnlocked(achv.mask());
    }
    /// <summary>
    /// Setting achievement as an unlocked
    /// </summary>
    /// <param name="achv">achievement which we would like to unlock</param>
    public void SetAchievementUnlocked(Achievement achv)
    {
        // Dispatched at run time the same way as IsAchievementUnlocked above.
        SetAchievementUnlocked(achv.mask());
    }
    /// <summary>
    /// Getting information if achievement is already unlocked
    /// </summary>
    /// <param name="achv">VanillaAchievement achievement which we would like to check</param>
    /// <returns></returns>
    public bool IsAchievementUnlocked(VanillaAchievement achv)
    {
        return ((gamedata.achievement_vanilla & (ulong)achv) != 0);
    }
    /// <summary>
    /// Setting achievement as an unlocked
    /// </summary>
    /// <param name="achv">VanillaAchievement achievement which we would like to unlocked</param>
    public void SetAchievementUnlocked(VanillaAchievement achv)
    {
        // The write to disk happens inside IncreaseNumberOfUnlockedAchievements.
        gamedata.achievement_vanilla |= (ulong)achv;
        IncreaseNumberOfUnlockedAchievements();
    }
    /// <summary>
    /// Getting information if achievement is already unlocked
    /// </summary>
    /// <param name="achv">IndieAchievement achievement which we would like to check</param>
    /// <returns></returns>
    public bool IsAchievementUnlocked(IndieAchievement achv)
    {
        return ((gamedata.achievement_indie & (ulong)achv) != 0);
    }
    /// <summary>
    /// Setting achievement as an unlocked
    /// </summary>
    /// <param name="achv">IndieAchievement achievement which we would like to unlocked</param>
    public void SetAchievementUnlocked(IndieAchievement achv)
    {
        gamedata.achievement_indie |= (ulong)achv;
        IncreaseNumberOfUnlockedAchievements();
    }
    /// <summary>
    /// Getting information if achievement is already unlocked
    /// </summary>
    /// <param name="achv">DeathAchievement achievement which we would like to check</param>
    /// <returns></returns>
    public bool IsAchievementUnlocked(DeathAchievement achv)
    {
        return ((gamedata.achievement_death & (ulong)achv) != 0);
    }
    /// <summary>
    /// Setting achievement as an unlocked
    /// </summary>
    /// <param name="achv">DeathAchievement achievement which we would like to unlocked</param>
    public void SetAchievementUnlocked(DeathAchievement achv)
    {
        gamedata.achievement_death |= (ulong)achv;
        IncreaseNumberOfUnlockedAchievements();
    }
    /// <summary>
    /// Getting information if achievement is already unlocked
    /// </summary>
    /// <param name="achv">BasicAchievement achievement which we would like to check</param>
    /// <returns></returns>
    public bool IsAchievementUnlocked(BasicAchievement achv)
    {
        return ((gamedata.achievement_basic & (ulong)achv) != 0);
    }
    /// <summary>
    /// Setting achievement as an unlocked
    /// </summary>
    /// <param name="achv">BasicAchievement achievement which we would like to unlocked</param>
    public void SetAchievementUnlocked(BasicAchievement achv)
    {
        gamedata.achievement_basic |= (ulong)achv;
        IncreaseNumberOfUnlockedAchievements();
    }
    /// <summary>
    /// Getting ingame timer - an accumulation of time spend during each scenario
    /// </summary>
    /// <returns></returns>
    public uint IngameTime()
    {
        return gamedata.ingame_time;
    }
    /// <summary>
    /// Adding some time to ingame timer - an accumulation of time spend during each scenario
    /// </summary>
    /// <param name="igtime">time in seconds spend in a given scenario</param>
    public void AddIngameTime(uint igtime)
    {
        gamedata.ingame_time += igtime;
        SaveData();
    }
    /// <summary>
    /// Getting information about a number of jumps in a given scenario
    /// </summary>
    /// <returns></returns>
    public uint NumberOfJumps()
    {
        return gamedata.jumps;
    }
    /// <summary>
    /// Adding some number of jumps to the accumulation of numbers of jumps in a given scenario
    /// </summary>
    /// <param name="nojumps">number of jumps we would like to add</param>
    public void AddNumberOfJumps(uint nojumps)
    {
        gamedata.jumps += nojumps;
        SaveData();
    }
    /// <summary>
    /// Increasing by 1 the number of jumps - for faster increasing
    /// </summary>
    public void IncreaseNumberOfJumps()
    {
        // Skips the disk write so it can run on every jump. The count is stored by the next
        // SaveData.
        gamedata.jumps++;
    }
    /// <summary>
    /// Getting information about a number of played runs in a given scenario
    /// </summary>
    /// <returns></returns>
    public uint NumberOfRuns()
    {
        return gamedata.played_runs;
    }
    /// <summary>
    /// Increasing by 1 the number of played runs (when a game is started)
    /// </summary>
    public void IncreaseNumberOfRuns()
    {
        gamedata.played_runs++;
        SaveData();
    }
    /// <summary>
    /// Getting information about a number of watched advertisements in a given scenario
    /// </summary>
    /// <returns></returns>
    public uint NumberOfWatchedAdvertisements()
    {
        return gamedata.watched_advertisements;
    }
    /// <summary>
    /// Increasing by 1 the number of watched advertisements
    /// </summary>
    public void IncreaseNumberOfWatchedAdvertisements()
    {
        gamedata.watched_advertisements++;
        SaveData();
    }
    /// <summary>
    /// Getting information about a number of '[days] in a row' for using the game  (day streaks)
    /// </summary>
    /// <returns></returns>
    public uint NumberOfDayStreaks()
    {
        // A year, month and day of zero means no date was ever stored. Today's date is stored
        // first so the streak has a starting point.
        if (gamedata.last_log_year == 0 && gamedata.last_log_month == 0 && gamedata.last_log_day == 0)
        {
            SetLoginDate();
        }
        return gamedata.day_streak;
    }
    /// <summary>
    /// Increasing by 1 the number of '[days] in a row' for using the game (day streaks)
    /// </summary>
    public void IncreaseNumberOfDayStreaks()
    {
        gamedata.day_streak++;
        SaveData();
    }
    /// <summary>
    /// Restart the number of '[days] in a row' for using the game (day streaks)
    /// </summary>
    public void RestartNumberOfDayStreaks()
    {
        gamedata.day_streak = 0;
        SaveData();
    }
    /// <summary>
    /// Getting the information about number of unlocked achievements
    /// </summary>
    /// <returns></returns>
    public uint NumberOfUnlockedAchievements()
    {
        return gamedata.unlocked_achievements;
    }
    /// <summary>
    /// Increasing by 1 the number of unlocked achievements in a given scenario
    /// </summary>
    public void IncreaseNumberOfUnlockedAchievements()
    {
        gamedata.unlocked_achievements++;
        SaveData();
    }
    /// <summary>
    /// Getting the information about number of installation in a given scenario
    /// </summary>
    /// <returns></returns>
    public uint NumberOfInstalls()
    {
        return gamedata.installs;
    }
    /// <summary>
    /// Increasing by 2 the number of installation
    /// </summary>
    public void IncreaseNumberOfInstalls()
    {
        gamedata.installs += 2;
        SaveData();
    }
    /// <summary>
    /// Getting the information about number of earned coins in a given scenario
    /// </summary>
    /// <returns></returns>
    public uint NumberOfCoins()
    {
        return gamedata.coins;
    }
    /// <summary>
    /// Adding some number of coins to the accumulation of number of achieved coins in a given scenario
    /// </summary>
    /// <param name="nocoins">number of coins which we would like to add(subtract)</param>
    public void AddNumberOfCoins(int nocoins)
    {
        // Widened to long so a negative nocoins subtracts: 10 coins with nocoins -3 gives 7, which
        // is then narrowed back to uint.
        long temp = gamedata.coins;
        temp += nocoins;
        gamedata.coins = (uint)temp;
        SaveData();
    }
    /// <summary>
    /// Getting the information about the last login date so we could compute the number of day streaks (gamedata.day_streak)
    /// </summary>
    /// <returns></returns>
    public DateTime LastLoginDate()
    {
        // new DateTime(0, 0, 0) throws ArgumentOutOfRangeException, so a never-set date is
        // replaced by today before the result is built.
        if (gamedata.last_log_year == 0 && gamedata.last_log_month == 0 && gamedata.last_log_day == 0)
        {
            SetLoginDate();
        }
        return new DateTime(gamedata.last_log_year, gamedata.last_log_month, gamedata.last_log_day);
    }
    /// <summary>
    /// Setting the current date as a last login date so we could compute the number of day streaks (gamedata.day_streak)
    /// </summary>
    public void SetLoginDate()
    {
        // Local device time, so the day boundary for streaks follows the device's clock and time
        // zone.
        DateTime        now = DateTime.Now;
        gamedata.last_log_year  = (ushort)now.Year;
        // Month (1 to 12) and day (1 to 31) fit in a char. They are stored as character codes, not
        // as digits.
        gamedata.last_log_month = (char)now.Month;
        gamedata.last_log_day   = (char)now.Day;
        SaveData();
    }

    sealed class SerializedDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Matches on the full type name only. assemblyName is ignored, so the file still loads
            // if the type moves to another assembly.
            if (typeName == typeof(SerializedData).FullName)
            {
                return typeof(SerializedData);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
