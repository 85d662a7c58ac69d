/*
 * Plays whole rounds through the Session helpers and checks the AI bikes, the tournament's level
 * and attempt bookkeeping, and the AI-only round. Each test starts from fresh prefs, and the
 * tournament tests seed the prefs a resumed tournament reads when "Continue" is clicked. Outcomes
 * are read back from PlayerPrefs, the drawn controls and the live scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TournamentAndAiTests
{
    static readonly string[] Drivers = { "SimpleAiDriver", "RandomTurnAiDriver", "CautiousAiDriver", "JumpingAiDriver" };

    /// <summary>
    /// Single throws unless exactly one of the driver components is on the AI, so calling it also
    /// asserts that.
    /// </summary>
    static string DriverOf(AIPlayer ai) => Drivers.Single(d => ai.GetComponent(d));

    [Fact]
    public void AiBikesSteerClearOfWallsAndScreamWhenTheyCrashWithScreamsOn()
    {
        Session.Start(0, ("FirstRunCheck_1", 1));
        Session.ToArena("One Player");
        Host.Frame();
        var ais = Session.FindAll<AIPlayer>();
        Assert.Equal(new[] { "Blue", "Green", "Yellow" }, ais.Select(a => a.GetComponent<BikeScript>().bikeName).OrderBy(n => n));
        Assert.All(ais, a => DriverOf(a));
        // Each AI's heading is kept so the check after ten seconds proves every AI has turned at
        // least once.
        var headings = ais.Select(a => a.transform.rotation).ToArray();

        // Riding straight on, each would hit the wall of the bike whose path it crosses after 8 s.
        Host.Run(10);
        // A destroyed Unity object converts to false, so this asserts every AI is still alive.
        Assert.All(ais, a => Assert.True(a));
        Assert.All(ais.Zip(headings), p => Assert.NotEqual(p.Second, p.First.transform.rotation));

        // Riding into two walls at once starts the same scream twice.
        Assert.True(Session.RunUntil(() => ais.Any(a => !a), 30));
        // Distinct().Single() allows the scream to be played twice but only as one clip.
        Assert.StartsWith("scream", ais.First(a => !a).scream.played.Distinct().Single().name);

        // Clicking the Screams control in Settings turns screams off for the next round, so the
        // crashed AI plays nothing.
        Session.Start(0, ("FirstRunCheck_1", 1));
        Session.Click("Settings");
        Session.Click("Screams");
        Session.Click("Done");
        Session.ToArena("One Player");
        ais = Session.FindAll<AIPlayer>();
        Assert.True(Session.RunUntil(() => ais.Any(a => !a), 40));
        Assert.Empty(ais.First(a => !a).scream.played);

        // The query is lazy: the levels are loaded only when Distinct enumerates it in the
        // assertion below.
        var seen = Enumerable.Range(1, 10).SelectMany(seed =>
        {
            UnityEngine.Random.seed = seed;
            Host.LoadLevel(3);
            Host.Frame();
            return Session.FindAll<AIPlayer>().Select(DriverOf);
        });
        // Over ten seeds, every one of the four driver kinds must be given out at least once.
        Assert.Equal(Drivers.OrderBy(d => d), seen.Distinct().OrderBy(d => d));
    }

    [Fact]
    public void WonTournamentLevelsGiveNextLevelThenYouWinAndAddToTheSessionScore()
    {
        Session.Start(0, ("FirstRunCheck_1", 1), ("AttemptsLeft", 2), ("CurrentLevel", 4), ("SessionScore", 1000f), ("FirstPlayerColor", "Pink"));
        Session.Click("Continue");
        Assert.True(Session.RunUntil(() => Host.Level == 1, 2));
        var pink = Session.Bike("Pink");
        var score = Session.Score("Pink");
        // The base maximum speed scales as 55.5 × (CurrentLevel + 1) / 4, so level 4 gives 69.375
        // and level 5 gives 83.25.
        Assert.Equal(55.5f * 5 / 4, BikeScript.bikeBaseMaximumSpeed);
        // Passing pink lets it steer away from walls while the others crash, so it is the last
        // bike left.
        Assert.True(Session.RunUntil(() => Session.FindAll<BikeScript>().Length == 1, 60, pink));
        Assert.True(pink);
        Assert.True(Session.RunUntil(() => Session.Shows("Next Level"), 10, pink));
        // A win advances CurrentLevel from 4 to 5 and leaves AttemptsLeft unchanged.
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("AttemptsLeft"));
        // The level adds between twice the current score and the final score to the 1000 carried
        // in.
        Assert.InRange(PlayerPrefs.GetFloat("SessionScore"), 1000 + score.Score() * 2, 1000 + score.FinalScore());
        // No highscore was seeded, so the new session score becomes the highscore.
        Assert.Equal(PlayerPrefs.GetFloat("SessionScore"), PlayerPrefs.GetFloat("DeathmatchHighscore"));

        Session.Click("Next Level");
        pink = Session.Bike("Pink");
        Assert.Equal(55.5f * 6 / 4, BikeScript.bikeBaseMaximumSpeed);
        Assert.True(Session.RunUntil(() => Session.FindAll<BikeScript>().Length == 1, 60, pink));
        Assert.True(pink);
        Assert.True(Session.RunUntil(() => Session.Shows("You Win"), 10, pink));
        Assert.False(Session.Shows("Next Level"));
        Assert.Contains(Host.Screen, c => c.texture == "winTexture");
        Assert.DoesNotContain(Host.Screen, c => c.texture == "looseTexture");
        // Winning level 5 ends the tournament, so "You Win" replaces "Next Level" and CurrentLevel
        // goes on to 6.
        Assert.Equal(6, PlayerPrefs.GetInt("CurrentLevel"));
        Session.Click("You Win");
        Assert.Equal(0, Host.Level);
    }

    [Fact]
    public void LostTournamentLevelsGiveRetriesThenYouLostAndKeepTheHigherHighscore()
    {
        Session.Start(0, ("FirstRunCheck_1", 1), ("AttemptsLeft", 1), ("CurrentLevel", 2), ("SessionScore", 500f),
            ("DeathmatchHighscore", 100000f), ("FirstPlayerColor", "Pink"));
        Session.Click("Continue");
        // Pink is not steered here, so it crashes and the level is lost.
        Assert.True(Session.RunUntil(() => Host.Level == 1 && !Session.Bike("Pink"), 30));
        Host.Run(1);
        Assert.True(Session.Shows("Retry (1)"));
        // The loss uses up the one attempt left, while the button still reads "Retry (1)", and the
        // score is not yet added.
        Assert.Equal(0, PlayerPrefs.GetInt("AttemptsLeft"));
        Assert.Equal(500f, PlayerPrefs.GetFloat("SessionScore"));

        Session.Click("Retry (1)");
        var score = Session.Score("Pink");
        Assert.True(Session.RunUntil(() => !Session.Bike("Pink"), 30));
        Assert.True(Session.RunUntil(() => Session.Shows("You Lost"), 10));
        Assert.False(Session.Shows("Retry (0)"));
        Assert.Equal(-1, PlayerPrefs.GetInt("AttemptsLeft"));
        // A second loss drops AttemptsLeft to -1 and adds the final score, but the seeded 100000
        // highscore is kept because it is higher.
        Assert.Equal(500 + score.FinalScore(), PlayerPrefs.GetFloat("SessionScore"));
        Assert.Equal(100000f, PlayerPrefs.GetFloat("DeathmatchHighscore"));
        Session.Click("You Lost");
        Assert.Equal(0, Host.Level);
        // Once the tournament is lost, the menu no longer offers "Continue".
        Assert.False(Session.Shows("Continue"));
    }

    [Fact]
    public void TheAiOnlyRoundHasFourAiBikesAHoveringCameraAndRestartAndMenu()
    {
        Session.Start(3, ("FirstRunCheck_1", 1), ("MaximumSpeed", 55.5f), ("Acceleration", 3.8f));
        Assert.Equal(4, Session.FindAll<AIPlayer>().Length);
        Assert.Empty(Session.FindAll<CameraScript>());
        var camera = Session.Find<HoveringCamera>();
        var moderator = Session.Find<GameModerator>();
        Vector3 start = camera.transform.position;
        Host.Run(3);
        Vector3 position = camera.transform.position;
        // After three seconds, the camera circles at a horizontal distance of 30 from the origin,
        // to two decimal places.
        Assert.Equal(30f, Mathf.Sqrt(position.x * position.x + position.z * position.z), 2);
        Assert.True((position - start).magnitude > 10);
        Vector3 toCentre = (moderator.CenterOfAttention() - position).normalized;
        Vector3 forward = camera.transform.TransformDirection(Vector3.forward);
        // A dot product above 0.9 means the camera looks within about 26 degrees of the
        // moderator's centre of attention.
        Assert.True(toCentre.x * forward.x + toCentre.y * forward.y + toCentre.z * forward.z > 0.9f);

        Session.Click("Restart");
        Assert.Equal(3, Host.Level);
        // "Restart" reloads level 3, so the scene holds a new camera object.
        Assert.NotSame(camera, Session.Find<HoveringCamera>());
        Session.Click("Menu");
        Assert.Equal(0, Host.Level);
    }
}
