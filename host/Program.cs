using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the game in the console. Commands, one a line (NAME may end with #N, the N-th of that name): wait S | click NAME | press NAME X Y |
/// drag NAME X1 Y1 X2 Y2 | set NAME VALUE | key Escape | screen | quit. The screen is printed after each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        GameHost.Start();
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#")) continue;
            float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
            bool ok = true;
            try
            {
                switch (p[0])
                {
                    case "wait": GameHost.Wait(F(1)); break;
                    case "click": ok = GameHost.Click(string.Join(" ", p, 1, p.Length - 1)); break;
                    case "press": ok = GameHost.Press(p[1], F(2), F(3)); break;
                    case "drag": ok = GameHost.Drag(p[1], F(2), F(3), F(4), F(5)); break;
                    case "set": ok = GameHost.Set(p[1], p[2]); break;
                    case "key": GameHost.Key(Enum.Parse<KeyCode>(p[1], true)); break;
                    case "screen": break;
                    case "quit": GameHost.Quit(); break;
                    default: Console.WriteLine("unknown command: " + p[0]); continue;
                }
                if (!ok) Console.WriteLine("nothing named " + p[1] + " on screen");
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line);
                continue;
            }
            Console.Write(GameHost.Screen());
        }
        if (!EngineHost.quitRequested) GameHost.Quit();
        return 0;
    }
}
