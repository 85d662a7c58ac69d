using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
    public static DrawnControl Drawn(string startOfText) => Host.Screen.FirstOrDefault(c => c.text.StartsWith(startOfText));

    public static T Find<T>() where T : Object => (T)Object.FindObjectsOfType(typeof(T)).FirstOrDefault();
    public static T[] FindAll<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    // From the menu through the colour selection into the arena, stopping at its first frame.
    public static void ToArena(string quickPlayButton, params string[] colourScreenClicks)
    {
        Click(quickPlayButton);
        Host.Run(1.1f);
        foreach (var c in colourScreenClicks) Click(c);
        Click("Play");
        Assert.True(RunUntil(() => Host.Level == 1, 2));
    }

    // Runs frames until the condition holds, for at most that many seconds; false if it never did.
    // A player ("P1" or "P2") steering `bike` turns to the side with more room when a wall is near.
    public static bool RunUntil(Func<bool> condition, float seconds, BikeScript bike = null, string player = "P1")
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            if (condition()) return true;
            if (bike && bike.FrontObstacleDistance() < 6 && Time.time > 2)
                Host.Press(player + (bike.LeftObstacleDistance() > bike.RightObstacleDistance() ? "Left" : "Right"));
            else Host.Frame();
        }
        return condition();
    }

    public static BikeScript Bike(string name) => FindAll<BikeScript>().FirstOrDefault(b => b.bikeName == name);
    public static ScoreManager Score(string name) => FindAll<ScoreManager>().First(s => s.target.bikeName == name);
    public static CameraScript Camera(string name) => FindAll<CameraScript>().First(c => c.target.GetComponent<BikeScript>().bikeName == name);

    // Two humans, Pink (player one) and Green, with the AI bots off, at the arena's first frame.
    public static void TwoHumanArena(params (string, object)[] prefs)
    {
        Start(0, prefs.Append(("FirstRunCheck_1", 1)).ToArray());
        ToArena("Two Players", "aiOff");
    }

    // Pink turns left once the start show is over and rides into the arena wall while Green rides
    // straight on; returns at the end of the crash frame.
    public static void PinkRidesIntoTheWall()
    {
        Host.Run(2);
        Host.Press("P1Left");
        Assert.True(RunUntil(() => !Bike("Pink"), 10));
    }
}
