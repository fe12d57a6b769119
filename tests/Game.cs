using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Host;
using Xunit;

// The stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's game in a fresh engine, with its own temporary save folder and captured output,
/// run at a fixed local hour: noon unless the test gives its own, so the time-of-day medals are
/// earned only where a test asks for them.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string folder = Directory.CreateTempSubdirectory("game-test").FullName;
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    static readonly TextWriter standard_error = Console.Error;
    readonly string zone = Environment.GetEnvironmentVariable("TZ");

    public Game(int hour = 12)
    {
        SetLocalHour(hour);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
        Environment.SetEnvironmentVariable("UNITY_APP_VERSION", null);
        Engine.Reset();
        Engine.Out = output;
        Console.SetError(errors);
    }

    public void Dispose()
    {
        Engine.Reset();
        Engine.Out = Console.Out;
        Console.SetError(standard_error);
        Directory.Delete(folder, true);
        Environment.SetEnvironmentVariable("TZ", zone);
        TimeZoneInfo.ClearCachedData();
    }

    /// <summary>Moves the process to the fixed-offset time zone whose local hour is the one given.</summary>
    static void SetLocalHour(int hour)
    {
        int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
        if (offset > 14)
            offset -= 24;
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset <= 0 ? "+" : "-") + Math.Abs(offset));
        TimeZoneInfo.ClearCachedData();
        Assert.Equal(hour, DateTime.Now.Hour);
    }

    /// <summary>Changes the save file before the game reads it.</summary>
    public void Seed(Action<SerializedData> change)
    {
        var data = new GameData(IO_StateEnum.Local);
        change(data.FileData());
        data.SaveData();
    }

    public void Start(bool microphone = true) { Scenes.Start(microphone); }

    /// <summary>Starts, lets the splash hand over and taps through the intro to the menu.</summary>
    public void Menu()
    {
        Start();
        Wait(5);
        Engine.Tap();
        Wait(2);
    }

    /// <summary>From the menu's Play into the first fraction of a second of a run. The run's rare
    /// clock-seeded deaths are called off, so a test's run ends only where the test ends it.</summary>
    public void Play()
    {
        Menu();
        Click("Play");
        Wait(2.5f);
        Camera<MainScriptWrapper>().CancelInvoke("ActivateBlueScreenOfDeath");
        Camera<MainScriptWrapper>().CancelInvoke("ActivateRandomDeath");
    }

    /// <summary>A second start of the program on the same save folder.</summary>
    public void Restart()
    {
        Engine.Reset();
        Engine.Out = output;
        Start();
    }

    public void Wait(float seconds) { Engine.Wait(seconds); }
    public void Click(string name) { Assert.True(Engine.Click(name), "no clickable button " + name); }
    public string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    public bool Shown(string name) { return GameObject.Find(name) != null; }
    public GameData Save { get { return GameObject.Find("SaveGameObject").GetComponent<SaveObj>().savegame; } }
    public bool Has(object medal) { return Save.IsAchievementUnlocked((dynamic)medal); }
    public string Output { get { return output.ToString(); } }
    /// <summary>Exceptions the engine caught in a script, as it logs them to standard error.</summary>
    public void NoException()
    {
        string log = errors.ToString();
        int at = log.IndexOf("exception in ");
        Assert.True(at < 0, at < 0 ? "" : log.Substring(at, Math.Min(300, log.Length - at)));
    }
    public T Camera<T>() where T : class { return GameObject.Find("Main Camera").GetComponent<T>(); }
}
