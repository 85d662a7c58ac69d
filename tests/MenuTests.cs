/*
 * Starts the menu at level 0 and checks what each button writes to player prefs, which level it
 * loads and when. It also checks what the settings, credits, how-to-play and top-score displays
 * show, and the reset a first run makes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Marks the run as not the first, so Start keeps the prefs it is given rather than doing the
    /// reset the last test checks.
    /// </summary>
    static readonly (string, object) NotFirstRun = ("FirstRunCheck_1", 1);

    [Fact]
    public void OnePlayerSetsQuickPlayPrefsAndLoadsColourSelectionWhenTheSoundEnds()
    {
        Session.Start(0, NotFirstRun, ("DeathMatch", 1));
        Session.Click("One Player");
        Assert.Equal(0, PlayerPrefs.GetInt("DeathMatch"));
        Assert.Equal(1, PlayerPrefs.GetInt("Humans"));
        // The level changes only after the click sound: still the menu at 0.5 seconds, and colour
        // selection, level 2, by 1.1.
        Host.Run(0.5f);
        Assert.Equal(0, Host.Level);
        Host.Run(0.6f);
        Assert.Equal(2, Host.Level);
    }

    [Fact]
    public void TwoPlayersSetsTwoHumansAndLoadsColourSelection()
    {
        Session.Start(0, NotFirstRun);
        Session.Click("Two Players");
        Host.Run(1.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("Humans"));
        Assert.Equal(2, Host.Level);
    }

    [Fact]
    public void NewGameStartsATournament()
    {
        Session.Start(0, NotFirstRun, ("AttemptsLeft", 0), ("CurrentLevel", 4), ("SessionScore", 500f), ("Humans", 2));
        Session.Click("New Game");
        Host.Run(1.1f);
        // New Game resets the tournament whatever was stored: DeathMatch on, 3 attempts, level 1,
        // session score 0 and one human.
        Assert.Equal(1, PlayerPrefs.GetInt("DeathMatch"));
        Assert.Equal(3, PlayerPrefs.GetInt("AttemptsLeft"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("SessionScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Humans"));
        Assert.Equal(2, Host.Level);
    }

    [Fact]
    public void ContinueIsOfferedOnlyWithAttemptsAndLevelsLeftAndGoesToTheArena()
    {
        // AttemptsLeft -1, the value a first run writes, hides Continue. With attempts left,
        // Continue goes to the arena, level 1, in DeathMatch mode.
        Session.Start(0, NotFirstRun, ("AttemptsLeft", -1), ("CurrentLevel", 2));
        Assert.False(Session.Shows("Continue"));
        Session.Start(0, NotFirstRun, ("AttemptsLeft", 2), ("CurrentLevel", 3), ("FirstPlayerColor", "Blue"));
        Session.Click("Continue");
        Host.Run(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("DeathMatch"));
        Assert.Equal(1, Host.Level);
    }

    [Fact]
    public void SpeedButtonStoresTheSettingWithASelectSound()
    {
        Session.Start(0, NotFirstRun);
        Assert.Equal(2, PlayerPrefs.GetInt("Speed"));
        Session.Click("Speed5");
        // Speed5 stores 4, lights its toggle and plays one select sound. The arena then sets the
        // base top speed to 55.5 * 1.5 = 83.25, against 55.5 at the default of 2.
        Assert.Equal(4, PlayerPrefs.GetInt("Speed"));
        Assert.Single(Session.Find<NewMenu>().audio.played, c => c.name == "selectSound");
        Assert.Equal("toggleOn", Host.Screen.First(c => c.tooltip == "Speed5").texture);
        Session.ToArena("One Player");
        Assert.Equal(55.5f * 1.5f, BikeScript.bikeBaseMaximumSpeed);
    }

    [Fact]
    public void SoundOffTurnsMusicAndScreamsOffAndMutesTheListener()
    {
        Session.Start(0, NotFirstRun);
        Session.Click("Settings");
        Assert.True(Session.Shows("Screams"));
        Session.Click("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Screams"));
        Assert.Equal(0f, AudioListener.volume);
        // Sound off clears Sounds, Music and Screams and mutes the listener. Switching sound back
        // on and then clicking Music ends with Screams still off.
        Session.Click("Sound");
        Session.Click("Music");
        Assert.Equal(new[] { 1, 1, 0 }, new[] { "Sounds", "Music", "Screams" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(1f, AudioListener.volume);
        Session.Click("Done");
        Assert.True(Session.Shows("Quick Play"));

        // The music player carries over from the arena back to the menu, and turning Music off
        // there stops the playing track.
        Host.LoadLevel(1);
        Host.Run(0.1f);
        var music = GameObject.FindWithTag("Music Player").audio;
        Assert.True(music.isPlaying);
        Assert.StartsWith("track", music.clip.name);
        Host.LoadLevel(0);
        Host.Frame();
        Session.Click("Settings");
        Session.Click("Music");
        Host.Frame();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void CreditsAndHowToPlayPagesShowTheirTextsAndReturn()
    {
        Session.Start(0, NotFirstRun);
        Session.Click("Credits");
        Assert.NotNull(Session.Drawn("Produced by"));
        Session.Click("Done");
        Assert.True(Session.Shows("Quick Play"));

        Session.Click("How To Play");
        Assert.NotNull(Session.Drawn("Player 1: Z/X"));
        Session.Click("Scoring");
        Assert.NotNull(Session.Drawn("You make as many points"));
        Assert.Null(Session.Drawn("Player 1: Z/X"));
        Session.Click("Tricks");
        Assert.NotNull(Session.Drawn("Bike walls improve"));
        Session.Click("Done");
        Assert.True(Session.Shows("Quick Play"));
    }

    [Fact]
    public void TopScoresAreShownAndTheFirstRunClearsPrefsAndSetsDefaults()
    {
        Session.Start(0, NotFirstRun, ("HighScore", 12345.6f), ("DeathmatchHighscore", 999f));
        // 12345.6 is shown rounded, with a thousands separator, as 12,346.
        Assert.True(Session.Shows("Top Score: 12,346"));
        Assert.True(Session.Shows("Top Score: 999"));

        // Without FirstRunCheck_1 the stored prefs are wiped and defaults written, such as speed
        // 2, AttemptsLeft -1 and MaximumSpeed 55.5.
        Session.Start(0, ("HighScore", 12345.6f), ("Speed", 9), ("Sounds", 5));
        Assert.False(PlayerPrefs.HasKey("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstRunCheck_1"));
        Assert.Equal(new[] { 2, -1, 1, 1, 1, 1 }, new[] { "Speed", "AttemptsLeft", "CurrentLevel", "Sounds", "Screams", "Music" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(55.5f, PlayerPrefs.GetFloat("MaximumSpeed"));
    }
}
