/*
 * Drives the game's main menu with Unity's immediate-mode GUI. Start repairs the stored
 * PlayerPrefs settings, writes the base vehicle values, sizes the main buttons and lays out the
 * fixed rectangles. OnGUI then draws either the settings, credits or how-to-play overlay, or the
 * main screen with the quick-play and tournament columns, the speed selector and the footer
 * buttons. Update writes the speed and the audio toggles back to PlayerPrefs every frame. Tooltip
 * strings serve as control IDs for the hover sound and the hover texture on the speed toggles.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NewMenu : MonoBehaviour {
	/// <summary>
	/// Pixel sizes used by the layout rectangles below; changing them moves the stacked controls,
	/// because each y offset adds these heights.
	/// </summary>
	public float largeButtonWidth = 300;
	public float largeButtonHeight = 62;
	public float mediumButtonWidth = 300;
	public float mediumButtonHeight = 42;
	public float smallButtonWidth = 200;
	public float smallButtonHeight = 32;
	public float headingWidth = 512;
	public float headingHeight = 68;
	/// <summary>
	/// Set in Start to a quarter of the screen width; the height is a fifth of that, so a
	/// 1280-pixel screen gives 320 by 64. Only the height feeds the speed row and overlay layouts.
	/// </summary>
	public float mainButtonWidth;
	float mainButtonHeight;
	/// <summary>
	/// Basic vertical spacing unit; for example onePlayerButton sits at y = 9*15 + 68 = 203 with
	/// the defaults.
	/// </summary>
	public float halfButtonGap = 15;
	
	public GUISkin guiSkin;
	
	/// <summary>
	/// Speed index 0 to 4, loaded from the "Speed" key in Start and written back on every Update.
	/// </summary>
	int selectedSpeedSetting;
	
	/// <summary>
	/// Copied into PlayerPrefs by InitializeBaseValues on every Start, so inspector values always
	/// replace stored ones.
	/// </summary>
	public float baseMaximumSpeed = 55.5f;
	public float baseAcceleration = 3.8f;
	public float baseWallBonusDistance = 3.5f;
	public float baseWallBonusAcceleration = 4.5f;
	public float baseJumpSpeed = 27.2f;
	
	/// <summary>
	/// Decided once in Start; it controls whether the Continue button is drawn.
	/// </summary>
	bool canContinue;
	
	public Rect quickPlayLabel;
	public Rect quickPlayScore;
	public Rect onePlayerButton;
	public Rect twoPlayerButton;
	public Rect tournamentLabel;
	public Rect tournamentScore;
	public Rect newButton;
	public Rect continueButton;
	public Rect speedLabel;
	public Rect creditsButton;
	public Rect howtoplayButton;
	public Rect settingsButton;
	
	public AudioClip hoverSound;
	public AudioClip selectSound;
	public AudioClip enterSound;
	
	public float currentSSBRelativeSize = 0; 
	public float deploySSBSpeed = 7.5f;
	
	public static string[] speedSettings = new string[] { "1", "2", "3", "4", "5" };
	
	/// <summary>
	/// Hover tracking: lastTooltip holds the tooltip of the control under the mouse and is read by
	/// SpeedMenu for hover textures; tooltipEmpty delays clearing it by one GUI call.
	/// </summary>
	bool tooltipEmpty = true;
	float timeOfLastHover = 0;
	string lastTooltip = "";
	
	/// <summary>
	/// Index clicked in SpeedMenu during the current GUI call; it differs from selectedSpeedSetting
	/// only in the call where a new toggle was pressed.
	/// </summary>
	public int temporarySpeedSelection;
	
	public Texture2D toggleOff;
	public Texture2D toggleHover;
	public Texture2D toggleOn;
	
	public GUISkin speedGUI;
	
	/// <summary>
	/// Overlay flags: while any of them is true, OnGUI draws only the overlays and skips the main
	/// screen.
	/// </summary>
	bool settingsMenu = false;
	
	bool musicOn;
	bool soundsOn;
	bool screamsOn;
	
	bool creditsMenu = false;
	
	public Texture2D lineTexture;
	
	bool howtoplayMenu;
	
	/// <summary>
	/// Selected how-to-play tab, 0 to 2; it is public, so the inspector value decides the first tab
	/// shown.
	/// </summary>
	public int page;
	public Texture2D normalTexture;
	public Texture2D activeTexture;
	
	
	/// <summary>
	/// Places the two columns centred at 25% and 75% of the width, each stacking heading, score box
	/// and two buttons. The three footer buttons are centred at 1/6, 1/2 and 5/6 of the width,
	/// bottom-aligned with a half-gap margin. With width 1280 and headingWidth 512, quickPlayLabel
	/// x = 960 - 256 = 704. It runs once, so a later resolution change is not reflected.
	/// </summary>
	private void InitializeButtonRectangles() {
		quickPlayLabel = new Rect((0.75f*Screen.width) - 0.5f*headingWidth, 4*halfButtonGap, headingWidth, headingHeight);
		quickPlayScore = new Rect((0.75f*Screen.width) - 0.5f*headingWidth, 4.5f*halfButtonGap + headingHeight, headingWidth, 3*halfButtonGap);
		onePlayerButton = new Rect((0.75f*Screen.width) - 0.5f*mediumButtonWidth, 9*halfButtonGap + headingHeight, mediumButtonWidth, mediumButtonHeight);
		twoPlayerButton = new Rect((0.75f*Screen.width) - 0.5f*mediumButtonWidth, 11*halfButtonGap + headingHeight + mediumButtonHeight, mediumButtonWidth, mediumButtonHeight);
		
		tournamentLabel = new Rect((0.25f*Screen.width) - 0.5f*headingWidth, 4*halfButtonGap, headingWidth, headingHeight);
		tournamentScore = new Rect((0.25f*Screen.width) - 0.5f*headingWidth, 4.5f*halfButtonGap + headingHeight, headingWidth, 3*halfButtonGap);
		newButton = new Rect((0.25f*Screen.width) - 0.5f*mediumButtonWidth, 9*halfButtonGap + headingHeight, mediumButtonWidth, mediumButtonHeight);
		continueButton = new Rect((0.25f*Screen.width) - 0.5f*mediumButtonWidth, 11*halfButtonGap + headingHeight + mediumButtonHeight, mediumButtonWidth, mediumButtonHeight);
		
		settingsButton = new Rect((Screen.width * 0.16666667f)-smallButtonWidth*0.5f, Screen.height-smallButtonHeight-0.5f*halfButtonGap, smallButtonWidth, smallButtonHeight);
		creditsButton = new Rect((Screen.width * 0.50000f)-smallButtonWidth*0.5f, Screen.height-smallButtonHeight-0.5f*halfButtonGap, smallButtonWidth, smallButtonHeight);
		howtoplayButton = new Rect((Screen.width * 0.8333333f)-smallButtonWidth*0.5f, Screen.height-smallButtonHeight-0.5f*halfButtonGap, smallButtonWidth, smallButtonHeight);
	}
	
	/// <summary>
	/// Repairs each key on its own. Speed outside 0..4 becomes 2, AttemptsLeft above 3 becomes -1
	/// (lower values are kept), CurrentLevel outside 1..5 becomes 1, and the three audio flags
	/// become 1 unless they are exactly 0 or 1.
	/// </summary>
	private void SetDefaultValues() {
		if(!PlayerPrefs.HasKey("Speed") || PlayerPrefs.GetInt("Speed")<0 || PlayerPrefs.GetInt("Speed")>4)
			PlayerPrefs.SetInt("Speed", 2);
		if(!PlayerPrefs.HasKey("AttemptsLeft") || PlayerPrefs.GetInt("AttemptsLeft")>3)
			PlayerPrefs.SetInt("AttemptsLeft", -1);
		if(!PlayerPrefs.HasKey("CurrentLevel") || PlayerPrefs.GetInt("CurrentLevel")>5 || PlayerPrefs.GetInt("CurrentLevel")<1)
			PlayerPrefs.SetInt("CurrentLevel", 1);
		if(!PlayerPrefs.HasKey("Sounds") || (PlayerPrefs.GetInt("Sounds")!=0 && PlayerPrefs.GetInt("Sounds")!=1))
			PlayerPrefs.SetInt("Sounds", 1);
		if(!PlayerPrefs.HasKey("Screams") || (PlayerPrefs.GetInt("Screams")!=0 && PlayerPrefs.GetInt("Screams")!=1))
			PlayerPrefs.SetInt("Screams", 1);
		if(!PlayerPrefs.HasKey("Music") || (PlayerPrefs.GetInt("Music")!=0 && PlayerPrefs.GetInt("Music")!=1))
			PlayerPrefs.SetInt("Music", 1);
	}
	
	// Use this for initialization
	public void Start () {
		// When the marker key is missing, every stored value, high scores included, is wiped once
		// and the marker is set so later runs keep their data. This must come before
		// SetDefaultValues, which then refills the emptied store.
		if(!PlayerPrefs.HasKey("FirstRunCheck_1"))
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("FirstRunCheck_1", 1);
		}
		
		SetDefaultValues();
		
		temporarySpeedSelection = -1;
		
		// Overwrites the stored physics values with the inspector values each time the menu
		// starts.
		InitializeBaseValues();
		
		// Computed here so that SpeedMenu and the overlays have a height before the first OnGUI
		// call.
		mainButtonWidth = Screen.width * 0.25f;
		mainButtonHeight = 0.2f * mainButtonWidth;
		currentSSBRelativeSize = 0;
		
		
		InitializeButtonRectangles();
		
		// Already limited to 0..4 by SetDefaultValues, so it always matches one of the five
		// toggles.
		selectedSpeedSetting = PlayerPrefs.GetInt("Speed");
		temporarySpeedSelection = selectedSpeedSetting;
		
		Debug.Log("Speed: "+selectedSpeedSetting);
		
		int attemptsLeft = PlayerPrefs.GetInt("AttemptsLeft");
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel");
		
		// Any nonzero value counts as on; after SetDefaultValues, stored values are only 0 or 1.
		if(PlayerPrefs.GetInt("Sounds")!=0) soundsOn = true;
		else soundsOn = false;
		if(PlayerPrefs.GetInt("Screams")!=0) screamsOn = true;
		else screamsOn = false;
		if(PlayerPrefs.GetInt("Music")!=0) musicOn = true;
		else musicOn = false;
		
		// After SetDefaultValues, CurrentLevel is at most 5, so in practice this depends on
		// AttemptsLeft. The default -1 hides Continue, while 0 to 3 shows it.
		if(attemptsLeft>=0 && currentLevel<=5)
		{
			canContinue=true;
		}
		else canContinue=false;
		
	}
	
	void InitializeBaseValues() {
		PlayerPrefs.SetFloat("MaximumSpeed", baseMaximumSpeed);
		PlayerPrefs.SetFloat("Acceleration", baseAcceleration);
		PlayerPrefs.SetFloat("WallBonusDistance", baseWallBonusDistance);
		PlayerPrefs.SetFloat("WallBonusAcceleration", baseWallBonusAcceleration);
		PlayerPrefs.SetFloat("JumpSpeed", baseJumpSpeed);
	}
	
	// Update is called once per frame
	public void Update () {
		// Persisted every frame, so a speed click is stored on the next Update without further
		// calls.
		PlayerPrefs.SetInt("Speed", selectedSpeedSetting);
		
		// Turning sound off also forces music and screams off. Their toggles snap back on the next
		// frame while sound is off, and they stay off when sound returns until toggled again.
		if(!soundsOn) {
			musicOn = false;
			screamsOn = false;
		}
		
		
		if(soundsOn) PlayerPrefs.SetInt("Sounds", 1);
		else PlayerPrefs.SetInt("Sounds", 0);
		if(screamsOn) PlayerPrefs.SetInt("Screams", 1);
		else PlayerPrefs.SetInt("Screams", 0);
		if(musicOn) PlayerPrefs.SetInt("Music", 1);
		else PlayerPrefs.SetInt("Music", 0);
	}
	
	/// <summary>
	/// Starts a fresh tournament: three attempts, level 1, zero session score and one human player.
	/// </summary>
	void LoadTournamentSettings() {
		PlayerPrefs.SetInt("AttemptsLeft", 3);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetFloat("SessionScore", 0);
		PlayerPrefs.SetInt("Humans", 1);
	}

	/// <summary>
	/// Unity calls this for each GUI event, possibly several times per frame, so all layout and
	/// input are rebuilt on every call. The hover-sound block at the end runs after whichever
	/// screen was drawn.
	/// </summary>
	public void OnGUI() {
		GUI.skin = guiSkin;
		
		if(settingsMenu || creditsMenu || howtoplayMenu)
		{
			if(settingsMenu) SettingsMenu();
			if(creditsMenu) CreditsMenu();
			if(howtoplayMenu) HowToPlayMenu();
		}
		else
		{
			// A new coroutine is started on each call. The GUI code runs at once up to the first
			// yield, which is reached only after a button click, so without a click each coroutine
			// finishes inside this call.
			StartCoroutine(QuickPlayMenu());
			StartCoroutine(TournamentMenu());
			SpeedMenu();
			AdditionalMenus();
		}
		
		///// Button Sound Code
		if(GUI.tooltip != string.Empty) {
			if(lastTooltip != GUI.tooltip) {
				timeOfLastHover = Time.time;
				
				if(!audio.isPlaying)
					audio.PlayOneShot(hoverSound);
			}
			
			// lastTooltip is cleared only after two calls in a row with an empty tooltip; a single
			// empty call neither clears it nor retriggers the hover sound.
			lastTooltip = GUI.tooltip;
			tooltipEmpty = false;
		}
		else if(tooltipEmpty)
			lastTooltip = "";
		else
			tooltipEmpty = true;
	}
	
	/// <summary>
	/// Sets font sizes on the shared skin, and these carry over to later controls. A click plays
	/// the source's default clip, marks a non-tournament game with one or two humans, waits for the
	/// clip to end, then loads scene index 2.
	/// </summary>
	IEnumerator QuickPlayMenu() {
		GUI.skin.label.fontSize = 36;
		GUI.skin.box.fontSize = 14;
		GUI.skin.button.fontSize = 24;
		
		GUI.Label(quickPlayLabel, "Quick Play");
		// The yellow box text is set on the shared skin and not restored here, so the tournament
		// score box drawn afterwards shows it as well.
		GUI.skin.box.normal.textColor = new Color(1, 1, 0);
		// "#,0" rounds to whole numbers with group separators, so 12345.6 is shown as 12,346 in a
		// comma culture.
		GUI.Box(quickPlayScore, "Top Score: " + (PlayerPrefs.GetFloat("HighScore")).ToString("#,0"));
		if(GUI.Button(onePlayerButton, new GUIContent("One Player", "Button One Player"))) {
			audio.Play();
			
			PlayerPrefs.SetInt("DeathMatch", 0);
			PlayerPrefs.SetInt("Humans", 1);
			
			Debug.Log(audio.isPlaying);
			
			// Yields one frame at a time until the clip ends; if nothing is playing, the scene
			// loads right away.
			while(audio.isPlaying)
				yield return null;
			
			Application.LoadLevel(2);
			yield break;
		}
		if(GUI.Button(twoPlayerButton, new GUIContent("Two Players", "Button Two Player"))) {
			audio.Play();
			
			PlayerPrefs.SetInt("DeathMatch", 0);
			PlayerPrefs.SetInt("Humans", 2);
			
			Debug.Log(audio.isPlaying);
			
			while(audio.isPlaying)
				yield return null;
			
			Application.LoadLevel(2);
		}
	}
	
	/// <summary>
	/// New Game resets the tournament values through LoadTournamentSettings and loads scene 2.
	/// Continue keeps the stored attempts and level, forces one human and loads scene 1.
	/// </summary>
	IEnumerator TournamentMenu() {
		GUI.skin.label.fontSize = 36;
		GUI.skin.box.fontSize = 14;
		GUI.skin.button.fontSize = 24;
		
		GUI.Label(tournamentLabel, "Tournament");
		GUI.Box(tournamentScore, "Top Score: " + (PlayerPrefs.GetFloat("DeathmatchHighscore")).ToString("#,0"));
		if(GUI.Button(newButton, new GUIContent("New Game", "Button New"))) {
			audio.Play();
			
			PlayerPrefs.SetInt("DeathMatch", 1);
			LoadTournamentSettings();
			
			while(audio.isPlaying)
				yield return null;
			
			Application.LoadLevel(2);
			yield break;
		}
		// Continue is drawn only when Start found AttemptsLeft of 0 or more.
		if(canContinue) {
			if(GUI.Button(continueButton, new GUIContent("Continue", "Button Continue"))) {
				audio.Play();
				
				PlayerPrefs.SetInt("DeathMatch", 1);
				PlayerPrefs.SetInt("Humans", 1);
				
				while(audio.isPlaying)
					yield return null;
				
				Application.LoadLevel(1);
			}
		}
	}
	
	/// <summary>
	/// Draws five toggle buttons as textures. Offsets of -1/3, -1/6, 0, +1/6 and +1/3 of
	/// largeButtonWidth from the 75% column give -100, -50, 0, 50 and 100 pixels with the default
	/// width of 300. Each clickable button sits 19 pixels left of its numbered box, which is drawn
	/// 2 pixels higher.
	/// </summary>
	void SpeedMenu() {
		// Switches to the speed skin; AdditionalMenus switches back to guiSkin.
		GUI.skin = speedGUI;
		
		// Uses mainButtonHeight from Start; with height 64, y = 165 + 224 = 389.
		speedLabel = new Rect((0.75f*Screen.width) - 0.5f*largeButtonWidth, 11*halfButtonGap + 3.5f*mainButtonHeight, largeButtonWidth, largeButtonHeight);
		
		
		Rect speed1Label = new Rect((0.75f*Screen.width) - 0.33333f*largeButtonWidth-19, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight, 32,32);
		Rect speed1Box = new Rect((0.75f*Screen.width) - 0.33333f*largeButtonWidth, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight -2, 32,32);
		GUIContent speed1Button;
		
		// Selected wins over hover; the hover state comes from lastTooltip, as set by the previous
		// GUI call.
		if(selectedSpeedSetting==0)
			speed1Button = new GUIContent(toggleOn, "Speed1");
		else if(lastTooltip=="Speed1")
			speed1Button = new GUIContent(toggleHover, "Speed1");
		else
			speed1Button = new GUIContent(toggleOff, "Speed1"); 
		
		
		Rect speed2Label = new Rect((0.75f*Screen.width) - 0.16666f*largeButtonWidth-19, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight, 32,32);
		Rect speed2Box = new Rect((0.75f*Screen.width) - 0.16666f*largeButtonWidth, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight -2, 32,32);
		GUIContent speed2Button;
		if(selectedSpeedSetting==1)
			speed2Button = new GUIContent(toggleOn, "Speed2");
		else if(lastTooltip=="Speed2")
			speed2Button = new GUIContent(toggleHover, "Speed2");
		else
			speed2Button = new GUIContent(toggleOff, "Speed2"); 
		
		Rect speed3Label = new Rect((0.75f*Screen.width) - 19, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight, 32,32);
		Rect speed3Box = new Rect((0.75f*Screen.width), 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight -2, 32,32);
		GUIContent speed3Button;
		if(selectedSpeedSetting==2)
			speed3Button = new GUIContent(toggleOn, "Speed3");
		else if(lastTooltip=="Speed3")
			speed3Button = new GUIContent(toggleHover, "Speed3");
		else
			speed3Button = new GUIContent(toggleOff, "Speed3"); 
		
		Rect speed4Label = new Rect((0.75f*Screen.width) + 0.16666f*largeButtonWidth-19, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight, 32,32);
		Rect speed4Box = new Rect((0.75f*Screen.width) + 0.16666f*largeButtonWidth, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight -2, 32,32);
		GUIContent speed4Button;
		if(selectedSpeedSetting==3)
			speed4Button = new GUIContent(toggleOn, "Speed4");
		else if(lastTooltip=="Speed4")
			speed4Button = new GUIContent(toggleHover, "Speed4");
		else
			speed4Button = new GUIContent(toggleOff, "Speed4"); 
		
		Rect speed5Label = new Rect((0.75f*Screen.width) + 0.33333f*largeButtonWidth-19, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight, 32,32);
		Rect speed5Box = new Rect((0.75f*Screen.width) + 0.33333f*largeButtonWidth, 11*halfButtonGap + 3.5f*mainButtonHeight + 0.5f*largeButtonHeight -2, 32,32);
		GUIContent speed5Button;
		if(selectedSpeedSetting==4)
			speed5Button = new GUIContent(toggleOn, "Speed5");
		else if(lastTooltip=="Speed5")
			speed5Button = new GUIContent(toggleHover, "Speed5");
		else
			speed5Button = new GUIContent(toggleOff, "Speed5"); 
		
		
		
		GUI.skin.label.fontSize = 24;
		GUI.Label(speedLabel, "Speed");
		
		GUI.skin.box.fontSize = 18;
		GUI.Box(speed1Box, "1");
		GUI.Box(speed2Box, "2");
		GUI.Box(speed3Box, "3");
		GUI.Box(speed4Box, "4");
		GUI.Box(speed5Box, "5");
		
		
		if(GUI.Button(speed1Label, speed1Button))
			temporarySpeedSelection = 0;
		if(GUI.Button(speed2Label, speed2Button))
			temporarySpeedSelection = 1;
		if(GUI.Button(speed3Label, speed3Button))
			temporarySpeedSelection = 2;
		if(GUI.Button(speed4Label, speed4Button))
			temporarySpeedSelection = 3;
		if(GUI.Button(speed5Label, speed5Button))
			temporarySpeedSelection = 4;
		
		// The select sound plays only when the click changes the choice; clicking the current
		// speed is silent.
		if(temporarySpeedSelection != selectedSpeedSetting)
			audio.PlayOneShot(selectSound);
		
		// Commits the click, so the toggle textures update on the next GUI call.
		selectedSpeedSetting = temporarySpeedSelection;
	}
	
	/// <summary>
	/// Each footer button opens one overlay. Button alignment is reset to MiddleCenter afterwards
	/// so later buttons in the shared skin are centred again.
	/// </summary>
	void AdditionalMenus() {
		GUI.skin = guiSkin;
		
		GUI.skin.button.fontSize = 16;
		GUI.skin.button.alignment = TextAnchor.LowerCenter;
		
		if(GUI.Button(settingsButton, new GUIContent("Settings", "Button Settings"))) {
			audio.PlayOneShot(selectSound);
			settingsMenu = true;
		}
		if(GUI.Button(creditsButton, new GUIContent("Credits", "Button Credits"))) {
			audio.PlayOneShot(selectSound);
			creditsMenu = true;
		}
		if(GUI.Button(howtoplayButton, new GUIContent("How To Play", "Button HowToPlay"))) {
			audio.PlayOneShot(selectSound);
			howtoplayMenu = true;
		}
		
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
	}
	
	/// <summary>
	/// Draws with whatever skin OnGUI set. Rows are ordered by y as Sound, Music, Screams
	/// regardless of drawing order. The toggles only change the fields; Update stores them and
	/// applies the sound cascade.
	/// </summary>
	void SettingsMenu() {
		//Title
		Rect menuLabel = new Rect(Screen.width/2 - headingWidth/2,Screen.height/5 ,headingWidth,headingHeight);
		
		
		// Options
		Rect musicBox = new Rect(Screen.width/2 - 70, Screen.height/5 + 2*mainButtonHeight + 6*halfButtonGap, 32,32);
		Rect soundBox = new Rect(Screen.width/2 - 70, Screen.height/5 + mainButtonHeight + 3*halfButtonGap, 32,32);
		Rect screamBox = new Rect(Screen.width/2 - 70, Screen.height/5 + 3*mainButtonHeight + 8*halfButtonGap, 32,32);
		
		Rect doneButton = new Rect(Screen.width/2 - smallButtonWidth/2, Screen.height/5 + 5*mainButtonHeight + 10*halfButtonGap, smallButtonWidth, smallButtonHeight);
		
		GUI.Label(menuLabel, "Settings");
		
		soundsOn = GUI.Toggle(soundBox, soundsOn, new GUIContent("Sound", "Button Sound"));
		musicOn = GUI.Toggle(musicBox, musicOn, new GUIContent("Music", "Button Music"));
		screamsOn = GUI.Toggle(screamBox, screamsOn, new GUIContent("Screams", "Button Screams"));
		
		GUI.skin.button.alignment = TextAnchor.LowerCenter;
		if(GUI.Button(doneButton, new GUIContent("Done", "Button Done"))) {
			audio.PlayOneShot(selectSound);
			settingsMenu = false;
		}
		
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
	}
	
	/// <summary>
	/// The box text colour is changed for the credits text and restored afterwards, so the shared
	/// skin is left as it was found.
	/// </summary>
	void CreditsMenu() {
		GUI.skin = guiSkin;
		
		//Title
		Rect titleLabel = new Rect(Screen.width/2 - headingWidth/2,Screen.height/10 ,headingWidth,headingHeight);
		
		
		Rect creditsBox = new Rect(halfButtonGap, Screen.height/10 + mainButtonHeight + 5*halfButtonGap, Screen.width-2*halfButtonGap, Screen.height/5 + 3*mainButtonHeight + 6*halfButtonGap);
		
		Rect doneButton = new Rect(Screen.width/2 - smallButtonWidth/2, Screen.height/5 + 5*mainButtonHeight + 10*halfButtonGap, smallButtonWidth, smallButtonHeight);
		
		GUI.Label(titleLabel, "Credits");
		// A one-pixel-high empty label across the screen; it shows only the label style's
		// background, if it has one, between the title and the box.
		GUI.Label(new Rect(halfButtonGap, Screen.height/10 + mainButtonHeight + 4*halfButtonGap, Screen.width, 1), "");
		
		Color boxTextColor = GUI.skin.box.normal.textColor;
		GUI.skin.box.normal.textColor = new Color(0, 2f/3f, 1);
		GUI.Box(creditsBox, "Produced by Belvavia Games \n" +
			" \n " +
			"Alex Rivera - Programming \n" +
			" \n " +
			"Sam Porter - Creative Direction \n" +
			" \n " +
			"Jordan Blake - Graphics \n" +
			" \n " +
			"Casey Lin - Audio \n" +
			" \n " +
			"Morgan Hale - Music \n" +
			" \n " +
			"Thanks to: Unity Technologies, Belvavia Games Inc."
			);
		GUI.skin.box.normal.textColor = boxTextColor;
		GUI.Label(new Rect(halfButtonGap, Screen.height/5 + 5*mainButtonHeight + 8*halfButtonGap, Screen.width, 1), "");
		GUI.skin.button.alignment = TextAnchor.LowerCenter;
		if(GUI.Button(doneButton, new GUIContent("Done", "Button Done"))) {
			audio.PlayOneShot(selectSound);
			creditsMenu = false;
		}
		
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
		
	}
	
	/// <summary>
	/// Draws a three-tab bar that changes the shared button style per tab, then restores it before
	/// the tab text and the Done button. The selected tab gets activeTexture and full text alpha,
	/// and the others get normalTexture and half alpha.
	/// </summary>
	void HowToPlayMenu() {
		GUI.skin = guiSkin;
		
		//Title
		Rect titleLabel = new Rect(Screen.width/2 - headingWidth/2,Screen.height/10 ,headingWidth,headingHeight);
		
		//Texts
		Rect text1 = new Rect(0, Screen.height/10 + mainButtonHeight + 5*halfButtonGap, Screen.width, Screen.height/2);
		Rect text2 = new Rect(0, Screen.height/2 + halfButtonGap, Screen.width, Screen.height/2);
		
		Rect doneButton = new Rect(Screen.width/2 - smallButtonWidth/2, Screen.height/5 + 5*mainButtonHeight + 10*halfButtonGap, smallButtonWidth, smallButtonHeight);
		
		GUI.Label(titleLabel, "How To Play");
		GUI.Label(new Rect(halfButtonGap, Screen.height/10 + mainButtonHeight + 4*halfButtonGap, Screen.width, 1), "");
		
		// Color is a struct, so textColor is a local copy that must be assigned back to the style
		// after each alpha change.
		Color textColor = GUI.skin.button.normal.textColor;
		float textAlpha = textColor.a;
		Texture2D buttonBackground = GUI.skin.button.normal.background;
		
		Color boxTextColor = GUI.skin.box.normal.textColor;
		GUI.skin.box.normal.textColor = new Color(0, 2f/3f, 1);
		GUI.Box(text1, "SURVIVAL is the name of the game. " +
			"Avoid walls while trying to make your opponents crash into them. " +
			"If you can't avoid a wall: jump over it!");
		
		//if tab1
		if(page==0)
		{
			GUI.skin.button.normal.background = activeTexture;
			textColor.a = 1;
			GUI.skin.button.normal.textColor = textColor;
		}
		else
		{
			GUI.skin.button.normal.background = normalTexture;
			textColor.a = 0.5f;
			GUI.skin.button.normal.textColor = textColor;
		}
		// The tabs are centred at 1/6, 1/2 and 5/6 of the width, with their bottom edge at half
		// the screen height, just above text2.
		if(GUI.Button(new Rect(Screen.width/6 - mediumButtonWidth/2, Screen.height/2 - mediumButtonHeight, mediumButtonWidth, mediumButtonHeight), new GUIContent("Controls", "Controls")))
			page = 0;
		
		//if tab2
		if(page==1)
		{
			GUI.skin.button.normal.background = activeTexture;
			textColor.a = 1;
			GUI.skin.button.normal.textColor = textColor;
		}
		else
		{
			GUI.skin.button.normal.background = normalTexture;
			textColor.a = 0.5f;
			GUI.skin.button.normal.textColor = textColor;
		}
		if(GUI.Button(new Rect(Screen.width/2 - mediumButtonWidth/2, Screen.height/2 - mediumButtonHeight, mediumButtonWidth, mediumButtonHeight), new GUIContent("Scoring", "Scoring")))
			page = 1;
		
		//if tab3
		if(page==2)
		{
			GUI.skin.button.normal.background = activeTexture;
			textColor.a = 1;
			GUI.skin.button.normal.textColor = textColor;
		}
		else
		{
			GUI.skin.button.normal.background = normalTexture;
			textColor.a = 0.5f;
			GUI.skin.button.normal.textColor = textColor;
		}
		if(GUI.Button(new Rect((5*Screen.width)/6 - mediumButtonWidth/2, Screen.height/2 - mediumButtonHeight, mediumButtonWidth, mediumButtonHeight), new GUIContent("Tricks", "Tricks")))
			page = 2;
		
		// Restores the saved background and alpha so the Done button and later screens do not
		// inherit the last tab's look.
		GUI.skin.button.normal.background = buttonBackground;
		textColor.a = textAlpha;
		GUI.skin.button.normal.textColor = textColor;
		
		//if tab1
		if(page==0)
			GUI.Box(text2, "Player 1: Z/X to steer and Space to jump.\n" + 
				"Player 2: Left/Right arrows to steer and Space to jump.\n" +
				"Esc key pauses the game.\n");
		
		//if tab2
		if(page==1)
			GUI.Box(text2, "You make as many points as fast you are going every second. " + 
				"For every opponent survived you get a final 50% score bonus. " + 
				"An additional 50% is awarded for being the last one alive." +
				"For survivors, a timed score bounty is added depending on how fast the match is over. " +
				"The faster you finish them off, the higher the bounty.");
		
		//if tab3
		if(page==2)
		GUI.Box(text2, "Bike walls improve the acceleration output of your vehicle. The closer you are the better. Arena walls give only a fraction of the bonus." +
				"You can select from three jump settings, a slower jump allows more room for error, " +
				"but gives less room for jumping close to walls and you loose control of the bike for a longer time. " +
				"A quick jump is more useful at high speeds and last second jumps.\n" +
				"Jumping slows you down and you cannot turn while jumping.\n" +
				"When one player loses, the other player has a few seconds of slow-mo driving where they can execute otherwise difficult tricks. Take advantage of this!");
		
		// Restores the box text colour saved before the tab texts were drawn.
		GUI.skin.box.normal.textColor = boxTextColor;
		GUI.Label(new Rect(halfButtonGap, Screen.height/5 + 5*mainButtonHeight + 8*halfButtonGap, Screen.width, 1), "");
		GUI.skin.button.alignment = TextAnchor.LowerCenter;
		if(GUI.Button(doneButton, new GUIContent("Done", "Button Done"))) {
			audio.PlayOneShot(selectSound);
			howtoplayMenu = false;
		}
		
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
	}
}
