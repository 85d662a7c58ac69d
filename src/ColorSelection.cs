/*
 * Runs the screen where one or two players each pick one of four bike colours and one of three
 * jump speeds, plus an AI on/off choice when there are two players. Start repairs the saved
 * PlayerPrefs, lays out every rectangle from the screen size and copies the choices into
 * bike1Prefs and bike2Prefs, two Hashtables that point at each other. OnGUI buttons change only
 * those tables; the next Update writes them back to PlayerPrefs and restyles a display bike whose
 * colour changed. Menu and Play play the select sound, wait for it to end, then load level 0 or 1.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class ColorSelection : MonoBehaviour
{
	public Texture2D playerOneTexture;
	public Texture2D playerTwoTexture;
	public Texture2D playerThreeTexture;
	public Texture2D playerFourTexture;
	public Texture2D playerOneLuminousTexture;
	public Texture2D playerTwoLuminousTexture;
	public Texture2D playerThreeLuminousTexture;
	public Texture2D playerFourLuminousTexture;
	/// <summary>
	/// Spacing unit for the layout: the box margins, the rows and the gap between the two player
	/// boxes are multiples of it.
	/// </summary>
	public float halfButtonGap = 15;
	public Rect playerMenuBox1;
	public Rect colorSelectionBox;
	public Rect jumpBox;
	public Rect controlsBox;
	public Rect controlsBoxText;
	public Rect playerMenuBox2;
	public Rect pinkRect;
	public Rect greenRect;
	public Rect yellowRect;
	public Rect blueRect;
	public Rect jumpToggle1;
	public Rect jumpText1;
	public Rect jumpToggle2;
	public Rect jumpText2;
	public Rect jumpToggle3;
	public Rect jumpText3;
	public static float buttonWidth = 300;
	public static float buttonHeight = 62;
	public Rect playButton;
	public Rect menuButton;
	public Rect aiToggleRect;
	public Rect aiOnRect;
	public Rect aiOffRect;
	public Rect aiOnText;
	public Rect aiOffText;
	public GUISkin guiSkin;
	public GUISkin extraSkin;
	/// <summary>
	/// Maps the four player colour strings to indices 0 to 3; colorSelection below is its inverse,
	/// so both must keep the same order.
	/// </summary>
	public static Hash colorSelectionMap = new Hash {
		{
			GameModerator.playerOneString,
			0
		},
		{
			GameModerator.playerTwoString,
			1
		},
		{
			GameModerator.playerThreeString,
			2
		},
		{
			GameModerator.playerFourString,
			3
		}
	};
	/// <summary>
	/// Built as a Hash in Start; Update reads this and luminousTextureMap by field name through
	/// RuntimeServices.GetSlice, so renaming a field means changing those strings too.
	/// </summary>
	public object textureMap;
	public object luminousTextureMap;
	/// <summary>
	/// True only when the Humans pref is exactly 2; otherwise the screen shows a single centred
	/// player box.
	/// </summary>
	private bool twoPlayers;
	public GameObject bike1;
	/// <summary>
	/// Keys: menuBox (a Rect), selectedColor (0 to 3), otherBike (the other player's table),
	/// jumpSetting (0 to 2, one below the pref) and controls (help text).
	/// </summary>
	public System.Collections.Hashtable bike1Prefs = new System.Collections.Hashtable();
	public GameObject bike2;
	public System.Collections.Hashtable bike2Prefs = new System.Collections.Hashtable();
	private	bool aiToggled;
	/// <summary>
	/// Tooltip of the control hovered last; PlayerMenu compares it with button names to pick hover
	/// textures, and OnGUI uses it to decide on the hover sound.
	/// </summary>
	private	string lastTooltip = string.Empty;
	private bool tooltipEmpty = true;
	public AudioClip hoverSound;
	public Texture2D leftButton;
	public Texture2D rightButton;
	public AudioClip selectSound;
	/// <summary>
	/// Colour index last applied to the display bike; Start sets -1, which no index equals, so the
	/// first Update always restyles.
	/// </summary>
	private int bikeSkin1;
	private int bikeSkin2;
	public static string[] colorSelection = new string[] {
		GameModerator.playerOneString,
		GameModerator.playerTwoString,
		GameModerator.playerThreeString,
		GameModerator.playerFourString
	};
	public static string[] jumpSettings = new string[] {
		"Slow Jump",
		"Standard Jump",
		"Fast Jump"
	};
	public Texture2D pinkOff;
	public Texture2D pinkOn;
	public Texture2D greenOff;
	public Texture2D greenOn;
	public Texture2D yellowOff;
	public Texture2D yellowOn;
	public Texture2D blueOff;
	public Texture2D blueOn;
	public Texture2D pinkHover;
	public Texture2D greenHover;
	public Texture2D yellowHover;
	public Texture2D blueHover;
	/// <summary>
	/// Tooltips of the four colour buttons, in index order; the jump buttons use bikeJumpStrings
	/// the same way.
	/// </summary>
	private string[] bikeColorStrings = new string[] {
		"Pink",
		"Green",
		"Yellow",
		"Blue"
	};
	private string[] bikeJumpStrings = new string[] {
		"Jump1",
		"Jump2",
		"Jump3"
	};
	/// <summary>
	/// Rows are pink, green, yellow, blue; columns are off, on, hover. The blue row also skins the
	/// jump and AI buttons.
	/// </summary>
	private Texture2D[][] bikeColorTextures;
	public GUISkin otherGUI;
	
	public ColorSelection()
	{
		// The array holds the texture fields' values as they are at construction; later
		// assignments to those fields don't reach it, which is why Start and PlayerMenu build it
		// again.
		bikeColorTextures = new Texture2D[][] {
			new Texture2D[] {
				pinkOff,
				pinkOn,
				pinkHover
			},
			new Texture2D[] {
				greenOff,
				greenOn,
				greenHover
			},
			new Texture2D[] {
				yellowOff,
				yellowOn,
				yellowHover
			},
			new Texture2D[] {
				blueOff,
				blueOn,
				blueHover
			}
		};
	}
	
	void  SetDefaultValues()
	{
		// A jump pref that is missing or outside 1 to 3 becomes 2, the middle speed.
		if (((!PlayerPrefs.HasKey("FirstPlayerJump") || PlayerPrefs.GetInt("FirstPlayerJump") < 1) || PlayerPrefs.GetInt("FirstPlayerJump") > 3)) {
			PlayerPrefs.SetInt("FirstPlayerJump", 2);
		}
		if (((!PlayerPrefs.HasKey("SecondPlayerJump") || PlayerPrefs.GetInt("SecondPlayerJump") < 1) || PlayerPrefs.GetInt("SecondPlayerJump") > 3)) {
			PlayerPrefs.SetInt("SecondPlayerJump", 2);
		}
		// A missing colour, or one whose index falls outside 0 to 3, resets player one to
		// playerOneString and player two to playerTwoString, so the two start apart.
		if ((!PlayerPrefs.HasKey("FirstPlayerColor") || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", colorSelectionMap[PlayerPrefs.GetString("FirstPlayerColor")], 0)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", colorSelectionMap[PlayerPrefs.GetString("FirstPlayerColor")], 3)))) {
			PlayerPrefs.SetString("FirstPlayerColor", GameModerator.playerOneString);
		}
		if ((!PlayerPrefs.HasKey("SecondPlayerColor") || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", colorSelectionMap[PlayerPrefs.GetString("SecondPlayerColor")], 0)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", colorSelectionMap[PlayerPrefs.GetString("SecondPlayerColor")], 3)))) {
			PlayerPrefs.SetString("SecondPlayerColor", GameModerator.playerTwoString);
		}
	}
	
	/// <summary>
	/// Computed once, from Screen.width and Screen.height at Start. Every rectangle except the AI
	/// toggle set, Play, Menu and the two menu boxes is relative to a player box, since PlayerMenu
	/// draws them inside BeginGroup.
	/// </summary>
	void  InitializeButtonRectangles()
	{
		// Play hugs the right edge and Menu the left; both sit at H/6 - 50, e.g. y = 70 on a
		// screen 720 high.
		playButton = new Rect(Screen.width - 300, Screen.height / 6 - buttonWidth / 6, 300, 42);
		menuButton = new Rect(0, Screen.height / 6 - buttonWidth / 6, 300, 42);
		aiToggleRect = new Rect(Screen.width * 0.5f - 100, 0.25f * Screen.height - 31, 200, 62);
		aiOnRect = new Rect(Screen.width * 0.5f - 65 - 16, 0.25f * Screen.height, 32, 32);
		aiOnText = new Rect(Screen.width * 0.5f - 65, 0.25f * Screen.height - 16, 64, 64);
		aiOffRect = new Rect(Screen.width * 0.5f + 35 - 16, 0.25f * Screen.height, 32, 32);
		aiOffText = new Rect(Screen.width * 0.5f + 35, 0.25f * Screen.height - 16, 64, 64);
		if (twoPlayers) {
			// A player box is 0.45W + 2g wide: with W = 1000 and g = 15 that is 480. With two
			// players the boxes start at x = 15 and 510; a lone box starts at 260 and so is
			// centred on 500.
			playerMenuBox1 = new Rect(halfButtonGap, 3 * halfButtonGap, Screen.width * 0.45f + 2 * halfButtonGap, Screen.height);
		} else {
			playerMenuBox1 = new Rect(Screen.width * 0.5f - Screen.width * 0.225f - halfButtonGap, 3 * halfButtonGap, Screen.width * 0.45f + 2 * halfButtonGap, Screen.height);
		}
		// Labels are centred in their box: 0.5 × (480 - 300) = 90 from its left edge when W =
		// 1000.
		colorSelectionBox = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap - buttonWidth), 2 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap), buttonWidth, buttonHeight);
		jumpBox = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap - buttonWidth), 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap, buttonWidth, buttonHeight);
		controlsBox = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap - buttonWidth), 6 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + 2 * buttonHeight + 2 * halfButtonGap, buttonWidth, buttonHeight);
		controlsBoxText = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap - buttonWidth), 6 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + 2.5f * buttonHeight + 2 * halfButtonGap, buttonWidth, 0.5f * buttonHeight);
		playerMenuBox2 = new Rect(4 * halfButtonGap + Screen.width * 0.45f, 3 * halfButtonGap, Screen.width * 0.45f + 2 * halfButtonGap, Screen.height);
		// Colour buttons sit at the box centre ± 0.125 and ± 0.375 of buttonWidth, less 35; at W =
		// 1000 their x values are 92.5, 167.5, 242.5 and 317.5, 75 apart.
		pinkRect = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) - 0.375f * buttonWidth - 35, 2 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + 0.45f * buttonHeight, 64, 64);
		greenRect = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) - 0.125f * buttonWidth - 35, 2 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + 0.45f * buttonHeight, 64, 64);
		yellowRect = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) + 0.125f * buttonWidth - 35, 2 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + 0.45f * buttonHeight, 64, 64);
		blueRect = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) + 0.375f * buttonWidth - 35, 2 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + 0.45f * buttonHeight, 64, 64);
		// Jump toggles are a third of buttonWidth (100 px) apart, each with its number box 24 px
		// to its right.
		jumpToggle1 = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) - 0.33333334f * buttonWidth - 21, 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap + 0.5f * buttonHeight, 32, 32);
		jumpText1 = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) - 0.33333334f * buttonWidth + 3, 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap + 0.5f * buttonHeight, 32, 32);
		jumpToggle2 = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) - 21, 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap + 0.5f * buttonHeight, 32, 32);
		jumpText2 = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) + 3, 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap + 0.5f * buttonHeight, 32, 32);
		jumpToggle3 = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) + 0.33333334f * buttonWidth - 21, 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap + 0.5f * buttonHeight, 32, 32);
		jumpText3 = new Rect(0.5f * (Screen.width * 0.45f + 2 * halfButtonGap) + 0.33333334f * buttonWidth + 3, 3 * halfButtonGap + 0.4f * (Screen.height * 0.75f - halfButtonGap) + buttonHeight + 2 * halfButtonGap + 0.5f * buttonHeight, 32, 32);
	}
	
	public virtual void Start()
	{
		twoPlayers = PlayerPrefs.GetInt("Humans") == 2;
		if (!twoPlayers) {
			// With anything but two humans the second display bike is destroyed and the first
			// moved to x = 0; AI is forced on, so Update sets AIs to 4 - Humans.
			UnityEngine.Object.Destroy(bike2);
			Vector3 position = bike1.transform.position;
			position.x = 0f;
			bike1.transform.position = position;
			aiToggled = true;
		} else {
			aiToggled = PlayerPrefs.GetInt("AIToggled") == 1;
		}
		// Only off and on per colour here; PlayerMenu swaps in the three-column version on every
		// GUI pass.
		bikeColorTextures = new Texture2D[][] {
			new Texture2D[] {
				pinkOff,
				pinkOn
			},
			new Texture2D[] {
				greenOff,
				greenOn
			},
			new Texture2D[] {
				yellowOff,
				yellowOn
			},
			new Texture2D[] {
				blueOff,
				blueOn
			}
		};
		this.textureMap = new Hash {
			{
				0,
				playerOneTexture
			},
			{
				1,
				playerTwoTexture
			},
			{
				2,
				playerThreeTexture
			},
			{
				3,
				playerFourTexture
			}
		};
		this.luminousTextureMap = new Hash {
			{
				0,
				playerOneLuminousTexture
			},
			{
				1,
				playerTwoLuminousTexture
			},
			{
				2,
				playerThreeLuminousTexture
			},
			{
				3,
				playerFourLuminousTexture
			}
		};
		// Order matters: prefs are repaired before InitBikes reads them, and rectangles exist
		// before InitBikes stores the two menu boxes, since a Rect is copied by value.
		this.SetDefaultValues();
		this.InitializeButtonRectangles();
		this.InitBikes();
		bikeSkin1 = -1;
		bikeSkin2 = -1;
	}
	
	/// <summary>
	/// Fills both tables from PlayerPrefs, turning jump prefs 1 to 3 into indices 0 to 2. The
	/// tables point at each other so either menu can push the other player off a taken colour;
	/// bike2Prefs is filled even with one player.
	/// </summary>
	void  InitBikes()
	{
		bike1Prefs["menuBox"] = playerMenuBox1;
		bike1Prefs["selectedColor"] = colorSelectionMap[PlayerPrefs.GetString("FirstPlayerColor")];
		bike1Prefs["otherBike"] = bike2Prefs;
		bike1Prefs["jumpSetting"] = PlayerPrefs.GetInt("FirstPlayerJump") - 1;
		bike1Prefs["controls"] = "Z/X and SPACE";
		bike2Prefs["menuBox"] = playerMenuBox2;
		bike2Prefs["selectedColor"] = colorSelectionMap[PlayerPrefs.GetString("SecondPlayerColor")];
		bike2Prefs["otherBike"] = bike1Prefs;
		bike2Prefs["jumpSetting"] = PlayerPrefs.GetInt("SecondPlayerJump") - 1;
		bike2Prefs["controls"] = "Left/Right and Up";
	}
	
	public virtual void Update()
	{
		// A jump change is found by comparing the pref with jumpSetting + 1; on a change the pref
		// is written and the display bike gets the new speed and jumps once.
		if (!RuntimeServices.EqualityOperator(PlayerPrefs.GetInt("FirstPlayerJump"), RuntimeServices.InvokeBinaryOperator("op_Addition", bike1Prefs["jumpSetting"], 1))) {
			PlayerPrefs.SetInt("FirstPlayerJump", RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", bike1Prefs["jumpSetting"], 1)));
			UnityRuntimeServices.Invoke(bike1.GetComponent("BikeSelectionShow"), "SetJumpSpeed", new object[] {RuntimeServices.InvokeBinaryOperator("op_Addition", bike1Prefs["jumpSetting"], 1)}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(bike1.GetComponent("BikeSelectionShow"), "Jump", new object[] {}, typeof(MonoBehaviour));
		}
		if (twoPlayers && !RuntimeServices.EqualityOperator(PlayerPrefs.GetInt("SecondPlayerJump"), RuntimeServices.InvokeBinaryOperator("op_Addition", bike2Prefs["jumpSetting"], 1))) {
			PlayerPrefs.SetInt("SecondPlayerJump", RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", bike2Prefs["jumpSetting"], 1)));
			UnityRuntimeServices.Invoke(bike2.GetComponent("BikeSelectionShow"), "SetJumpSpeed", new object[] {RuntimeServices.InvokeBinaryOperator("op_Addition", bike2Prefs["jumpSetting"], 1)}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(bike2.GetComponent("BikeSelectionShow"), "Jump", new object[] {}, typeof(MonoBehaviour));
		}
		PlayerPrefs.SetString("FirstPlayerColor", colorSelection[RuntimeServices.UnboxInt32(bike1Prefs["selectedColor"])]);
		Transform lightWheel;
		Transform lights;
		Material lightsMaterial;
		// Restyles only when the chosen index differs from the one last applied: colour and
		// emission come from GameModerator.colorMap, the main and glow textures from the two maps.
		if (!RuntimeServices.EqualityOperator(bikeSkin1, bike1Prefs["selectedColor"])) {
			lightWheel = bike1.transform.Find("Light_Wheel_Main_Body_GEO");
			lightWheel.renderer.material.color = ((Color) GameModerator.colorMap[colorSelection[RuntimeServices.UnboxInt32(bike1Prefs["selectedColor"])]]);
			lightWheel.renderer.material.SetTexture("_MainTex", ((Texture) RuntimeServices.Coerce(RuntimeServices.GetSlice(this, "textureMap", new object[] {bike1Prefs["selectedColor"]}), typeof(Texture))));
			lightWheel.renderer.material.SetTexture("_Illum", ((Texture) RuntimeServices.Coerce(RuntimeServices.GetSlice(this, "luminousTextureMap", new object[] {bike1Prefs["selectedColor"]}), typeof(Texture))));
			lights = bike1.transform.Find("Light_Wheel_Lights_GEO");
			lights.renderer.material.SetColor("_Emission", ((Color) GameModerator.colorMap[colorSelection[RuntimeServices.UnboxInt32(bike1Prefs["selectedColor"])]]));
			// The lights child's material is then also put on the bike's root renderer; the
			// variable lights is reused to hold the root transform.
			lightsMaterial = lights.renderer.material;
			lights = bike1.transform;
			lights.renderer.material = lightsMaterial;
			bikeSkin1 = RuntimeServices.UnboxInt32(bike1Prefs["selectedColor"]);
		}
		if (twoPlayers && !RuntimeServices.EqualityOperator(bikeSkin2, bike2Prefs["selectedColor"])) {
			lightWheel = bike2.transform.Find("Light_Wheel_Main_Body_GEO");
			lightWheel.renderer.material.color = ((Color) GameModerator.colorMap[colorSelection[RuntimeServices.UnboxInt32(bike2Prefs["selectedColor"])]]);
			lightWheel.renderer.material.SetTexture("_MainTex", ((Texture) RuntimeServices.Coerce(RuntimeServices.GetSlice(this, "textureMap", new object[] {bike2Prefs["selectedColor"]}), typeof(Texture))));
			lightWheel.renderer.material.SetTexture("_Illum", ((Texture) RuntimeServices.Coerce(RuntimeServices.GetSlice(this, "luminousTextureMap", new object[] {bike2Prefs["selectedColor"]}), typeof(Texture))));
			lights = bike2.transform.Find("Light_Wheel_Lights_GEO");
			lights.renderer.material.SetColor("_Emission", ((Color) GameModerator.colorMap[colorSelection[RuntimeServices.UnboxInt32(bike2Prefs["selectedColor"])]]));
			lightsMaterial = lights.renderer.material;
			lights = bike2.transform;
			lights.renderer.material = lightsMaterial;
			bikeSkin2 = RuntimeServices.UnboxInt32(bike2Prefs["selectedColor"]);
		}
		// The second colour is written even with one player, so a move forced by player one's
		// choice is still saved.
		PlayerPrefs.SetString("SecondPlayerColor", colorSelection[RuntimeServices.UnboxInt32(bike2Prefs["selectedColor"])]);
		// AIToggled is written only with two players, so a one-player visit keeps the saved
		// two-player choice; AIs becomes 4 - Humans when on and 0 when off.
		if (aiToggled) {
			if (twoPlayers) {
				PlayerPrefs.SetInt("AIToggled", 1);
			}
			PlayerPrefs.SetInt("AIs", 4 - PlayerPrefs.GetInt("Humans"));
		} else {
			if (twoPlayers) {
				PlayerPrefs.SetInt("AIToggled", 0);
			}
			PlayerPrefs.SetInt("AIs", 0);
		}
	}
	
	public virtual void OnGUI()
	{
		// Started on each GUI pass; StartCoroutine runs the body at once up to its first yield, so
		// the buttons are drawn in this pass and only a clicked one keeps running while the sound
		// plays.
		StartCoroutine(MenuButtons());
		GUI.skin = guiSkin;
		PlayerMenu1();
		if (twoPlayers) {
			this.PlayerMenu2();
			GUI.skin = otherGUI;
			GUIContent aiOnButton = null;
			GUIContent aiOffButton = null;
			// The selected side shows the blue on texture and the other the off texture; the
			// tooltips aiOn and aiOff trigger the hover sound.
			if (aiToggled) {
				aiOnButton = new GUIContent(bikeColorTextures[3][1], "aiOn");
				aiOffButton = new GUIContent(bikeColorTextures[3][0], "aiOff");
			} else {
				aiOnButton = new GUIContent(bikeColorTextures[3][0], "aiOn");
				aiOffButton = new GUIContent(bikeColorTextures[3][1], "aiOff");
			}
			GUI.skin.label.fontSize = 24;
			GUI.Label(aiToggleRect, "AI Bots");
			GUI.skin.box.fontSize = 16;
			GUI.Box(aiOnText, "On");
			GUI.Box(aiOffText, "Off");
			if (GUI.Button(aiOnRect, aiOnButton)) {
				aiToggled = true;
			}
			if (GUI.Button(aiOffRect, aiOffButton)) {
				aiToggled = false;
			}
		}
		// The hover sound plays when the tooltip changes to a new non-empty one and nothing else
		// is playing. lastTooltip is cleared only on the second empty pass in a row: the first
		// just sets tooltipEmpty.
		if (GUI.tooltip != string.Empty) {
			if (lastTooltip != GUI.tooltip && !this.audio.isPlaying) {
				this.audio.PlayOneShot(hoverSound);
			}
			lastTooltip = GUI.tooltip;
			tooltipEmpty = false;
		} else if (tooltipEmpty) {
			lastTooltip = string.Empty;
		} else {
			tooltipEmpty = true;
		}
	}
	
	IEnumerator  MenuButtons()
	{
		GUI.skin = extraSkin;
		GUI.skin.button.fontSize = 24;
		GUI.skin.button.normal.background = leftButton;
		if (GUI.Button(menuButton, "Menu")) {
			this.audio.clip = selectSound;
			this.audio.Play();
			// Yields once per frame until the select sound ends, so the level loads only after it
			// has been heard.
			while (this.audio.isPlaying) {
				yield return null;
			}
			Application.LoadLevel(0);
			yield break;
		}
		GUI.skin.button.normal.background = rightButton;
		if (GUI.Button(playButton, "Play")) {
			this.audio.clip = selectSound;
			this.audio.Play();
			while (this.audio.isPlaying) {
				yield return null;
			}
			Application.LoadLevel(1);
		}
	}
	
	void  PlayerMenu1()
	{
		this.PlayerMenu(bike1Prefs);
	}
	
	void  PlayerMenu2()
	{
		this.PlayerMenu(bike2Prefs);
	}
	
	/// <summary>
	/// Draws one player's colour, jump and controls section inside that player's menuBox, writing
	/// clicks straight into the given table.
	/// </summary>
	void  PlayerMenu(System.Collections.Hashtable bikePrefs)
	{
		bikeColorTextures = new Texture2D[][] {
			new Texture2D[] {
				pinkOff,
				pinkOn,
				pinkHover
			},
			new Texture2D[] {
				greenOff,
				greenOn,
				greenHover
			},
			new Texture2D[] {
				yellowOff,
				yellowOn,
				yellowHover
			},
			new Texture2D[] {
				blueOff,
				blueOn,
				blueHover
			}
		};
		GUI.skin = otherGUI;
		GUI.skin.box.fontSize = 24;
		Texture2D[] colorButtons = new Texture2D[4];
		Texture2D[] jumpButtons = new Texture2D[3];
		// Each button shows on when chosen, hover when lastTooltip names it, off otherwise; with
		// yellow chosen and the pointer on pink, pink shows hover and yellow on.
		int i = 0;
		while (i < bikeColorTextures.Length) {
			if (RuntimeServices.EqualityOperator(bikePrefs["selectedColor"], i)) {
				colorButtons[i] = bikeColorTextures[i][1];
			} else if (lastTooltip == bikeColorStrings[i]) {
				colorButtons[i] = bikeColorTextures[i][2];
			} else {
				colorButtons[i] = bikeColorTextures[i][0];
			}
			i = i + 1;
		}
		i = 0;
		while (i < 3) {
			if (RuntimeServices.EqualityOperator(bikePrefs["jumpSetting"], i)) {
				jumpButtons[i] = bikeColorTextures[3][1];
			} else if (lastTooltip == bikeJumpStrings[i]) {
				jumpButtons[i] = bikeColorTextures[3][2];
			} else {
				jumpButtons[i] = bikeColorTextures[3][0];
			}
			i = i + 1;
		}
		GUIContent pinkButton = new GUIContent(colorButtons[0], bikeColorStrings[0]);
		GUIContent greenButton = new GUIContent(colorButtons[1], bikeColorStrings[1]);
		GUIContent yellowButton = new GUIContent(colorButtons[2], bikeColorStrings[2]);
		GUIContent blueButton = new GUIContent(colorButtons[3], bikeColorStrings[3]);
		GUIContent jumpButtonOne = new GUIContent(jumpButtons[0], "Jump1");
		GUIContent jumpButtonTwo = new GUIContent(jumpButtons[1], "Jump2");
		GUIContent jumpButtonThree = new GUIContent(jumpButtons[2], "Jump3");
		// Positions inside the group are relative to menuBox, which is why one set of rectangles
		// serves both players.
		GUI.BeginGroup(((Rect) bikePrefs["menuBox"]));
		GUI.skin.label.fontSize = 24;
		GUI.Label(colorSelectionBox, "Colour");
		if (GUI.Button(pinkRect, pinkButton)) {
			bikePrefs["selectedColor"] = 0;
		}
		if (GUI.Button(greenRect, greenButton)) {
			bikePrefs["selectedColor"] = 1;
		}
		if (GUI.Button(yellowRect, yellowButton)) {
			bikePrefs["selectedColor"] = 2;
		}
		if (GUI.Button(blueRect, blueButton)) {
			bikePrefs["selectedColor"] = 3;
		}
		// If the other player holds this colour, theirs steps to the next index, 3 wrapping to 0;
		// both at 1 moves the other to 2. One step makes the two differ, so the loop ends.
		while (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(bikePrefs["otherBike"], string.Empty, new object[] {"selectedColor"}), bikePrefs["selectedColor"])) {
			RuntimeServices.SetSlice(bikePrefs["otherBike"], string.Empty, new object[] {"selectedColor", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(bikePrefs["otherBike"], string.Empty, new object[] {"selectedColor"}), 1)});
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(bikePrefs["otherBike"], string.Empty, new object[] {"selectedColor"}), 3))) {
				RuntimeServices.SetSlice(bikePrefs["otherBike"], string.Empty, new object[] {"selectedColor", 0});
			}
		}
		GUI.skin.label.fontSize = 24;
		GUI.Label(jumpBox, "Jump Speed");
		GUI.skin.box.fontSize = 18;
		GUI.Box(jumpText1, "1");
		GUI.Box(jumpText2, "2");
		GUI.Box(jumpText3, "3");
		if (GUI.Button(jumpToggle1, jumpButtonOne)) {
			bikePrefs["jumpSetting"] = 0;
		}
		if (GUI.Button(jumpToggle2, jumpButtonTwo)) {
			bikePrefs["jumpSetting"] = 1;
		}
		if (GUI.Button(jumpToggle3, jumpButtonThree)) {
			bikePrefs["jumpSetting"] = 2;
		}
		GUI.Label(controlsBox, "Controls");
		int oldFontSize = GUI.skin.box.fontSize;
		GUI.skin.box.fontSize = 16;
		// Called through UnityRuntimeServices because the controls text comes out of the table as
		// an object; the box font is set to 16 for it and then restored.
		UnityRuntimeServices.Invoke(typeof(GUI), "Box", new object[] {controlsBoxText, bikePrefs["controls"]}, typeof(MonoBehaviour));
		GUI.skin.box.fontSize = oldFontSize;
		GUI.EndGroup();
	}
}
