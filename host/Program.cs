/*
 * Runs the game as a text session. Main reads one command per line, from the file named by the
 * first argument or from stdin, and stops at the end of input or once Application.Quit has been
 * called. Start registers the scenes, queues scene 0 and runs the player loop before the first
 * command is read. Execute turns a click, key press or move into input for the scripts and then
 * steps one frame; it also waits or prints state. A bad line is reported and the session goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: places the menu and runs the player loop on a player's commands, one a line, from
/// stdin or from the file named as the argument.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start();
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!Application.hasQuit && (line = input.ReadLine()) != null)
            Execute(line);
        if (Application.hasQuit)
            Console.WriteLine("The application quit.");
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only queues the menu, which is placed at the end of a frame, so time has to
        // pass before any command can find the menu's objects.
        PlayerLoop.Run(2 * PlayerLoop.FrameTime);
    }

    /// <summary>Runs one command; a bad line says why and the run goes on.</summary>
    public static void Execute(string line)
    {
        // Runs of spaces count as one. A blank line gives no words, so FirstOrDefault is null and
        // nothing happens, not even a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "click":
                    // The target must be active, and each further word is parsed as an int. For
                    // example, "click SelectLevel LevelButtonPressed 3" calls
                    // LevelButtonPressed(3), while a word such as "2.5" throws a FormatException
                    // that the catch reports.
                    Click(Active(words[1]), words[2], words.Skip(3).Select(a => (object)int.Parse(a)).ToArray());
                    PlayerLoop.Frame();
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(words[1], true));
                    PlayerLoop.Frame();
                    break;
                case "move":
                    // "move Name x y z" sets a world position, and "move Name Other" copies an
                    // active object's position. If only two numbers are given, reading words[4] is
                    // out of range and the line is reported as missing a word.
                    Any(words[1]).transform.position = words.Length > 3
                        ? new Vector3(Number(words[2]), Number(words[3]), Number(words[4]))
                        : Active(words[2]).transform.position;
                    PlayerLoop.Frame();
                    break;
                case "wait":
                    PlayerLoop.Run(Number(words[1]));
                    break;
                case "show":
                    Show(words.Length > 1 ? Any(words[1]) : null);
                    break;
                case "prefs":
                    foreach (var p in PlayerPrefs.all.OrderBy(p => p.Key))
                        Console.WriteLine($"{p.Key} = {p.Value}");
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException)
        {
            // An index error's own message names no word, so it is replaced. Any exception of
            // another kind is not caught here and ends the run.
            Console.WriteLine($"{line}: {(e is IndexOutOfRangeException ? "a word is missing" : e.Message)}");
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Active(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>
    /// Also searches inactive objects. OrderBy sorts false before true and keeps the original order
    /// among equals, so the first active object with that name wins; if there is none, the first
    /// inactive one is used.
    /// </summary>
    static GameObject Any(string name) =>
        PlayerLoop.allObjects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault() ?? throw new ArgumentException("no object " + name);

    /// <summary>Presses a button wired to a public method of a component on the object.</summary>
    static void Click(GameObject target, string method, object[] args)
    {
        // Tries the components in order and invokes the first public instance method that has this
        // name and as many parameters as there are numbers. Only the count is compared, not the
        // parameter types.
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            var m = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null || m.GetParameters().Length != args.Length)
                continue;
            try
            {
                m.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the method arrives wrapped. It is logged and the
                // click still counts as done, so the frame after it still runs.
                Debug.Log(e.InnerException);
            }
            return;
        }
        throw new ArgumentException($"{target.name} has no button {method} taking {args.Length} number(s)");
    }

    /// <summary>What a player sees: the scene and every active text, bar, sound and animation; or one object's state.</summary>
    static void Show(GameObject one)
    {
        if (one != null)
        {
            Console.WriteLine($"{one.name}: {(one.activeInHierarchy ? "active" : "inactive")} at {one.transform.position}, angles {one.transform.eulerAngles}");
            foreach (var text in one.GetComponents<Component>().Select(Describe).Where(d => d != null))
                Console.WriteLine("  " + text);
            return;
        }
        // Without an object, prints the scene name and marks a timeScale of 0. It then lists only
        // the Text, Image, AudioSource and Animation components of active objects. A source with
        // no clip, or an animation that never played, describes as null and is left out.
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}{(Time.timeScale == 0 ? " (time frozen)" : "")}");
        foreach (var o in PlayerLoop.allObjects.Where(o => o.activeInHierarchy))
            foreach (var c in o.GetComponents<Component>().Where(c => c is Text or Image or AudioSource or Animation))
                if (Describe(c) is { } text)
                    Console.WriteLine($"  {o.name}: {text}");
    }

    /// <summary>
    /// The first matching arm wins, so RCCCarControllerV2 must stay above the MonoBehaviour arm,
    /// which prints any other script by its type name. Transform and Collider fall through to null.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text t => $"\"{t.text}\"",
        Image i => $"bar {i.fillAmount:F2}",
        AudioSource a when a.clip != null => $"{a.clip.name} {(a.isPlaying ? "playing" : "not playing")}",
        Animation a when a.playing != null => "animation " + a.playing,
        Renderer r => "material " + r.material?.name,
        Rigidbody r => r.isKinematic ? "kinematic" : "moved by physics",
        RCCCarControllerV2 car => $"speed {car.speed:F0} km/h, engine {(car.engineRunning ? "running" : "off")}",
        MonoBehaviour m => m.GetType().Name,
        _ => null,
    };
}
