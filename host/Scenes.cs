// The scenes the host carries: what the engine does when a scene loads, shared by the start and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    // The root components each scene carries; the stand-in's loader fills the references the scene would have set.
    static readonly Dictionary<string, string[]> Roots = new Dictionary<string, string[]>
    {
        ["MainMenu"] = new[] { "MenuController", "CheatsMainMenu", "FacebookShare", "PrivatePolicy", "ScreenShoot" },
        ["Interim"] = new[] { "LoadScreenWindow" },
        ["CityWorld"] = new[] { "Camera", "GameController", "UIManager", "PhysCamera", "EscapeButtonController", "CheatsInGame", "Ground", "ScreenShoot" },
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

    static IEnumerable<Type> RootTypes(string scene)
    {
        if (!Roots.TryGetValue(scene, out string[] names)) return null;
        var types = new List<Type>();
        foreach (string name in names)
        {
            Type type = Game.GetType(name) ?? typeof(Engine).Assembly.GetType("UnityEngine." + name);
            if (type == null) Console.WriteLine("scene " + scene + ": " + name + " is not built yet");
            else types.Add(type);
        }
        return types;
    }

    /// <summary>Hands scene loads to these lists.</summary>
    public static void Install()
    {
        Engine.SceneRoots = RootTypes;
        Engine.SceneBuilt = SetSceneValues;
    }

    // What a scene's button wiring does: SendMessage on the live object that carries a component of that type, or has that name.
    public static void Send(string target, string method, string arg)
    {
        GameObject go = UnityEngine.Object.FindObjectsOfType<GameObject>()
            .FirstOrDefault(g => g.GetComponents<Component>().Any(c => c.GetType().Name == target))
            ?? UnityEngine.Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == target);
        if (go == null) Console.WriteLine("send: no live object " + target);
        else go.SendMessage(method, arg, SendMessageOptions.RequireReceiver);
    }
}
