/*
 * Defines the game's achievement data as a static master table plus eight three-entry group arrays
 * drawn from it by index. Each table entry pairs a title and flavour text with a mask value from
 * one of several enum types and a target count. The Achievement mask-lookup constructor searches
 * the master table by mask type and value, so if two entries shared both, the later one would win.
 * The group arrays hold separate copies of fixed index ranges and so depend on the table's order.
 * All members are static and are built in textual order before any of them is read.
 */
using UnityEngine;

public class AchievementCollection
{
    /// <summary>
    /// Instances carry no state; every member is static and is read through the class name.
    /// </summary>
    public AchievementCollection() { }

    /// <summary>
    /// Positions 0 to 23 are load-bearing: the group arrays below copy entries by hard-coded index,
    /// so inserting or reordering anything before index 24 changes which achievement each group
    /// gets. Entries from the Indie banner onward sit past index 23 and are reached only through
    /// this array, for example by the mask lookup, which ignores position. The time targets are
    /// written as minutes times 60, giving 900, 1800 and 3600. Indie and Basic entries carry 0, and
    /// Death entries use the number in their mask name, such as 1337 for Death_1337.
    /// </summary>
    public static Achievement[] achievement = new Achievement[]{
    /////////////////////////////////// TIME PLAYED
        new Achievement("STOPWATCH",
                        "Some would say it's a waste of time, unlike our Hero. Heros run, they don't waste time, they waste foes.",
                        VanillaAchievement.Time_15,
                        15*60),
        new Achievement("HOURGLASS",
                        "All the time wasted to stand where we stand, the point of no return. At this point, our Hero has more foes to waste.",
                        VanillaAchievement.Time_30,
                        30*60),
        new Achievement("GRANDFATHER CLOCK",
                        "Now our Hero realizes that his biggest foe is time. Time has been wasted. ",
                        VanillaAchievement.Time_60,
                        60*60),
    //////////////////////////////////// JUMP COLLECTION
        new Achievement("GRASSHOPPER",
                        "Our Hero's shoes are reinforced with dense steel, decreasing his initial jump velocity. He is jumping since dawn of time, making his jumps stronger and higher.",
                        VanillaAchievement.Jump_100,
                        100),
        new Achievement("FROG",
                        "There are theories that our Hero has gravity defying powers so his shoes keep him from leaving the orbit.",
                        VanillaAchievement.Jump_1000,
                        1000),
        new Achievement("KANGAROO",
                        "Jumping since the dawn of time, our Hero forgot to count the times he jumped. There is no score of how many times Heroes do jump, but we can assume it's a lot.",
                        VanillaAchievement.Jump_5000,
                        5000),
    /////////////////////////////////// ALL TIME SCORE
        new Achievement("BIG SCORE",
                        "Collecting numbers for nothing. Our Hero's numbers are high, but they are not high enough. They will never be. That's why he runs, runs, runs, runs ...",
                        VanillaAchievement.AllScore_1000,
                        1000),
        new Achievement("HUGE SCORE",
                        "Runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs, runs ...",
                        VanillaAchievement.AllScore_10000,
                        10000),
        new Achievement("GIANT SCORE",
                        "Snur, Runs, RSnus. . usnr ... we are tired, but our Hero is not. Run, Hero, run. No witnesses will be left to see you stop running. ",
                        VanillaAchievement.AllScore_100000,
                        100000),
    /////////////////////////////// RUNS
        new Achievement("CADET",
                        "This is nothing what our Hero can't achieve. Even Heros foes can achieve more.",
                        VanillaAchievement.HighScore_100,
                        100),
        new Achievement("LIEUTENANT",
                        "You've come a long way, but you still didn't come close to our Hero.",
                        VanillaAchievement.HighScore_1000,
                        1000),
        new Achievement("GENERAL",
                        "Sometimes war ends before expected, but our Hero fights a war that will never end. Our Hero fights a war against himself.",
                        VanillaAchievement.HighScore_2500,
                        2500),
        /////////////////////////////// DIE
        new Achievement("CAT LIFE",
                        "If you are a cat, this would be the end, but you are a warrior ... a Hero. Heroes never die!",
                        VanillaAchievement.Die_9,
                        9),
        new Achievement("UNDEAD",
                        "At this point it seems like you are immortal. We know our Hero can't die, but be careful, that may not apply for you.",
                        VanillaAchievement.Die_250,
                        250),
        new Achievement("FREE SPIRIT",
                        "Now, we are pretty sure you are immortal. Maybe you are new kind of Hero, one that dies, many times, unlike our Hero, that doesn't die. Many believe that Universe will die before our Hero.",
                        VanillaAchievement.Die_1000,
                        1000),
        ////////////////////////////// ADVERTISEMENT
        new Achievement("SUPPORTER",
                        "Nooo money!?",
                        VanillaAchievement.Advertisement_10,
                        10),
        new Achievement("SPONSOR",
                        "I know you can do better. It's not like it's your money anyways.",
                        VanillaAchievement.Advertisement_50,
                        50),
        new Achievement("SUGAR DADDY",
                        "Ey b***h, do you really really really wanna go hard? Go in the crib, steal your parent's credit card.",
                        VanillaAchievement.Advertisement_150,
                        150),
        ///////////////////////////// STREAK
        new Achievement("THREE DAY",
                        "What could have you acomplished in three days ... huh?",
                        VanillaAchievement.DayStreak_3,
                        3),
        new Achievement("SEVEN DAY",
                        "Universe was created in 7 days? And you spent time running ... ",
                        VanillaAchievement.DayStreak_7,
                        7),
        new Achievement("TWO WEEKS",
                        "Two full weeks and you are still here ... well our Hero runs since dawn of time ... you should too.",
                        VanillaAchievement.DayStreak_14,
                        14),
        ///////////////////////////// UNLOCKED ACHIEVEMENTS
        new Achievement("CASUAL",
                        "I see, you are here to collect some medals. Our Hero doesn't care about shiny things.But he understands the urge of primitives to show off. ",
                        VanillaAchievement.AchievementsUnlocked_15,
                        15),
        new Achievement("COMPETITIVE",
                        "You've gone too far. All these tasks you finished to earn these medals are very hard to find. Even if you find the task, it's hard to understand what to do. Well done, here, take another medal. Psst, our Hero doesn't know about all of these tasks, so keep it quite.",
                        VanillaAchievement.AchievementsUnlocked_30,
                        30),
        new Achievement("TRYHARD",
                        "Absolute madman. Now you've made our Hero mad, he startsed questioning our loyalty seeing all of your medals. He thinks we are hiding something from him. We are not! Please, I beg you, it is not us...",
                        VanillaAchievement.AchievementsUnlocked_50,
                        50),
        ///////////////////////////// INDIE
        new Achievement("DEVELOPER",
                        "You hacked into our system. We found about the issue and resolved it immediatelly, we will take away your root access, but as a reward for showing flaws in our system we will leave you with partial access to it. ",
                        IndieAchievement.DeveloperOptions,
                        0),
        new Achievement("CAKE IS A LIE",
                        "At the end of every journey there is a reward... or is it?\n Yes there is. No there isn't ... or maybe yes?",
                        IndieAchievement.CakeIsALie,
                        0),
        new Achievement("IT IS OVER 9000",
                        "Our scouter says great things about your power level, even our Hero noticed you. ",
                        IndieAchievement.Over_9000,
                        0),
        new Achievement("QUITTER",
                        "Only reason you got this medal is because our Hero can't know about this, and this is only away to warn you about the consequences of this action. Don't do it ever again. Quit once more, and you are on your own.",
                        IndieAchievement.Quitter,
                        0),
        new Achievement("AWAY FROM KEYBOARD",
                        "It is good to take a break once in a while. Our Hero takes a deep breath, closes his eyes, and listens to city noises. It is calm. It is beautiful.",
                        IndieAchievement.AwayFromKeyboard,
                        0),
        new Achievement("CURIOUS",
                        "Curiosity is the main pillar of a civilization, our Hero says. Curious minds are the ones that move us forward into the future. It seems like we just made progress.",
                        IndieAchievement.Clickable,
                        0),
        new Achievement("PRESTIGE",
                        "Goddamn Jimmie, this is some serious gourmet s**t. Me an' Vincent woulda been satisfied with freeze-dried Tasters Choice. You spring this gourmet f****n' s**t on us. What flavor is this?",
                        IndieAchievement.Prestige,
                        0),
        new Achievement("LUCKY FIRST",
                        "You got lucky on a first trashcan ... Our Hero always says to wait for the special one. But it's a mystery if he will ever find this ''special one''. A trashcan he can trust. ",
                        IndieAchievement.FirstTrashcan,
                        0),
        new Achievement("BSOD",
                        "e*j66IE+%/v3~w$Tmg)cr~+zbVN$k&TY=2*jk[8s?G.]C$)Qr^;]):.FE^SfVi/Xkn{ g0uv]d3hF->Xjbw.? XPHDz *$d != b[Ril_u479!C:T{ mA gt(5OP8PSmst6.* &kZNRY?[hyn$q & 6(3ZYVcH * fd FzUSaM2 > wf8oddF <}Cwp #X|xrDm,y9g|<aG={= i:; 7 + cmG6{ b5Q,8; c < 1c!mdThje4TkX < m9LG7Z",
                        IndieAchievement.BlueScreenOfDeath,
                        0),
        new Achievement("BAD LUCK",
                        "Random mistakes in the system cause huge problems for our Hero. There are rumors our Hero is creating his own system, it will be free and not open source.",
                        IndieAchievement.RandomNumberGenerator,
                        0),
        ///////////////////////////// DEATH
        new Achievement("FAVORITE POSITION",
                        "Our Hero has a favorite position. Position of Gods. Position in which we are right now, you and I ...",
                        DeathAchievement.Death_69,
                        69),
        new Achievement("TSAEB EHT FO REBMUN",
                        "... nahK'llraG ... shtnys fo reyortsed ,dlrowrednu eht fo rotaerc ehT .tsaeb eht fo raef eht tub gnihtyna fo raef a evah ton seod eH .lived eht raef ton seod oreh ruO",
                        DeathAchievement.Death_999,
                        999),
        new Achievement("NUMBER OF THE BEAST",
                        "Our hero does not fear the devil. He does not have a fear of anything but the fear of the beast. The creator of the underworld, destroyer of synths ... Garll'Khan ...",
                        DeathAchievement.Death_666,
                        666),
        new Achievement("ELITE",
                        "Congratulations. Now, you are part of the Elite, a secret order created by the closest followers of our Hero. It is a rare opportunity to get invited to the group.We are preparing a rebellion against the Universe, join us, and you may be our Heros intern.",
                        DeathAchievement.Death_1337,
                        1337),
        new Achievement("LIFE, UNIVERSE, EVERYTHING",
                        "There is a theory, that our Hero, knows the answer to everything. And it is not 42, he says. Maybe someday he will enlighten us with his all-knowing knowledge.",
                        DeathAchievement.Death_42,
                        42),
        new Achievement("ERROR",
                        "404. Description not found.",
                        DeathAchievement.Death_404,
                        404),
        ///////////////////////////// BASIC
        new Achievement("SOUND OF SILENCE",
                        "You may have noticed that our Hero likes the music of synths, but there are times he needs silence. Some days were silent in our Hero's life, and those days made him though. But those days are gone.",
                        BasicAchievement.SoundOfSilence,
                        0),
        new Achievement("EARLY BIRD",
                        "The day starts in the morning. That's the reason why our Hero starts running before the sunrise. Every day has to be a good day. Prepare for the days, yet to come.",
                        BasicAchievement.PlayInMorning,
                        0),
        new Achievement("NIGHT OWL",
                        "Night begins to shine. Foes rise, and the synths deafen, but our Hero is on the case. In theory our Hero doesn't sleep ... ever. But he recommends you do. ",
                        BasicAchievement.PlayAtNight,
                        0),
        new Achievement("BLAZE IT",
                        "No one has seen our Hero at this time. No one knows where he wonders of to. We pray that he comes back, and he always does, happier than ever.",
                        BasicAchievement.PlayAt_0420_PM,
                        0),
        new Achievement("TESTER",
                        "Thank You for being a part of our Alpha Testing Team.",
                        BasicAchievement.AlphaTester,
                        0),

    };

