/*
 * Tests the time-of-day medals and the music. A game fixed at six in the morning has the morning
 * medal right after start. One fixed at nine in the evening earns the night medal only once
 * scheduled game time passes 22:00. The audio tests count the "audio: play" lines logged to the
 * game's output and use Playing to find the source that is sounding, checking the menu loop,
 * fade-in, track changes, a one-track soundtrack, the noir set and switched-off sound.
 */
using System;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

public class ClockAndAudioTests
{
    [Fact]
    public void TimeOfDayMedalsAreAwardedInsideTheirWindowOrScheduledForIt()
    {
        using (var game = new Game(6))
        {
            game.Start();
            game.Wait(0.1f);
            Assert.True(game.Has(BasicAchievement.PlayInMorning));
            Assert.False(game.Has(BasicAchievement.PlayAtNight));
        }
        using (var game = new Game(21))
        {
            game.Start();
            game.Wait(0.1f);
            Assert.False(game.Has(BasicAchievement.PlayAtNight));
            // Time.timeScale 100 makes each second waited 100 s of game time, so the first wait
            // lands 50 game seconds before 22:00 local time and the next second 50 after it. With
            // 1200 s left, that is 11.5 s and then 1 s more.
            double seconds = (DateTime.Today.AddHours(22) - DateTime.Now).TotalSeconds;
            Time.timeScale = 100.0f;
            game.Wait((float)(seconds / 100.0) - 0.5f);
            Assert.False(game.Has(BasicAchievement.PlayAtNight));
            game.Wait(1.0f);
            Assert.True(game.Has(BasicAchievement.PlayAtNight));
            Assert.False(game.Has(BasicAchievement.PlayInMorning));
            Assert.False(game.Has(BasicAchievement.PlayAt_0420_PM));
        }
    }

    [Fact]
    public void MenuLoopRepeatsAndGameplayTracksFadeInAfterItAndMoveOn()
    {
        using var game = new Game();
        game.Menu();
        // Plays are counted against those already logged, since the output accumulates from game
        // start.
        int plays = Count(game.Output, "audio: play main_menu");
        game.Wait(45);
        Assert.Equal(plays + 1, Count(game.Output, "audio: play main_menu"));

        game.Click("Play");
        game.Wait(2.5f);
        AudioSource track = Playing(game);
        Assert.True(track.volume < 0.1f);
        game.Wait(3.1f);
        Assert.InRange(track.volume, 0.6f, 0.62f);
        string first = track.clip.name;
        Assert.StartsWith("gameplay_", first);
        game.Camera<GlobalScript>().switch_collision();
        game.Wait(30);
        Assert.NotEqual(first, Playing(game).clip.name);

        AudioManager manager = UnityEngine.Object.FindObjectOfType<AudioManager>();
        // The soundtrack is cut to the one track playing, and the wait runs on another thread with
        // a 20 s real-time limit, so a hang fails with its message instead of blocking the test
        // run.
        Sound only = Array.Find(manager.soundtrack, track => track.source.isPlaying);
        manager.soundtrack = new[] { only };
        plays = Count(game.Output, "audio: play " + only.name);
        Assert.True(System.Threading.Tasks.Task.Run(() => game.Wait(40)).Wait(20000), "a one-track soundtrack hangs");
        Assert.Equal(plays + 1, Count(game.Output, "audio: play " + only.name));
        Assert.Equal(only.name, Playing(game).clip.name);
    }

    [Fact]
    public void NoirTracksPlayUnderNoirAndNothingSoundsWhenSwitchedOff()
    {
        using var game = new Game();
        game.Seed(d => { d.mods_settings = (ushort)ModsEnum.Noir; d.player_settings = (ushort)(SettingsEnum.Music | SettingsEnum.SFX); });
        game.Menu();
        game.Click("Play");
        game.Wait(2.5f);
        Assert.DoesNotContain("audio: play", game.Output);
        Assert.True(game.Camera<NoirBlood>().enabled);

        game.Save.SetPlayerSettings(SettingsEnum.Music);
        UnityEngine.Object.FindObjectOfType<AudioManager>().PlayLoop("Gameplay");
        Assert.StartsWith("noir_", Playing(game).clip.name);
        UnityEngine.Object.FindObjectOfType<AudioManager>().Play("button");
        Assert.DoesNotContain("audio: play button", game.Output);
    }

    [Fact]
    public void MusicOffRunsWithNoTrackAndNoException()
    {
        using var game = new Game();
        game.Seed(d => d.player_settings = (ushort)SettingsEnum.Music);
        game.Play();
        game.Wait(3);
        Assert.Null(Playing(game));
        game.NoException();
    }

    /// <summary>
    /// The first playing source, taken from the normal soundtrack before the noir one; null when
    /// nothing plays, as with music switched off.
    /// </summary>
    static AudioSource Playing(Game game)
    {
        AudioManager manager = UnityEngine.Object.FindObjectOfType<AudioManager>();
        foreach (Sound track in manager.soundtrack)
            if (track.source.isPlaying)
                return track.source;
        foreach (Sound track in manager.noir_soundtrack)
            if (track.source.isPlaying)
                return track.source;
        return null;
    }

    /// <summary>
    /// Splitting gives one more piece than there are matches: "x a x" split on "x" gives three
    /// pieces, so two matches.
    /// </summary>
    static int Count(string text, string part)
    {
        return text.Split(part).Length - 1;
    }
}
