using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty save and drives the example's scenes with the host's commands,
/// as a player types them; no script may throw or log an error meanwhile.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Host.Run("up");
        Engine.Errors.Clear();
        Console.SetOut(output);
    }

    public void Dispose() => Assert.Empty(Engine.Errors);

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static GameObject Obj(string path) => Host.Find(path, true);
    protected static T Get<T>(string path) => Obj(path).GetComponent<T>();
    protected static bool Active(string path) => Obj(path).activeSelf;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static string Sprite(string path) => Get<UnityEngine.UI.Image>(path).sprite.name;
    protected static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

    /// <summary>The menu after the loading screen, first run's seeding done.</summary>
    protected static void Menu(params string[] prefs)
    {
        Do("load MainMenu", "run 1");
        foreach (string p in prefs) Do("set " + p);
        Do("load MainMenu", "run 5");
    }

    protected static void Level(int level)
    {
        Do("set levelCurrent " + level, "load Game", "run 1");
    }

    protected static GameManager Game => Get<GameManager>("GameManager");
    protected static gMission Mission(int level) => Get<gMission>("Mission" + level);

    /// <summary>Frees the old organ of level 0 and puts the new one in: the mission is then complete.</summary>
    protected static void OperateLevel0() => Do("hit Heart Scalpel 5", "exit Mission0 Heart", "enter Mission0 NewHeart");

    protected static void Drag(string what, float x, float y, int frames = 40) =>
        Do("point " + what, "down", "run 1", FormattableString.Invariant($"mouse {x} {y}"), "run " + frames, "up", "run 1");

    protected static Vector3 Screen(string path) => Camera.main.WorldToScreenPoint(Obj(path).transform.position);

    protected static int Busy(AllOrgansCorrectPlaces.OrganType type) =>
        Get<AllOrgansCorrectPlaces>("AllOrgansCorrectPlaces").AllPlaces[(int)type].busy.Count(b => b);
}
