// The start: builds the levels, loads the menu and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Read at the start of Main and written only after the command loop ends.
    /// </summary>
    const string PrefsFile = "prefs.txt";

    public static void Main()
    {
        // Prefs load before the levels are set up and level 0 is built, so the menu starts with
        // the saved settings.
        PlayerPrefs.Load(PrefsFile);
        Levels.Setup();
        Host.LoadLevel(0);
        Host.Frame();
        string line;
        // The loop stops at end of input or on quit; both paths reach Host.Quit and the prefs
        // save.
        while ((line = Console.ReadLine()) != null && Command(line.Trim())) { }
        Host.Quit();
        PlayerPrefs.Save(PrefsFile);
    }

    // Runs one command; false on quit.
    static bool Command(string line)
    {
        // Splits into at most two parts: "click 10 20" gives verb click and rest "10 20"; a blank
        // line gives no words and so verb "".
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault() ?? "", rest = words.Length > 1 ? words[1] : "";
        switch (verb)
        {
            case "wait": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "click":
                string[] xy = rest.Split(' ');
                // Two invariant-culture numbers click at a point; any other text, such as "click
                // Play", names a control.
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                    Host.Click(x, y);
                else if (!Host.Click(rest)) Console.WriteLine("no control \"" + rest + "\"");
                break;
            case "press": Host.Press(rest); break;
            case "hold": Host.Hold(rest); break;
            case "release": Host.Release(rest); break;
            case "screen":
                Console.WriteLine("level " + Host.Level);
                foreach (var control in Host.Screen) Console.WriteLine("  " + control);
                break;
            case "load":
                Host.LoadLevel(int.Parse(rest));
                Host.Frame();
                break;
            case "quit": return false;
            case "": break;
            default: Console.WriteLine("commands: wait S, click TEXT, click X Y, press B, hold B, release B, screen, load N, quit"); break;
        }
        return true;
    }
}
