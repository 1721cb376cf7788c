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
    static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs") PlayerPrefs.UseFile(args[i + 1]);
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1], CultureInfo.InvariantCulture));
        }
        Scenes.Install();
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
                Scenes.Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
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
}
