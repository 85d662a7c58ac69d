/*
 * Reaches the colour selection screen the way a player does, from the menu's quick-play buttons,
 * then checks colour, jump-speed, bot and navigation choices through clicks, the prefs they write
 * and the display bikes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ColorSelectionTests
{
    // From the menu, as the user gets there, so the base jump speed is set.
    static ColorSelection Open(string quickPlayButton)
    {
        Session.Start(0, ("FirstRunCheck_1", 1), ("AIToggled", 1));
        Session.Click(quickPlayButton);
        // Level 2 loads only after the click sound ends, which MenuTests places between 0.5 and
        // 1.1 seconds.
        Host.Run(1.1f);
        Assert.Equal(2, Host.Level);
        return Session.Find<ColorSelection>();
    }

    static Color BodyColor(GameObject bike) => bike.transform.Find("Light_Wheel_Main_Body_GEO").renderer.material.color;

    [Fact]
    public void PlayersNeverShareAColourAndTheDisplayBikesAreRecoloured()
    {
        var selection = Open("Two Players");
        // Player one taking Green leaves player two on Yellow. When player two then takes Green,
        // player one is moved to Yellow and its display bike is recoloured, so the two never
        // match.
        Session.Click("Green", 0);
        Assert.Equal("Green", PlayerPrefs.GetString("FirstPlayerColor"));
        Assert.Equal("Yellow", PlayerPrefs.GetString("SecondPlayerColor"));
        Assert.Equal((Color)GameModerator.colorMap["Green"], BodyColor(selection.bike1));
        Assert.Equal((Color)GameModerator.colorMap["Yellow"], BodyColor(selection.bike2));

        Session.Click("Green", 1);
        Assert.Equal("Green", PlayerPrefs.GetString("SecondPlayerColor"));
        Assert.Equal("Yellow", PlayerPrefs.GetString("FirstPlayerColor"));
        Assert.Equal((Color)GameModerator.colorMap["Yellow"], BodyColor(selection.bike1));
    }

    [Fact]
    public void JumpSpeedIsStoredAndTheDisplayBikeJumpsWithIt()
    {
        var selection = Open("Two Players");
        Session.Click("Jump3", 1);
        Assert.Equal(3, PlayerPrefs.GetInt("SecondPlayerJump"));
        Assert.Equal(2, PlayerPrefs.GetInt("FirstPlayerJump"));
        Host.Run(0.1f);
        // Player two's display bike rises above 1 within 0.1 seconds and is back on the ground by
        // 0.6, while player one's stays at 0.
        Assert.True(selection.bike2.transform.position.y > 1);
        Assert.Equal(0f, selection.bike1.transform.position.y);
        Host.Run(0.5f);
        Assert.Equal(0f, selection.bike2.transform.position.y);
    }

    [Fact]
    public void AiBotsToggleWithTwoPlayersAndOnePlayerGetsThreeBots()
    {
        var selection = Open("Two Players");
        // With two players the bots start at 2. aiOff sets 0 and clears AIToggled. One player gets
        // 3 bots, a single bike at x = 0 and no aiOff button.
        Assert.Equal(2, PlayerPrefs.GetInt("AIs"));
        Session.Click("aiOff");
        Assert.Equal(0, PlayerPrefs.GetInt("AIs"));
        Assert.Equal(0, PlayerPrefs.GetInt("AIToggled"));
        Session.Click("aiOn");
        Assert.Equal(2, PlayerPrefs.GetInt("AIs"));

        selection = Open("One Player");
        Assert.False(selection.bike2);
        Assert.Equal(0f, selection.bike1.transform.position.x);
        Assert.Equal(3, PlayerPrefs.GetInt("AIs"));
        Assert.False(Session.Shows("aiOff"));
    }

    [Fact]
    public void PlayAndMenuLoadTheirLevelsAndHoverPlaysItsSoundOnce()
    {
        var selection = Open("One Player");
        Session.Click("Blue");
        Host.Run(0.5f);
        // Clicking Blue plays the hover sound once, even after half a second of further frames.
        Assert.Single(selection.audio.played, c => c.name == "hoverSound");

        Session.Click("Menu");
        Host.Run(1.1f);
        Assert.Equal(0, Host.Level);

        Open("One Player");
        Session.Click("Play");
        Host.Run(1.1f);
        Assert.Equal(1, Host.Level);
    }
}
