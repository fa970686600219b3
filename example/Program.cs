// The host: plays Unity's part for the game's scripts. It registers the scenes, loads "Menu", then
// reads typed commands from standard input and runs the frame loop at 60 frames a second.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            try { Run(w); }
            catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
        }
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "call": Scenes.Call(w[1], w[2], w.Length > 3 ? int.Parse(w[3]) : (int?)null); break;
            case "wait": Engine.Run(F(w[1])); break;
            case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), F(w[3])); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(w[1])); Engine.Frame(1f / 60f); break;
            case "show": Console.Write(Scenes.Screen()); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }
}
