// The start: what the engine does for the game. Loads scene MainMenu from the root components each scene
// carries, then reads commands from standard input, one a line:
//   frames N | send TARGET METHOD [ARG] | tap X Y | swipe X1 Y1 X2 Y2 | key NAME | scene NAME | quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    // The root components each scene carries; the stand-in's loader fills the references the scene would have set.
    static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
    {
        ["MainMenu"] = new[] { "MenuController", "CheatsMainMenu", "FacebookShare", "PrivatePolicy" },
        ["Interim"] = new[] { "LoadScreenWindow" },
        ["CityWorld"] = new[] { "Camera", "GameController", "UIManager", "PhysCamera", "EscapeButtonController", "CheatsInGame" },
        ["big_bg"] = new[] { "MoveCamera" },
        // The trailer scene: the game never loads it itself.
        ["Trailer"] = new[] { "Basics", "Sequences" },
    };

    // The values a scene sets on its root components where the code's defaults differ: scene.Type.field = value.
    static readonly Dictionary<string, object> SceneValues = new Dictionary<string, object>
    {
        ["Interim.LoadScreenWindow.ShowAtStart"] = true,
    };

    static readonly Assembly Game = Assembly.Load("Assembly-CSharp");

    static void SetSceneValues(string scene, IEnumerable<Component> components)
    {
        foreach (Component c in components)
            foreach (var entry in SceneValues.Where(e => e.Key.StartsWith(scene + "." + c.GetType().Name + ".")))
                c.GetType().GetField(entry.Key.Substring(entry.Key.LastIndexOf('.') + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(c, entry.Value);
    }

    static IEnumerable<Type> Roots(string scene)
    {
        if (!Scenes.TryGetValue(scene, out string[] names)) return null;
        var types = new List<Type>();
        foreach (string name in names)
        {
            Type type = Game.GetType(name) ?? typeof(Engine).Assembly.GetType("UnityEngine." + name);
            if (type == null) Console.WriteLine("scene " + scene + ": " + name + " is not built yet");
            else types.Add(type);
        }
        return types;
    }

    static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs") PlayerPrefs.UseFile(args[i + 1]);
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1], CultureInfo.InvariantCulture));
        }
        Engine.SceneRoots = Roots;
        Engine.SceneBuilt = SetSceneValues;
        Engine.LoadScene("MainMenu");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try
            {
                if (!Run(w)) break;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad command: " + line);
            }
        }
        return 0;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static bool Run(string[] w)
    {
        switch (w[0])
        {
            case "quit":
                return false;
            case "frames":
                Engine.RunFrames(int.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "send":
                Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "tap":
                InputQueue.Tap(new Vector2(F(w[1]), F(w[2])));
                break;
            case "swipe":
                InputQueue.Swipe(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
                break;
            case "key":
                InputQueue.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                break;
            case "scene":
                Engine.LoadScene(w[1]);
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
        return true;
    }

    // What a scene's button wiring does: SendMessage on the live object that carries a component of that type, or has that name.
    static void Send(string target, string method, string arg)
    {
        GameObject go = UnityEngine.Object.FindObjectsOfType<GameObject>()
            .FirstOrDefault(g => g.GetComponents<Component>().Any(c => c.GetType().Name == target))
            ?? UnityEngine.Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == target);
        if (go == null) Console.WriteLine("send: no live object " + target);
        else go.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
    }
}
