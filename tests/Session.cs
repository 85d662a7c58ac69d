using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Starts a level as the example builds it, with fresh prefs, and acts as the user does.
static class Session
{
    public static List<string> Log;

    public static void Start(int level, params (string key, object value)[] prefs)
    {
        Host.Reset();
        Log = new List<string>();
        Host.Output = Log.Add;
        Levels.Setup();
        UnityEngine.Random.seed = 7;
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        Host.LoadLevel(level);
        Host.Frame();
    }

    // Clicks the control, then lets one more frame draw what the click changed.
    public static void Click(string text)
    {
        Assert.True(Host.Click(text), "no control " + text);
        Host.Frame();
    }

    // Clicks the n-th control (from 0) drawn last frame with this text or tooltip.
    public static void Click(string text, int n)
    {
        var c = Host.Screen.Where(d => d.text == text || d.tooltip == text).ElementAt(n);
        Host.Click(c.rect.x + c.rect.width / 2, c.rect.y + c.rect.height / 2);
        Host.Frame();
    }

    public static bool Shows(string text) => Host.Screen.Any(c => c.text == text || c.tooltip == text);
    public static bool ShowsTexture(string texture) => Host.Screen.Any(c => c.texture == texture);
    public static DrawnControl Drawn(string startOfText) => Host.Screen.FirstOrDefault(c => c.text.StartsWith(startOfText));

    public static T Find<T>() where T : Object => (T)Object.FindObjectsOfType(typeof(T)).FirstOrDefault();
    public static T[] FindAll<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    // From the menu through the colour selection into the arena.
    public static void ToArena(string quickPlayButton, params string[] colourScreenClicks)
    {
        Click(quickPlayButton);
        Host.Run(1.5f);
        foreach (var c in colourScreenClicks) Click(c);
        Click("Play");
        Host.Run(1.5f);
        Assert.Equal(1, Host.Level);
    }
}
