/* GameModerator */
/* Makes sure to end the round when only one bike left			*/
/* triggers sloMo when someone has crashed				*/

using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GameModerator : MonoBehaviour
{
    public GUISkin guiSkin;
    /// <summary>
    /// These flags are reset in Start. The two game-over flags make their coroutines run their body
    /// once even though Update starts them every frame.
    /// </summary>
    private bool gameOver = false;
    private bool deathMatchGameOver = false;
    private string winner = "Nobody";
    private bool haveWinner = false;
    private bool noHumans = false;
    private bool specialButtonsActive = false;
    public float sloMoTime = 1.1f;
    public float sloMoFactor = 0.3f;
    private float sloMoTimeRemaining;
    public int buttonWidth = 150;
    public int buttonHeight = 50;
    public int buttonGap = 5;
    public string versatileButtonString;
    /// <summary>
    /// Holds a boxed Rect, which VersatileButton casts back before drawing.
    /// </summary>
    public object versatileRect;
    public int attemptsLeft;
    public int currentLevel;
    public bool overrideStandardButtons = false;
    public Rect menuRect;
    public bool pause = false;
    public bool fastForward;
    public float fastForwardFactor = 2.5f;
    public GameObject[] playersLeft;
    /// <summary>
    /// Holds the GameObject[] of "Human"-tagged objects that CheckBikesLeft found this frame.
    /// Update and CheckBikesLeft cast it back to an array.
    /// </summary>
    public object humansLeft;
    public Texture2D winTexture;
    public Texture2D looseTexture;
    public Texture2D pauseTexture;
    public Texture2D leftButton;
    public Texture2D rightButton;
    public Texture2D standardButton;
    public Texture2D backgroundTexture;
    public bool deathMatch = false;
    public bool humanWon = false;
    public GameObject musicPlayer;
    public AudioClip winSound;
    public AudioClip loseSound;
    public AudioClip altLoseSound;
    private bool switchAudio;
    public float endGamePowerDownDelay = 3.5f;
    public float endGameDelay = 4.5f;
    public static string playerOneString = "Pink";
    public static string playerTwoString = "Green";
    public static string playerThreeString = "Yellow";
    public static string playerFourString = "Blue";
    public static string playerDefaultString = "White";
    /// <summary>
    /// Shared by all instances and rebuilt every frame by CheckBikesLeft. A colour is true only
    /// while a "Player"-tagged bike with that bikeName exists.
    /// </summary>
    public static Hash boolColorMap = new Hash() { { playerOneString, false }, { playerTwoString, false }, { playerThreeString, false }, { playerFourString, false } };
    /// <summary>
    /// Keyed by the same colour strings as boolColorMap, with an extra entry for the default
    /// string.
    /// </summary>
    public static Hash colorMap = new Hash() { { playerOneString, new Color(1, 0, 0.57254905f) }, { playerTwoString, new Color(0.03137255f, 0.75686276f, 0.101960786f) }, { playerThreeString, new Color(1, 1, 0) }, { playerFourString, new Color(0, 0.6666667f, 1) }, { playerDefaultString, Color.black } };
    public static Hash layerMap = new Hash() { { playerOneString, 9 }, { playerTwoString, 10 }, { playerThreeString, 11 }, { playerFourString, 12 }, { playerDefaultString, 0 } };
    public bool bikesPoweredDown = false;
    private Rect resumeButton;

    public virtual void Start()
    {
        // Only a two-human game needs the audio listener handed over when one of the humans
        // crashes, which CheckBikesLeft does once.
        if (PlayerPrefs.GetInt("Humans") == 2)
        {
            this.switchAudio = true;
        }
        else
        {
            this.switchAudio = false;
        }
        this.specialButtonsActive = false;
        this.gameOver = false;
        this.deathMatchGameOver = false;
        this.haveWinner = false;
        this.noHumans = false;
        this.humanWon = false;
        this.overrideStandardButtons = false;
        this.winner = "Nobody";
        this.attemptsLeft = PlayerPrefs.GetInt("AttemptsLeft");
        this.currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        if (PlayerPrefs.GetInt("DeathMatch") != 0)
        {
            this.deathMatch = true;
        }
        else
        {
            this.deathMatch = false;
        }
        this.versatileButtonString = "Restart";
        // The three buttons are placed against a 512-wide bar centred on screen, using integer
        // division. On a 1024x768 screen, menuRect starts at x=256, versatileRect at
        // 512+256-170=598, resumeButton at 427, and all three at y=363.
        this.versatileRect = new Rect(UnityEngine.Screen.width / 2 + 256 - 170, UnityEngine.Screen.height / 2 - 21, 170, 42);
        this.menuRect = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 21, 170, 42);
        this.resumeButton = new Rect(UnityEngine.Screen.width / 2 - 85, UnityEngine.Screen.height / 2 - 21, 170, 42);
        // The music player survives scene loads. It is created only when no "Music Player"-tagged
        // object exists yet, and the prefab reference is then replaced by the new instance.
        // LoadMenu destroys it again.
        if (GameObject.FindWithTag("Music Player") == null)
        {
            this.musicPlayer = (GameObject) UnityEngine.Object.Instantiate(this.musicPlayer, Vector3.zero, Quaternion.identity);
            UnityEngine.Object.DontDestroyOnLoad(this.musicPlayer);
        }
        else
        {
            Debug.Log("Music player found!");
        }
        this.pause = false;
    }

    public virtual void Update()
    {
        // The time scale is set first, then CheckBikesLeft refreshes playersLeft and humansLeft so
        // the checks below see this frame's state.
        this.SetTimeScale();
        this.CheckBikesLeft();
        // This also fires when no bike is left at all, in which case GameOverEvent finds no
        // winner.
        if (this.playersLeft.Length <= 1)
        {
            base.StartCoroutine(this.GameOverEvent());
        }
        if (((GameObject[]) this.humansLeft).Length == 0)
        {
            this.noHumans = true;
        }
        if (this.noHumans && this.deathMatch)
        {
            base.StartCoroutine(this.DeathMatchGameOver());
        }
        // GetButtonDown is true only on the frame of the press, and a new coroutine starts each
        // frame. The half-second wait therefore only delays the end of this one coroutine.
        base.StartCoroutine(this.CheckPauseKey());
    }

    private IEnumerator CheckPauseKey()
    {
        if (Input.GetButtonDown("Pause"))
        {
            this.pause = !this.pause;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Runs once per round because of the gameOver guard. It settles winner and humanWon, tells
    /// every "Score Manager" object the game is over, plays a result sound outside death match, and
    /// powers the bikes down after a delay.
    /// </summary>
    private IEnumerator GameOverEvent()
    {
        if (this.gameOver)
        {
            yield break;
        }
        this.gameOver = true;
        if (this.playersLeft.Length == 1)
        {
            BikeScript winningBike = this.playersLeft[0].GetComponent("BikeScript") as BikeScript;
            if (winningBike)
            {
                this.haveWinner = true;
                this.winner = winningBike.bikeName;
                Debug.Log(this.winner + " won");
                // In death match, only the first player's colour counts as a human win.
                if (this.deathMatch && (winningBike.bikeName == PlayerPrefs.GetString("FirstPlayerColor")))
                {
                    this.humanWon = true;
                }
                if (!this.deathMatch)
                {
                    // Outside death match with two humans, either player's colour winning counts
                    // as a human win.
                    if (((PlayerPrefs.GetInt("Humans") == 1) && (winningBike.bikeName == PlayerPrefs.GetString("FirstPlayerColor"))) || (((PlayerPrefs.GetInt("Humans") == 2) && ((winningBike.bikeName == PlayerPrefs.GetString("FirstPlayerColor")) || (winningBike.bikeName == PlayerPrefs.GetString("SecondPlayerColor"))))))
                    {
                        this.humanWon = true;
                    }
                }
            }
        }
        GameObject[] scoreManagerObjects = GameObject.FindGameObjectsWithTag("Score Manager");
        foreach (GameObject scoreManagerObject in scoreManagerObjects)
        {
            ScoreManager scoreManager = scoreManagerObject.GetComponent("ScoreManager") as ScoreManager;
            scoreManager.GameIsOver();
        }
        // In death match the result sound comes from DeathMatchGameOver instead. That coroutine
        // may already have run from Update when noHumans was set, and its own guard stops it from
        // running a second time.
        if (this.deathMatch)
        {
            base.StartCoroutine(this.DeathMatchGameOver());
        }
        else if (this.haveWinner)
        {
            Debug.Log("Winner announcement changed");
            if (this.humanWon)
            {
                this.audio.PlayOneShot(this.winSound);
            }
            else
            {
                this.audio.PlayOneShot(this.loseSound);
                Debug.Log("Playing lose sound from GameOverEvent()");
            }
        }
        else
        {
            this.audio.PlayOneShot(this.loseSound);
            Debug.Log("Playing lose sound from GameOverEvent()");
        }
        // WaitForSeconds runs on scaled time, so slow motion stretches this delay and pause holds
        // it.
        yield return new WaitForSeconds(this.endGamePowerDownDelay);
        this.PowerDownBikes();
    }

    /// <summary>
    /// Runs once per round. A win advances CurrentLevel, and after level 5 the normal buttons are
    /// replaced by WinButton. A loss with attempts left offers a retry and uses up one attempt, and
    /// a loss at zero attempts books the score and shows ButtonOfShame.
    /// </summary>
    private IEnumerator DeathMatchGameOver()
    {
        if (this.deathMatchGameOver)
        {
            yield break;
        }
        this.deathMatchGameOver = true;
        if (this.humanWon)
        {
            this.AdjustDeathMatchScore();
            if (this.currentLevel == 5)
            {
                this.overrideStandardButtons = true;
            }
            else
            {
                this.versatileButtonString = "Next Level";
            }
            // Only the stored value changes. currentLevel itself is read again from PlayerPrefs in
            // the next scene's Start.
            PlayerPrefs.SetInt("CurrentLevel", this.currentLevel + 1);
        }
        else if (this.attemptsLeft == 0)
        {
            this.AdjustDeathMatchScore();
            PlayerPrefs.SetInt("AttemptsLeft", this.attemptsLeft - 1);
            this.overrideStandardButtons = true;
        }
        else
        {
            // The label shows the count before it is lowered. With attemptsLeft 2, the button
            // reads "Retry (2)" and 1 is stored for the next round.
            this.versatileButtonString = "Retry (" + this.attemptsLeft + ")";
            PlayerPrefs.SetInt("AttemptsLeft", this.attemptsLeft - 1);
        }
        yield return new WaitForSeconds(this.endGameDelay);
        if (this.overrideStandardButtons)
        {
            this.specialButtonsActive = true;
        }
        // The attemptsLeft field is never lowered here, so a final loss (attemptsLeft == 0) always
        // plays altLoseSound.
        if (this.humanWon)
        {
            this.audio.PlayOneShot(this.winSound);
        }
        else if (this.attemptsLeft != 0)
        {
            this.audio.PlayOneShot(this.loseSound);
        }
        else
        {
            this.audio.PlayOneShot(this.altLoseSound);
        }
    }

    /// <summary>
    /// The default rectangle sits just above the button bar. In a two-human game a second-player
    /// win is drawn just below it instead, and nothing is drawn while paused.
    /// </summary>
    private void OutcomeScreen()
    {
        Rect position = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 128);
        Texture2D outcomeTexture;
        if (this.humanWon)
        {
            outcomeTexture = this.winTexture;
            if (PlayerPrefs.GetInt("Humans") == 2)
            {
                if (this.winner == PlayerPrefs.GetString("FirstPlayerColor"))
                {
                    position = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 128);
                }
                else
                {
                    position = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 + 20, 512, 128);
                }
            }
        }
        else
        {
            outcomeTexture = this.looseTexture;
        }
        if (((PlayerPrefs.GetInt("Humans") == 1) || this.humanWon) && !this.pause)
        {
            UnityEngine.GUI.DrawTexture(position, this.backgroundTexture);
            UnityEngine.GUI.DrawTexture(position, outcomeTexture);
        }
    }

    private void CheckBikesLeft()
    {
        // "Player"-tagged objects are treated as the bikes still in the round, and their count
        // drives the game-over check in Update.
        this.playersLeft = GameObject.FindGameObjectsWithTag("Player");
        boolColorMap = new Hash() { { playerOneString, false }, { playerTwoString, false }, { playerThreeString, false }, { playerFourString, false } };
        foreach (GameObject player in this.playersLeft)
        {
            // bikeName is read through runtime property lookup, and a name outside the four
            // colours adds a new key instead of failing.
            boolColorMap[Boo.Lang.Runtime.RuntimeServices.GetProperty(player.GetComponent("BikeScript"), "bikeName")] = true;
        }
        this.humansLeft = GameObject.FindGameObjectsWithTag("Human");
        // The first time a two-human game is down to one "Human", that human's AudioListener is
        // enabled and the "Death Human" one disabled. Clearing switchAudio keeps this from running
        // again.
        if (this.switchAudio && ((GameObject[]) this.humansLeft).Length == 1)
        {
            ((AudioListener) ((GameObject[]) this.humansLeft)[0].GetComponent(typeof(AudioListener))).enabled = true;
            ((AudioListener) GameObject.FindWithTag("Death Human").GetComponent(typeof(AudioListener))).enabled = false;
            this.switchAudio = false;
        }
    }

    /// <summary>
    /// Returns the shared static map itself. A caller holding the result keeps that frame's
    /// instance, because CheckBikesLeft assigns a fresh map every frame.
    /// </summary>
    public virtual Hash ColorsLeft()
    {
        return boolColorMap;
    }

    private void PowerDownBikes()
    {
        // The guard ensures PowerDown is sent only once, even if GameOverEvent reaches this point
        // again.
        if (!this.bikesPoweredDown)
        {
            this.bikesPoweredDown = true;
            this.playersLeft = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject player in this.playersLeft)
            {
                ((BikeScript) player.GetComponent("BikeScript")).PowerDown();
            }
        }
    }

    /// <summary>
    /// Only enabled ScoreManagers are returned. BikeCrashed relies on this so that disabled
    /// managers ignore crashes.
    /// </summary>
    private UnityScript.Lang.Array ActiveScoreManagers()
    {
        object[] scoreManagers = (object[]) UnityEngine.Object.FindObjectsOfType(typeof(ScoreManager));
        UnityScript.Lang.Array activeManagers = new UnityScript.Lang.Array();
        activeManagers.Clear();
        foreach (object manager in scoreManagers)
        {
            if (((Behaviour) ((Component) manager).GetComponent("ScoreManager")).enabled)
            {
                activeManagers.Add(manager);
            }
        }
        return activeManagers;
    }

    /// <summary>
    /// Returns every ScoreManager, enabled or not. AdjustDeathMatchScore reads whichever one comes
    /// first.
    /// </summary>
    private UnityScript.Lang.Array ScoreManagers()
    {
        object[] scoreManagers = (object[]) UnityEngine.Object.FindObjectsOfType(typeof(ScoreManager));
        return (UnityScript.Lang.Array) Boo.Lang.Runtime.RuntimeServices.Coerce(scoreManagers, typeof(UnityScript.Lang.Array));
    }

    /// <summary>
    /// Returns the average position of the bikes found by the last CheckBikesLeft, or the zero
    /// vector when none are left. Bikes at (0,0,0) and (4,0,2) give (2,0,1).
    /// </summary>
    public virtual Vector3 CenterOfAttention()
    {
        Vector3 center;
        center = new Vector3();
        if (this.playersLeft.Length != 0)
        {
            foreach (GameObject player in this.playersLeft)
            {
                center += player.transform.position;
            }
            center *= 1 / ((float) this.playersLeft.Length);
        }
        return center;
    }

    /// <summary>
    /// The later steps override the earlier ones: slow motion or normal speed is chosen first, fast
    /// forward then multiplies it, and pause forces 0. For example, 0.3 with fast forward on gives
    /// 0.3 * 2.5 = 0.75.
    /// </summary>
    private void SetTimeScale()
    {
        if (this.sloMoTimeRemaining > 0)
        {
            Time.timeScale = this.sloMoFactor;
            // Time.deltaTime is already scaled, so a 1.1 s slow motion at 0.3 lasts roughly 3.7
            // real seconds, and the countdown stops while paused.
            this.sloMoTimeRemaining -= Time.deltaTime;
        }
        else
        {
            Time.timeScale = 1;
            this.sloMoTimeRemaining = 0;
        }
        if (this.fastForward)
        {
            Time.timeScale *= this.fastForwardFactor;
        }
        if (this.pause)
        {
            Time.timeScale = 0;
        }
    }

    private void MenuButton()
    {
        if (!this.overrideStandardButtons)
        {
            UnityEngine.GUI.skin = this.guiSkin;
            // This writes to the shared skin's button style, so the size stays in effect for later
            // buttons until VersatileButton sets 20.
            UnityEngine.GUI.skin.button.fontSize = 24;
            UnityEngine.GUI.skin.button.normal.background = this.leftButton;
            if (UnityEngine.GUI.Button(this.menuRect, "Menu"))
            {
                this.LoadMenu();
            }
        }
    }

    private void VersatileButton()
    {
        if (!this.overrideStandardButtons)
        {
            UnityEngine.GUI.skin = this.guiSkin;
            UnityEngine.GUI.skin.button.fontSize = 20;
            UnityEngine.GUI.skin.button.normal.background = this.rightButton;
            if (UnityEngine.GUI.Button((Rect) this.versatileRect, this.versatileButtonString))
            {
                // Restart, Next Level and Retry all load the same scene. What differs is the
                // CurrentLevel and AttemptsLeft values DeathMatchGameOver stored beforehand.
                Application.LoadLevel(1);
            }
        }
    }

    private void ButtonOfShame()
    {
        if (this.specialButtonsActive)
        {
            UnityEngine.GUI.skin = this.guiSkin;
            UnityEngine.GUI.skin.button.normal.background = this.standardButton;
            // The skin's current font size is kept so it can be put back after the button is
            // clicked.
            int fontSize = UnityEngine.GUI.skin.button.fontSize;
            Rect position = new Rect(UnityEngine.Screen.width / 2 - 85, UnityEngine.Screen.height / 2 - 21, 170, 42);
            Rect textArea = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 128);
            Rect backgroundArea = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 170);
            UnityEngine.GUI.DrawTexture(backgroundArea, this.backgroundTexture);
            UnityEngine.GUI.DrawTexture(textArea, this.looseTexture);
            if (UnityEngine.GUI.Button(position, "You Lost"))
            {
                this.LoadMenu();
                UnityEngine.GUI.skin.button.fontSize = fontSize;
            }
        }
    }

    private void WinButton()
    {
        if (this.specialButtonsActive)
        {
            UnityEngine.GUI.skin = this.guiSkin;
            UnityEngine.GUI.skin.button.normal.background = this.standardButton;
            int fontSize = UnityEngine.GUI.skin.button.fontSize;
            Rect position = new Rect(UnityEngine.Screen.width / 2 - 85, UnityEngine.Screen.height / 2 - 21, 170, 42);
            Rect textArea = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 128);
            Rect backgroundArea = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 170);
            UnityEngine.GUI.DrawTexture(backgroundArea, this.backgroundTexture);
            UnityEngine.GUI.DrawTexture(textArea, this.winTexture);
            if (UnityEngine.GUI.Button(position, "You Win"))
            {
                this.LoadMenu();
                UnityEngine.GUI.skin.button.fontSize = fontSize;
            }
        }
    }

    private void LoadMenu()
    {
        // The music player is destroyed before scene 0 loads, so it does not carry into the menu.
        UnityEngine.Object.Destroy(GameObject.FindWithTag("Music Player"));
        Application.LoadLevel(0);
    }

    public virtual void OnGUI()
    {
        // The menu bar appears on game over, when no human is left, or on pause. In death match
        // the outcome picture comes from WinButton or ButtonOfShame instead of OutcomeScreen.
        if (this.gameOver || this.noHumans || this.pause)
        {
            UnityEngine.GUI.skin = this.guiSkin;
            if (!this.overrideStandardButtons)
            {
                UnityEngine.GUI.DrawTexture(new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 21, 512, 42), this.backgroundTexture);
            }
            this.MenuButton();
            this.VersatileButton();
            if ((this.haveWinner || this.noHumans) && !this.deathMatch)
            {
                this.OutcomeScreen();
            }
        }
        if (PlayerPrefs.GetInt("Humans") == 2)
        {
            this.DisplayCrashMessage();
        }
        // While paused, the pause panel takes the place of the end-of-game win/lose panels.
        if (this.pause)
        {
            this.PauseMenu();
        }
        else
        {
            if (this.overrideStandardButtons && this.humanWon)
            {
                this.WinButton();
            }
            if (this.overrideStandardButtons && !this.humanWon)
            {
                this.ButtonOfShame();
            }
        }
    }

    /// <summary>
    /// Draws a loss message for each "Death Human" camera, except the winner's own. The first
    /// player's message goes above centre and any other below it, faded by the camera's
    /// FadingAlpha.
    /// </summary>
    private void DisplayCrashMessage()
    {
        GameObject[] deathHumans = GameObject.FindGameObjectsWithTag("Death Human");
        foreach (GameObject deathHuman in deathHumans)
        {
            object targetName = Boo.Lang.Runtime.RuntimeServices.Invoke(deathHuman.GetComponent("CameraScript"), "TargetName", new object[0]);
            if (!this.haveWinner || !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(targetName, this.winner))
            {
                Rect position;
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(targetName, PlayerPrefs.GetString("FirstPlayerColor")))
                {
                    position = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 128);
                }
                else
                {
                    position = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 + 20, 512, 128);
                }
                Texture2D messageTexture = this.looseTexture;
                object fadingAlpha = Boo.Lang.Runtime.RuntimeServices.Invoke(deathHuman.GetComponent("CameraScript"), "FadingAlpha", new object[0]);
                UnityEngine.GUI.color = new Color(UnityEngine.GUI.color.r, UnityEngine.GUI.color.g, UnityEngine.GUI.color.b, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(fadingAlpha));
                if (!this.pause)
                {
                    UnityEngine.GUI.DrawTexture(position, this.backgroundTexture);
                    UnityEngine.GUI.DrawTexture(position, messageTexture);
                }
                // Alpha is put back to 1 so the GUI drawn after this is not left faded.
                UnityEngine.GUI.color = new Color(UnityEngine.GUI.color.r, UnityEngine.GUI.color.g, UnityEngine.GUI.color.b, 1);
            }
        }
    }

    private void PauseMenu()
    {
        // While the win or lose panel replaces the standard buttons, pause is cancelled at once
        // and no pause panel is drawn.
        if (this.overrideStandardButtons)
        {
            this.pause = false;
        }
        else
        {
            UnityEngine.GUI.skin = this.guiSkin;
            UnityEngine.GUI.skin.button.normal.background = this.standardButton;
            Rect position = new Rect(UnityEngine.Screen.width / 2 - 256, UnityEngine.Screen.height / 2 - 128 - 20, 512, 128);
            UnityEngine.GUI.DrawTexture(position, this.backgroundTexture);
            UnityEngine.GUI.DrawTexture(position, this.pauseTexture);
            if (UnityEngine.GUI.Button(this.resumeButton, "Resume"))
            {
                this.pause = false;
            }
        }
    }

    public virtual void HumanCrashed()
    {
        // Each human crash restarts the full slow-motion time rather than adding to what remains.
        this.sloMoTimeRemaining = this.sloMoTime;
    }

    /// <summary>
    /// Adds one manager's final score to the running SessionScore and raises DeathmatchHighscore
    /// when the session total beats it. With a session of 1200, a final score of 300 and a
    /// highscore of 1400, both become 1500.
    /// </summary>
    private void AdjustDeathMatchScore()
    {
        UnityScript.Lang.Array managers = this.ScoreManagers();
        float finalScore = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(((ScoreManager) ((Component) managers[0]).GetComponent("ScoreManager")).FinalScore());
        float sessionScore = PlayerPrefs.GetFloat("SessionScore");
        PlayerPrefs.SetFloat("SessionScore", finalScore + sessionScore);
        float highscore = PlayerPrefs.HasKey("DeathmatchHighscore") ? PlayerPrefs.GetFloat("DeathmatchHighscore") : 0f;
        if (PlayerPrefs.GetFloat("SessionScore") > highscore)
        {
            PlayerPrefs.SetFloat("DeathmatchHighscore", PlayerPrefs.GetFloat("SessionScore"));
        }
    }

    public virtual void BikeCrashed(BikeScript bikeScript)
    {
        // Each enabled manager whose target is the crashed bike gets SelfCrashed. Every other one
        // runs OponentCrashed as a coroutine on its own object.
        foreach (object manager in this.ActiveScoreManagers())
        {
            ScoreManager scoreManager = ((Component) manager).GetComponent("ScoreManager") as ScoreManager;
            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(bikeScript, scoreManager.target))
            {
                scoreManager.StartCoroutine(scoreManager.OponentCrashed());
            }
            else
            {
                scoreManager.SelfCrashed();
            }
        }
    }
}
