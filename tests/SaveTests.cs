/*
 * Exercises the save object directly. Setters write the local file at once, a new instance reads
 * it back, == compares contents, the remote copy is filled from a local save, and Delete wipes
 * only the local file. It also pins the inverted meaning of the player settings bits, the signed
 * token adder, the login date stored on first read, and that a malformed file throws.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void SaveIsWrittenBySettersReadByANewStartAndWipedByDelete()
    {
        using var game = new Game();
        var save = new GameData(IO_StateEnum.Local);
        Assert.True(save.Empty());
        save.AddAllScore(1200);
        save.SetAchievementUnlocked(IndieAchievement.Quitter);
        save.SetHighScore(300);
        // No SaveData call was made, so the setters themselves must have written the file.
        Assert.True(File.Exists(Path.Combine(game.folder, save.DeviceLocalFilename())));

        var again = new GameData(IO_StateEnum.Local);
        Assert.Equal(1200UL, again.AllScore());
        Assert.True(again.IsAchievementUnlocked(IndieAchievement.Quitter));
        Assert.Equal(1U, again.NumberOfUnlockedAchievements());
        // The fresh load reads 0 for the high score, and its contents differ from save until
        // save.SaveData() writes everything it holds.
        Assert.Equal(0U, again.HighScore());
        Assert.False(again == save);
        Assert.False(save == null);
        Assert.True(save != null);
        save.SaveData();
        Assert.True(new GameData(IO_StateEnum.Local) == save);
        Assert.True(save.SizeInBytes() > 0);

        var remote = new GameData(IO_StateEnum.Remote);
        remote.SetGameData(save);
        // After SetGameData the remote file matches the local save's contents.
        Assert.True(new GameData(IO_StateEnum.Remote) == save);
        Assert.Equal("rsvgdat", remote.CloudRemoteFilename());
        Assert.Equal("lsvgdat", remote.CloudLocalFilename());
        Assert.Equal("rsvgdat.btp", remote.DeviceRemoteFilename());

        // Delete empties the object and the local file but leaves the remote file in place.
        save.Delete();
        Assert.True(save.Empty());
        Assert.True(new GameData(IO_StateEnum.Local).Empty());
        Assert.False(new GameData(IO_StateEnum.Remote).Empty());
    }

    [Fact]
    public void SettingsReadOnWhileTheirBitIsClearAndModsWhileSet()
    {
        using var game = new Game();
        var save = new GameData(IO_StateEnum.Local);
        // A player setting reads true while its bit is clear, so setting SFX turns it off and
        // setting it again turns it back on. Mods read true while their bit is set.
        Assert.True(save.PlayerSettings(SettingsEnum.Music));
        Assert.False(save.ModsSettings(ModsEnum.Noir));
        save.SetPlayerSettings(SettingsEnum.SFX);
        save.SetModsSettings(ModsEnum.Noir);
        Assert.False(save.PlayerSettings(SettingsEnum.SFX));
        Assert.True(save.PlayerSettings(SettingsEnum.Music));
        Assert.True(save.ModsSettings(ModsEnum.Noir));
        save.SetPlayerSettings(SettingsEnum.SFX);
        Assert.True(save.PlayerSettings(SettingsEnum.SFX));
        Assert.Equal((ushort)ModsEnum.Noir, save.ModsSettings());
    }

    [Fact]
    public void CoinsAddAndSubtract()
    {
        using var game = new Game();
        var save = new GameData(IO_StateEnum.Local);
        save.AddNumberOfCoins(10);
        // A negative amount subtracts: 10 - 3 leaves 7, and the result is on disk.
        save.AddNumberOfCoins(-3);
        Assert.Equal(7U, new GameData(IO_StateEnum.Local).NumberOfCoins());
    }

    [Fact]
    public void LoginDateIsStoredOnFirstReadAndCorruptFilesAreRefused()
    {
        using var game = new Game();
        var save = new GameData(IO_StateEnum.Local);
        Assert.Equal(0U, save.NumberOfDayStreaks());
        // The first read stores today as the login date, so the next load reports today.
        Assert.Equal(DateTime.Today, new GameData(IO_StateEnum.Local).LastLoginDate());

        // A three-byte file in place of the local save must make the constructor throw.
        File.WriteAllBytes(Path.Combine(game.folder, "lsvgdat.btp"), new byte[] { 1, 2, 3 });
        Assert.ThrowsAny<Exception>(() => new GameData(IO_StateEnum.Local));
    }
}
