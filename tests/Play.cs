/*
 * Base of every test class: the constructor resets PlayerLoop, gives PlayerPrefs a fresh temporary
 * file, captures console output and starts the program, and Dispose undoes all three. Parallel
 * runs are turned off because this world is static and would be shared. The helpers send command
 * lines through Program.Execute and read the scene, cash and objects back.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program with clean PlayerPrefs and plays it through the host's commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        PlayerLoop.Reset();
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
        Program.Start();
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        File.Delete(PlayerPrefs.path);
        Console.SetOut(console);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Program.Execute(line);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static int Cash => PlayerPrefs.GetInt("CurrentAmount");
    protected static bool MusicPlays => GameObject.Find("MusicManager").GetComponent<AudioSource>().isPlaying;
    /// <summary>
    /// Ordering by !activeInHierarchy puts active objects first, so an inactive one is returned
    /// only when no active object has the name.
    /// </summary>
    protected static GameObject Any(string name) => PlayerLoop.allObjects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).First();
    protected static T Get<T>(string name) => Any(name).GetComponent<T>();
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Heading => Get<UnityEngine.UI.Text>("Heading").text;

    protected static void ToGarage(int level = 1) => Do("click MainMenu PlayButtonPressed", "wait 1", $"click SelectLevel LevelButtonPressed {level}", "wait 1");

    protected static void ToGame(int level = 1)
    {
        ToGarage(level);
        Do("click Garage NextButtonPressed", "wait 1");
    }

    protected static void PickUp() => Do("move TukTuk Stop", "wait 8");

    /// <summary>Loads a result screen the way the game's fade does, from wherever the player is.</summary>
    protected static void Screen(string name)
    {
        // 0.05 s is three 1/60 s frames: the load is applied at the end of one frame, and the new
        // scene's Start runs on the next.
        SceneManager.LoadScene(name);
        Do("wait 0.05");
    }
}