    /// <summary>
    /// Kept outside the master table, so the lookup constructor, which scans only that table, never
    /// copies it. Its name is the text "NULL", not an empty string, so applying ! to it gives
    /// false.
    /// </summary>
    public static Achievement VanillaNULL = new Achievement("NULL", "NULL", VanillaAchievement.Null, 0);

    /// <summary>
    /// The argument's static type is Achievement, so each call binds to the copy constructor and
    /// not the dynamic lookup. Each group entry is therefore a fresh object, and changing it
    /// through SetAchievement leaves the master table entry untouched. These initializers read
    /// achievement, so that field must stay declared above them: static initializers run in textual
    /// order, and moving it below would hand them a null array. This group takes entries 0 to 2,
    /// the Time_15, Time_30 and Time_60 achievements, in rising target order.
    /// </summary>
    public static Achievement[] GameplayTimeAchievement = new Achievement[] { 
        new Achievement(achievement[0]), 
        new Achievement(achievement[1]), 
        new Achievement(achievement[2])
    };
    /// <summary>
    /// Copies entries 3 to 5, the Jump_100, Jump_1000 and Jump_5000 achievements with targets 100,
    /// 1000 and 5000, so group position 0 holds the lowest target.
    /// </summary>
    public static Achievement[] JumpAchievement = new Achievement[] { 
        new Achievement(achievement[3]), 
        new Achievement(achievement[4]), 
        new Achievement(achievement[5]) 
    };
    /// <summary>
    /// Copies entries 6 to 8, the AllScore achievements with targets 1000, 10000 and 100000, each
    /// ten times the one before.
    /// </summary>
    public static Achievement[] AllScoreAchievement = new Achievement[] { 
        new Achievement(achievement[6]), 
        new Achievement(achievement[7]), 
        new Achievement(achievement[8]) 
    };
    /// <summary>
    /// Copies entries 9 to 11, the HighScore achievements with targets 100, 1000 and 2500; in the
    /// master table they sit under the RUNS banner.
    /// </summary>
    public static Achievement[] HighScoreAchievement = new Achievement[] { 
        new Achievement(achievement[9]), 
        new Achievement(achievement[10]), 
        new Achievement(achievement[11])
    };
    /// <summary>
    /// Copies entries 12 to 14, which in the master table are the Die_9, Die_250 and Die_1000
    /// achievements with targets 9, 250 and 1000.
    /// </summary>
    public static Achievement[] RunsAchievement = new Achievement[] { 
        new Achievement(achievement[12]), 
        new Achievement(achievement[13]), 
        new Achievement(achievement[14])
    };
    /// <summary>
    /// Copies entries 15 to 17, the Advertisement achievements with targets 10, 50 and 150, kept in
    /// rising order like the other groups.
    /// </summary>
    public static Achievement[] AdvertisementAchievement = new Achievement[] { 
        new Achievement(achievement[15]), 
        new Achievement(achievement[16]), 
        new Achievement(achievement[17])
    };
    /// <summary>
    /// Copies entries 18 to 20, the DayStreak achievements with targets 3, 7 and 14.
    /// </summary>
    public static Achievement[] DayStreakAchievement = new Achievement[] { 
        new Achievement(achievement[18]), 
        new Achievement(achievement[19]), 
        new Achievement(achievement[20])
    };
    /// <summary>
    /// Copies entries 21 to 23, the AchievementsUnlocked achievements with targets 15, 30 and 50.
    /// Index 23 is the highest master-table position any group array reads, so the table must keep
    /// at least 24 entries or this initializer throws IndexOutOfRangeException.
    /// </summary>
    public static Achievement[] UnlockedAchievement = new Achievement[] { 
        new Achievement(achievement[21]), 
        new Achievement(achievement[22]), 
        new Achievement(achievement[23])};
}
