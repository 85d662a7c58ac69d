/*
 * Plays arena rounds through the Session and Host helpers and checks the game from outside:
 * spawning, riding and turning, the wall bonus, crashes, scoring, pausing, split screens and the
 * start show. Each test first starts a session, mostly two human riders, Pink and Green, via
 * TwoHumanArena. It then advances time with Host.Run, Host.Frame or Session.RunUntil before
 * asserting on components, player prefs, the log and what Host.Screen reports as drawn. Figures
 * such as 55.5, 27.2 and 4.8 are the game's tuning values as the assertions pin them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
    static bool Near(Vector3 a, Vector3 b, float tolerance = 0.01f) => (a - b).magnitude < tolerance;

    [Fact]
    public void LoadingSpawnsTheChosenBikesWithCamerasScoreManagersAndJumpSpeeds()
    {
        // Level 0 is the menu. Setting FirstRunCheck_1 up front avoids the first-run reset, which
        // MenuTests shows wiping the prefs, so the choices clicked next survive.
        Session.Start(0, ("FirstRunCheck_1", 1));
        Session.ToArena("Two Players", "Blue", "aiOff", "Jump3");
        Host.Frame();
        Assert.NotNull(GameObject.Find("Arena(Clone)"));
        var blue = Session.Bike("Blue");
        var green = Session.Bike("Green");
        Assert.Equal(2, Session.FindAll<BikeScript>().Length);
        Assert.True(Near(GameObject.Find("SpawnPoint1").transform.position, blue.transform.position, 0.5f));
        Assert.True(Near(GameObject.Find("SpawnPoint2").transform.position, green.transform.position, 0.5f));
        Assert.Equal(12, blue.gameObject.layer);
        // Player one chose Jump3 and gets the full 27.2. Player two keeps the jump setting of 2
        // that ColorSelectionTests finds by default and gets 27.2 * 2 / 3, about 18.13.
        Assert.Equal(27.2f, blue.JumpingSpeed(), 3);
        Assert.Equal(27.2f * 2 / 3, green.JumpingSpeed(), 3);
        Assert.Equal(new[] { "Blue", "Green" }, Session.FindAll<CameraScript>().Select(c => c.target.GetComponent<BikeScript>().bikeName).OrderBy(n => n));
        Assert.Equal(new[] { "Blue", "Green" }, Session.FindAll<ScoreManager>().Select(s => s.target.bikeName).OrderBy(n => n));
        // The speed setting is still its default of 2, which MenuTests pairs with this base;
        // setting 4 gives 1.5 times as much.
        Assert.Equal(55.5f, BikeScript.bikeBaseMaximumSpeed);

        // With no jump speed saved, every bike keeps the default one.
        Session.Start(1, ("Humans", 1), ("AIs", 1), ("FirstPlayerColor", "Pink"), ("FirstPlayerJump", 3));
        Assert.All(Session.FindAll<BikeScript>(), b => Assert.Equal(27.2f, b.JumpingSpeed(), 3));
    }

    [Fact]
    public void BikesSpeedUpStretchTheirWallTurnAtMostOnceAMinimumDistanceAndJumpOverWalls()
    {
        Session.TwoHumanArena();
        var pink = Session.Bike("Pink");
        Host.Run(2);
        float speed = pink.Speed();
        var wall = (WallScript)pink.CurrentWallScript();
        float length = wall.transform.localScale.z;
        Host.Run(1);
        Assert.True(pink.Speed() > speed && pink.Speed() < BikeScript.bikeBaseMaximumSpeed);
        // The bike keeps accelerating through that second, so it covers more than its starting
        // speed times one second, and the wall's z scale, read as its length, must grow by more
        // than that.
        Assert.True(wall.transform.localScale.z > length + speed);
        float relative = pink.Speed() / BikeScript.bikeBaseMaximumSpeed;
        // Pitch rises with the square of the share of top speed: at half of it, 0.25 + 0.5 * 0.5 *
        // 1.5 gives 0.625.
        Assert.Equal(0.25f + relative * relative * 1.5f, pink.transform.Find("Engine Sound").audio.pitch, 4);

        Host.Press("P1Left");
        Assert.True(Near(new Vector3(-1, 0, 0), pink.BikeForwardDirection()));
        Assert.NotSame(wall, pink.CurrentWallScript());
        Host.Press("P1Right");
        // Pink starts heading +z, so the left turn points it along -x and starts a new wall. A
        // second press right after it is ignored; after half a second of riding the same press is
        // taken and turns Pink back to +z.
        Assert.True(Near(new Vector3(-1, 0, 0), pink.BikeForwardDirection()));
        Host.Run(0.5f);
        Host.Press("P1Right");
        Assert.True(Near(new Vector3(0, 0, 1), pink.BikeForwardDirection()));

        // Green rides down x = 20 from z = 80; Pink crosses its wall and jumps just before it.
        Assert.True(Session.RunUntil(() => pink.transform.position.z > 10, 10));
        // From +z a right turn sends Pink along +x, straight at Green's wall. Getting past x = 22
        // with Pink still alive means the jump cleared it. Assert.True on the bike uses Unity's
        // object-to-bool conversion, which is false once the object is destroyed.
        Host.Press("P1Right");
        Assert.True(Session.RunUntil(() => pink.FrontObstacleDistance() < 4, 5));
        Assert.Equal(20f, pink.FrontObstacleRaycastHit().point.x, 0);
        Host.Press("P1Jump");
        Assert.True(Session.RunUntil(() => pink.transform.position.x > 22, 2));
        Assert.True(pink);
    }

    [Fact]
    public void RidingBesideAWallAddsAccelerationAndLightsThatSidesBolt()
    {
        Session.TwoHumanArena();
        var pink = Session.Bike("Pink");
        // Adding back the drag term and taking away the base acceleration leaves only what nearby
        // walls add to the output.
        Func<float> bonus = () => pink.AccelerationOutput() + pink.Drag() * pink.Speed() * pink.Speed() - BikeScript.bikeBaseAcceleration;
        Func<LineRenderer> leftBolt = () => Session.FindAll<LightningBolt>().First(b => b.transform.parent == pink.transform).GetComponent<LineRenderer>();
        Host.Run(2);
        Assert.Equal(0f, bonus(), 3);
        Assert.False(leftBolt().enabled);

        // A U-turn to the left: Pink's first wall is now about 1.6 to its left.
        Host.Press("P1Left");
        Host.Run(0.4f);
        Host.Press("P1Left");
        Host.Run(0.2f);
        float distance = pink.LeftObstacleDistance();
        Assert.InRange(distance, 0.5f, 3.6f);
        // The bonus falls in a straight line from 4.8 at no distance to 0 at 3.6: at 1.8 units it
        // is 4.8 - 1.333 * 1.8 = 2.4.
        Assert.Equal(4.8f - 4.8f / 3.6f * distance, bonus(), 3);
        Assert.True(leftBolt().enabled);
        // The bolt's alpha is the bonus as a share of the 4.8 maximum, so 2.4 gives 0.5. Its far
        // end sits on the point the left ray hit.
        Assert.Equal(bonus() / 4.8f, leftBolt().material.color.a, 3);
        Assert.Equal(pink.LeftObstacleRaycastHit().point.x, leftBolt().positions[1].x, 3);

        // Beside the arena wall the bonus is 0.4 of that.
        Assert.True(Session.RunUntil(() => pink.transform.position.z < -97.2f, 5));
        Host.Press("P1Right");
        Host.Run(0.2f);
        distance = pink.LeftObstacleDistance();
        Assert.Equal("Arena Wall", pink.LeftObstacleRaycastHit().collider.tag);
        Assert.Equal((4.8f - 4.8f / 3.6f * distance) * 0.4f, bonus(), 3);
    }

    [Fact]
    public void ACrashExplodesFadesTheWallsTellsModeratorAndScoresAndSlowsTime()
    {
        Session.TwoHumanArena();
        var pinkScore = Session.Score("Pink");
        var greenScore = Session.Score("Green");
        var pinkCamera = Session.Camera("Pink");
        Host.Frame();
        var firstWall = (WallScript)Session.Bike("Pink").CurrentWallScript();
        Session.PinkRidesIntoTheWall();
        Host.Frame();
        var explosion = Session.Find<Explosion>();
        // The explosion emits 750 particles tinted in the loser's colour and plays one crash and
        // one explode sound.
        Assert.Equal(750, explosion.emitter.particles.Length);
        Assert.Equal((Color)GameModerator.colorMap["Pink"], (Color)explosion.renderer.material.properties["_TintColor"]);
        Assert.Equal("crashSound", explosion.crashSoundEmitter.played.Single().name);
        Assert.StartsWith("explodeSound", explosion.explodeSoundEmitter.played.Single().name);
        // Pink's score manager stops and its final score is ready at once. With one rider left,
        // the log already names Green as winner.
        Assert.False(pinkScore.enabled);
        Assert.True(pinkScore.FinalScoreReady());
        Assert.Contains("Green won", Session.Log);

        float height = firstWall.transform.position.y;
        Host.Run(0.5f);
        // Half a second on, time runs at 0.3 and Pink's walls are sinking. Its camera, now tagged
        // Death Human, then rises. Once the first wall is gone, time is back at 1.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(firstWall.transform.position.y < height);
        Assert.Equal("Death Human", pinkCamera.tag);
        height = pinkCamera.transform.position.y;
        Host.Run(0.5f);
        Assert.True(pinkCamera.transform.position.y > height);
        Assert.Equal(1, greenScore.OponentsSurvived());
        Assert.True(Session.RunUntil(() => !firstWall, 6));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheLastBikeWinsThenBikesPowerDownAndMenuOrRestartLoad()
    {
        Session.TwoHumanArena();
        var green = Session.Bike("Green");
        var moderator = Session.Find<GameModerator>();
        Session.PinkRidesIntoTheWall();
        Host.Frame();
        Assert.Contains("Green won", Session.Log);
        Assert.True(moderator.humanWon);
        Assert.Equal("winSound", moderator.audio.played.Single().name);
        Assert.Equal(404, Host.Screen.Single(c => c.texture == "winTexture").rect.y);
        Assert.True(green.Powered());
        // The winner powers down within 8 seconds but is not destroyed, and the power-down sound
        // is the last it plays.
        Assert.True(Session.RunUntil(() => !green.Powered(), 8, green, "P2"));
        Assert.True(green);
        Assert.Equal("powerDownSound", green.audioSource.played.Last().name);

        // Restart reloads the arena as level 1 with a new moderator and bikes. Menu goes to level
        // 0, where no music player is left.
        Session.Click("Restart");
        Assert.Equal(1, Host.Level);
        Assert.NotSame(moderator, Session.Find<GameModerator>());
        Assert.True(Session.Bike("Pink"));
        Session.PinkRidesIntoTheWall();
        Host.Frame();
        Session.Click("Menu");
        Assert.Equal(0, Host.Level);
        Assert.Null(GameObject.FindWithTag("Music Player"));
    }

    [Fact]
    public void ScoresCountKilometresPerHourEachSecondWithBonusesAndKeepTheHighScore()
    {
        Session.TwoHumanArena(("HighScore", 5000f));
        var pink = Session.Bike("Pink");
        var pinkScore = Session.Score("Pink");
        var greenScore = Session.Score("Green");
        Host.Run(2);
        float points = pinkScore.Score();
        Assert.True(Session.RunUntil(() => pinkScore.Score() != points, 1.1f));
        // Once a second the score gains the speed in km/h, metres per second times 3.6. At 30 m/s
        // that adds 108 points, and the HUD box shows 108.0 followed by a line break.
        Assert.Equal(points + 3.6f * pink.Speed(), pinkScore.Score(), 3);
        var hud = Host.Screen;
        Assert.Contains(hud, c => c.kind == "Box" && c.text == (3.6f * pink.Speed()).ToString("#.0\n"));
        // While both ride, the HUD draws two Score labels and each rider's icon twice; after
        // Pink's crash none of its icons remain.
        Assert.Equal(2, hud.Count(c => c.text == "Score"));
        Assert.Equal(2, hud.Count(c => c.texture == "pinkIcon"));
        Assert.Equal(2, hud.Count(c => c.texture == "greenIcon"));

        Session.PinkRidesIntoTheWall();
        Host.Run(2.5f);
        Assert.Equal(0, Host.Screen.Count(c => c.texture == "pinkIcon"));
        // The loser's final score is its plain score. The survivor's is twice its score plus a
        // bonus worth a whole number of seconds at top speed, 55.5 * 3.6 = 199.8 points a second,
        // so 45 seconds add 8991.
        Assert.Equal(pinkScore.Score(), pinkScore.FinalScore());
        Assert.Equal(1, greenScore.OponentsSurvived());
        float timedBonus = greenScore.FinalScore() - greenScore.Score() * 2;
        float secondsOfBonus = timedBonus / (55.5f * 3.6f);
        Assert.InRange(secondsOfBonus, 40, 55);
        Assert.Equal(Math.Round(secondsOfBonus), secondsOfBonus, 2);
        Assert.Equal(greenScore.FinalScore(), PlayerPrefs.GetFloat("HighScore"));
    }

    [Fact]
    public void PauseStopsTimeUntilResume()
    {
        Session.TwoHumanArena();
        var pink = Session.Bike("Pink");
        Host.Run(2);
        Host.Press("Pause");
        // A frame passes after the press before the position is taken. From then on a second of
        // running moves nothing and timeScale stays 0 until Resume is clicked.
        Host.Frame();
        Vector3 position = pink.transform.position;
        Host.Run(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(position, pink.transform.position);
        Session.Click("Resume");
        Host.Run(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(position, pink.transform.position);
    }

    [Fact]
    public void TwoPlayersGetSplitScreensOwnControlsACrashMessageAndTheSurvivorsListener()
    {
        Session.TwoHumanArena();
        var green = Session.Bike("Green");
        var pinkCamera = Session.Camera("Pink");
        var greenCamera = Session.Camera("Green");
        Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), pinkCamera.camera.rect);
        Assert.Equal(new Rect(0, 0, 1, 0.5f), greenCamera.camera.rect);
        Assert.True(GameObject.Find("Split Screen Divider"));
        Host.Run(2);
        Host.Press("P2Left");
        // Green starts heading -z, so its left turn points it along +x, and the later right turn
        // brings it back to -z.
        Assert.True(Near(new Vector3(1, 0, 0), green.BikeForwardDirection()));
        Host.Press("P2Right");
        Host.Run(0.5f);
        Host.Press("P2Right");
        Assert.True(Near(new Vector3(0, 0, -1), green.BikeForwardDirection()));

        Session.PinkRidesIntoTheWall();
        Host.Run(2);
        var message = Host.Screen.Where(c => c.texture == "looseTexture").ToList();
        // The loser's message is drawn at y = 236 with alpha below 1 over a partly shown black
        // overlay. Only the survivor's camera keeps an enabled AudioListener.
        Assert.Equal(236, message.Single().rect.y);
        Assert.True(message.Single().alpha < 1);
        Assert.True(Host.Screen.Single(c => c.texture == "blackTexture").alpha > 0);
        Assert.False(pinkCamera.GetComponent<AudioListener>().enabled);
        Assert.True(greenCamera.GetComponent<AudioListener>().enabled);

        Session.Start(1, ("Humans", 1), ("AIs", 0), ("FirstPlayerColor", "Pink"));
        Host.Frame();
        Assert.False(GameObject.Find("Split Screen Divider"));
    }

    [Fact]
    public void TheStartShowSwingsTheCameraRoundAndJumpsTheBikesThreeTimes()
    {
        Session.Start(0, ("FirstRunCheck_1", 1));
        Session.ToArena("Two Players", "aiOff", "Jump3");
        var pink = Session.Bike("Pink");
        var camera = Session.Camera("Pink");
        Host.Frame();
        // The show starts on the first frame. The camera moves over 3 units in a second and
        // finishes within 1.5 more, by which time Pink has jumped three times and InitialBikeShow
        // is disabled.
        Assert.True(camera.initialCameraWork);
        Vector3 start = camera.transform.position;
        Host.Run(1);
        Assert.True((camera.transform.position - start).magnitude > 3);
        Assert.True(Session.RunUntil(() => !camera.initialCameraWork, 1.5f));
        Assert.Equal(3, pink.audioSource.played.Count(c => c.name == "jumpSound"));
        Assert.False(pink.GetComponent<InitialBikeShow>().enabled);
    }
}
