/*
 * Checks the medal catalogue and unlock rules through the public handler and save. Medals are
 * looked up by flag enum and value. Incremental chains move at most one step per check and end at
 * the NULL medal. Unlocking a medal that is already unlocked changes neither the save count nor
 * the notification lifetime.
 */
using UnityEngine;
using Xunit;

public class MedalRuleTests
{
    [Fact]
    public void LookupMatchesFlagTypeAndValue()
    {
        // The dynamic cast makes the Achievement constructor overload be picked at run time from
        // the enum's own type, so one call shape covers the vanilla, indie, death and basic flag
        // enums.
        Assert.Equal("STOPWATCH", new Achievement((dynamic)VanillaAchievement.Time_15).title());
        Assert.Equal("DEVELOPER", new Achievement((dynamic)IndieAchievement.DeveloperOptions).title());
        Assert.Equal("FAVORITE POSITION", new Achievement((dynamic)DeathAchievement.Death_69).title());
        Assert.Equal("SOUND OF SILENCE", new Achievement((dynamic)BasicAchievement.SoundOfSilence).title());
        // The Null flag yields an achievement for which the ! operator is true; the line after
        // pins the catalogue size at 45.
        Assert.True(!new Achievement((dynamic)VanillaAchievement.Null));
        Assert.Equal(45, AchievementCollection.achievement.Length);
    }

    [Fact]
    public void IncrementalChainMovesOneStepPerCheckAndEndsAtNull()
    {
        using var game = new Game();
        game.Menu();
        AchievementHandler handler = AchievementHandler.instance;
        // With a score of 0 nothing is reached yet, so the first medal of the high score chain,
        // CADET, is the goal.
        Achievement goal = handler.SetIncrementalAchievement(AchievementCollection.HighScoreAchievement, 0U);
        Assert.Equal("CADET", goal.title());

        // A score of 99 is below the CADET threshold, so the goal stays put.
        handler.CheckIncrementalAchievement(ref goal, ref AchievementCollection.HighScoreAchievement, 99U);
        Assert.Equal("CADET", goal.title());
        // A score of 3000 passes several thresholds, yet the goal moves only one step:
        // HighScore_100 unlocks and HighScore_1000 does not until a later check.
        handler.CheckIncrementalAchievement(ref goal, ref AchievementCollection.HighScoreAchievement, 3000U);
        Assert.Equal("LIEUTENANT", goal.title());
        Assert.True(game.Has(VanillaAchievement.HighScore_100));
        Assert.False(game.Has(VanillaAchievement.HighScore_1000));
        // Two more checks at 3000 walk the rest of the chain, so the goal becomes VanillaNULL and
        // HighScore_2500 is unlocked.
        handler.CheckIncrementalAchievement(ref goal, ref AchievementCollection.HighScoreAchievement, 3000U);
        handler.CheckIncrementalAchievement(ref goal, ref AchievementCollection.HighScoreAchievement, 3000U);
        Assert.True(goal == AchievementCollection.VanillaNULL);
        Assert.True(game.Has(VanillaAchievement.HighScore_2500));
        // Once every medal in the chain is unlocked, setting the goal again gives the NULL medal.
        Assert.Equal("NULL", handler.SetIncrementalAchievement(AchievementCollection.HighScoreAchievement, 0U).title());

        // The goal starts at the last element of a two-medal array, so one passing check unlocks
        // Jump_1000 and runs off the end to VanillaNULL.
        Achievement[] pair = { AchievementCollection.JumpAchievement[0], AchievementCollection.JumpAchievement[1] };
        goal = pair[1];
        handler.CheckIncrementalAchievement(ref goal, ref pair, 1000U);
        Assert.True(goal == AchievementCollection.VanillaNULL);
        Assert.True(game.Has(VanillaAchievement.Jump_1000));
    }

    [Fact]
    public void SecondUnlockOfTheSameMedalChangesNothing()
    {
        using var game = new Game();
        game.Menu();
        uint before = game.Save.NumberOfUnlockedAchievements();
        AchievementHandler.instance.AddAchievement(IndieAchievement.Quitter);
        game.Wait(0.1f);
        Assert.Equal("QUITTER", game.Text("NotificationTitle"));
        Assert.Equal("AchievementIcons/QUITTER", GameObject.Find("NotificationIcon").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The same medal is added a second time; the unlocked count must still be only one higher
        // than before.
        AchievementHandler.instance.AddAchievement(new Achievement((dynamic)IndieAchievement.Quitter));
        Assert.Equal(before + 1, game.Save.NumberOfUnlockedAchievements());
        // After 3.5 seconds the notification clone must be gone, so the second unlock did not keep
        // it on screen.
        game.Wait(3.5f);
        Assert.False(game.Shown("AchievementNotification(Clone)"));
    }
}
