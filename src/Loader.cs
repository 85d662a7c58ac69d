/*
 * Sets up one match when the scene loads: Awake instantiates the arena, reads the match mode and
 * player counts from PlayerPrefs, writes the static speed and wall values that bikes and walls
 * read, then spawns human bikes with their cameras and score managers, followed by AI bikes. Every
 * spawn goes through SpawnBike, which takes the next numbered spawn point and a color name; that
 * name keys GameModerator.colorMap and the two texture maps built here, so the maps must be filled
 * before the first spawn. The spawn counter and the colorsLeft pool are shared state that NextName
 * reads right after NextSpawnPoint advances it. Update then destroys the loader, so all setup runs
 * once.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Loader : MonoBehaviour
{
    public GameObject arena;
    public GameObject bike;
    public GameObject bikeWall;
    public GameObject playerCamera;
    public GameObject noPlayerCamera;
    public GameObject scoreManager;
    public AudioClip scream1;
    public AudioClip scream2;
    public AudioClip scream3;
    public AudioClip scream4;
    public AudioClip scream5;
    public AudioClip scream6;
    public AudioClip scream7;
    public AudioClip scream8;
    public AudioClip scream9;
    public AudioClip screamA;
    public AudioClip screamB;
    public Texture2D playerOneTexture;
    public Texture2D playerTwoTexture;
    public Texture2D playerThreeTexture;
    public Texture2D playerFourTexture;
    public Texture2D playerOneLuminousTexture;
    public Texture2D playerTwoLuminousTexture;
    public Texture2D playerThreeLuminousTexture;
    public Texture2D playerFourLuminousTexture;
    /// <summary>
    /// Offset handed to CameraScript.SetSpeedometerOffset when one camera fills the screen;
    /// twoPlayerCameraOffset is used for each half-screen camera in split view.
    /// </summary>
    public float singlePlayerCameraOffset;
    public float twoPlayerCameraOffset;
    /// <summary>
    /// Built in Awake, mapping each GameModerator player string to its main texture; SpawnBike
    /// looks it up by the bike's color name to set _MainTex, and luminousTextureMap likewise feeds
    /// _Illum.
    /// </summary>
    public object textureMap;
    public object luminousTextureMap;
    public float bikeStartingHeight;
    /// <summary>
    /// Counts spawn points handed out so far; NextSpawnPoint increments it before choosing, so it
    /// equals the 1-based index of the latest bike, which NextName reads.
    /// </summary>
    public int spawnPointsUsed;
    /// <summary>
    /// Pool of color names not yet assigned; human colors are removed from it and AI bikes pop from
    /// its end.
    /// </summary>
    public UnityScript.Lang.Array colorsLeft;

    /// <summary>
    /// Unity applies serialized Inspector values after construction, so these are only defaults for
    /// fields not set there.
    /// </summary>
    public Loader()
    {
        singlePlayerCameraOffset = -192.98f;
        twoPlayerCameraOffset = -117.32f;
        bikeStartingHeight = 0.7f;
    }

    public virtual void Awake()
    {
        // Must run before any spawn, since NextName draws from colorsLeft.
        this.MakeAllColorsAvailable();
        textureMap = new Hash
        {
            {
                GameModerator.playerOneString,
                playerOneTexture
            },
            {
                GameModerator.playerTwoString,
                playerTwoTexture
            },
            {
                GameModerator.playerThreeString,
                playerThreeTexture
            },
            {
                GameModerator.playerFourString,
                playerFourTexture
            }
        };
        luminousTextureMap = new Hash
        {
            {
                GameModerator.playerOneString,
                playerOneLuminousTexture
            },
            {
                GameModerator.playerTwoString,
                playerTwoLuminousTexture
            },
            {
                GameModerator.playerThreeString,
                playerThreeLuminousTexture
            },
            {
                GameModerator.playerFourString,
                playerFourLuminousTexture
            }
        };
        UnityEngine.Object.Instantiate(arena, new Vector3(), Quaternion.identity);
        // Reset so the first SpawnBike call gets SpawnPoint1 and NextName treats it as the first
        // human's bike.
        spawnPointsUsed = 0;
        int humans;
        int ais;
        // DeathMatch ignores the Humans and AIs preferences and uses a fixed one human against
        // three AI bikes, four bikes for the four spawn points and four colors.
        if (PlayerPrefs.GetInt("DeathMatch") != 0)
        {
            humans = 1;
            ais = 3;
        }
        else
        {
            humans = PlayerPrefs.GetInt("Humans");
            ais = PlayerPrefs.GetInt("AIs");
        }
        // Static speed values are set before any bike spawns; the wall values follow and depend
        // only on BikeScript.Height().
        this.LoadSpeedSettings();
        this.LoadWallSettings();
        if (humans == 0)
        {
            // With no human there is no spawned bike to follow, so the spectator camera is placed
            // at the bike prefab's own transform.
            UnityEngine.Object.Instantiate(noPlayerCamera, bike.transform.position, bike.transform.rotation);
        }

        GameObject gameObject2;

        // Single human: both control components go on the one bike, so either control scheme
        // steers it; one full-screen camera follows it and carries the AudioListener.
        if (humans == 1)
        {
            gameObject2 = this.SpawnBike();
            gameObject2.AddComponent("P1Control");
            gameObject2.AddComponent("P2Control");
            var gameObject3 = (GameObject)UnityEngine.Object.Instantiate(playerCamera, gameObject2.transform.position, gameObject2.transform.rotation);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject3, "GetComponent", new object[] { "CameraScript" }), "target", gameObject2);
            UnityRuntimeServices.Invoke(gameObject3, "AddComponent", new object[] { typeof(AudioListener) }, typeof(MonoBehaviour));
            var gameObject4 = (GameObject)UnityEngine.Object.Instantiate(scoreManager, new Vector3(), Quaternion.identity);
            // The score manager tracks this bike's BikeScript, and the camera gets a reference to
            // that manager plus the full-screen speedometer offset.
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject4, "GetComponent", new object[] { "ScoreManager" }), "target", RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject3, "GetComponent", new object[] { "CameraScript" }), "scoreManager", UnityRuntimeServices.Invoke(gameObject4, "GetComponent", new object[] { "ScoreManager" }, typeof(MonoBehaviour)));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject3, "GetComponent", new object[] { "CameraScript" }), "SetSpeedometerOffset", new object[] { singlePlayerCameraOffset }, typeof(MonoBehaviour));
            // Jump speed scales with the FirstPlayerJump level; see GetJumpSpeed.
            float jumpSpeed = this.GetJumpSpeed(PlayerPrefs.GetInt("FirstPlayerJump"));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }), "SetJumpingSpeed", new object[] { jumpSpeed }, typeof(MonoBehaviour));
        }
        // Two humans: each gets its own bike, camera, score manager and jump level, with the
        // screen split horizontally between the two cameras.
        if (humans == 2)
        {
            gameObject2 = this.SpawnBike();
            gameObject2.AddComponent("P1Control");
            var gameObject5 = (GameObject)UnityEngine.Object.Instantiate(playerCamera, gameObject2.transform.position, gameObject2.transform.rotation);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject5, "GetComponent", new object[] { "CameraScript" }), "target", gameObject2);
            UnityRuntimeServices.Invoke(gameObject5, "AddComponent", new object[] { typeof(AudioListener) }, typeof(MonoBehaviour));
            object camera5 = UnityRuntimeServices.GetProperty(gameObject5, "camera");
            // Viewport rects use normalized coordinates from the bottom-left, so (0, 0.5, 1, 0.5)
            // is the full-width upper half, given to player one.
            RuntimeServices.SetProperty(camera5, "rect", new Rect(0, 0.5f, 1, 0.5f));
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(gameObject5, "camera", camera5) });
            var gameObject6 = (GameObject)UnityEngine.Object.Instantiate(scoreManager, new Vector3(), Quaternion.identity);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject6, "GetComponent", new object[] { "ScoreManager" }), "target", RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject5, "GetComponent", new object[] { "CameraScript" }), "scoreManager", UnityRuntimeServices.Invoke(gameObject6, "GetComponent", new object[] { "ScoreManager" }, typeof(MonoBehaviour)));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject5, "GetComponent", new object[] { "CameraScript" }), "SetSpeedometerOffset", new object[] { twoPlayerCameraOffset }, typeof(MonoBehaviour));
            float jumpSpeed2 = this.GetJumpSpeed(PlayerPrefs.GetInt("FirstPlayerJump"));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }), "SetJumpingSpeed", new object[] { jumpSpeed2 }, typeof(MonoBehaviour));
            // gameObject2 is reused for the second bike; the first is already wired to its camera
            // and score manager.
            gameObject2 = this.SpawnBike();
            gameObject2.AddComponent("P2Control");
            var gameObject7 = (GameObject)UnityEngine.Object.Instantiate(playerCamera, gameObject2.transform.position, gameObject2.transform.rotation);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { "CameraScript" }), "target", gameObject2);
            UnityRuntimeServices.Invoke(gameObject7, "AddComponent", new object[] { typeof(AudioListener) }, typeof(MonoBehaviour));
            // Unity expects a single enabled AudioListener, so the second camera's listener is
            // switched off and sound is heard from player one's camera.
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { typeof(AudioListener) }), "enabled", false);
            object camera7 = UnityRuntimeServices.GetProperty(gameObject7, "camera");
            // (0, 0, 1, 0.5) is the lower half of the screen, given to player two.
            RuntimeServices.SetProperty(camera7, "rect", new Rect(0, 0, 1, 0.5f));
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(gameObject7, "camera", camera7) });
            var gameObject8 = (GameObject)UnityEngine.Object.Instantiate(scoreManager, new Vector3(), Quaternion.identity);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject8, "GetComponent", new object[] { "ScoreManager" }), "target", RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { "CameraScript" }), "scoreManager", UnityRuntimeServices.Invoke(gameObject8, "GetComponent", new object[] { "ScoreManager" }, typeof(MonoBehaviour)));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { "CameraScript" }), "SetSpeedometerOffset", new object[] { twoPlayerCameraOffset }, typeof(MonoBehaviour));
            // Player two's jump uses the SecondPlayerJump level.
            float jumpSpeed3 = this.GetJumpSpeed(PlayerPrefs.GetInt("SecondPlayerJump"));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }), "SetJumpingSpeed", new object[] { jumpSpeed3 }, typeof(MonoBehaviour));
        }
        // AI bikes spawn after the humans, so humans hold spawn points 1 and 2 and NextName gives
        // them their chosen colors before the AIs pop the rest.
        while (ais > 0)
        {
            this.SpawnAIBike();
            ais--;
        }
    }

    /// <summary>
    /// Refills the pool with all four player strings in this order; AI bikes take the remaining
    /// colors from the end of this order.
    /// </summary>
    private void MakeAllColorsAvailable()
    {
        colorsLeft = new UnityScript.Lang.Array();
        colorsLeft.Add(GameModerator.playerOneString);
        colorsLeft.Add(GameModerator.playerTwoString);
        colorsLeft.Add(GameModerator.playerThreeString);
        colorsLeft.Add(GameModerator.playerFourString);
    }

    /// <summary>
    /// Maximum speed is the MaximumSpeed preference scaled by a quarter per step: in DeathMatch
    /// CurrentLevel 0 gives 0.25 and level 3 gives 1.0; otherwise Speed is offset by 2, so Speed 0
    /// gives 0.5 and Speed 2 gives 1.0. Acceleration is copied unscaled.
    /// </summary>
    private void LoadSpeedSettings()
    {
        float speedFactor;
        if (PlayerPrefs.GetInt("DeathMatch") != 0)
        {
            speedFactor = PlayerPrefs.GetInt("CurrentLevel") + 1;
            speedFactor *= 0.25f;
        }
        else
        {
            speedFactor = PlayerPrefs.GetInt("Speed") + 2;
            speedFactor *= 0.25f;
        }
        BikeScript.bikeBaseMaximumSpeed = PlayerPrefs.GetFloat("MaximumSpeed") * speedFactor;
        BikeScript.bikeBaseAcceleration = PlayerPrefs.GetFloat("Acceleration");
    }

    /// <summary>
    /// Walls are 0.75 of the bike height and sit 0.1 of that height lower; WallScript reads these
    /// statics when each wall starts.
    /// </summary>
    private void LoadWallSettings()
    {
        WallScript.wallHeight = 0.75f * BikeScript.Height();
        WallScript.wallVerticalOffset = -0.1f * BikeScript.Height();
    }

    /// <summary>
    /// Jump speed is the JumpSpeed preference (27.2 when unset) times jumpLevel / 3: level 3 gives
    /// the full 27.2, level 1 about 9.07, level 0 gives 0.
    /// </summary>
    private float GetJumpSpeed(int jumpLevel)
    {
        float speedFactor = jumpLevel;
        speedFactor *= 0.33333334f;
        return PlayerPrefs.GetFloat("JumpSpeed", 27.2f) * speedFactor;
    }

    /// <summary>
    /// Runs on the first frame after Awake has built the match, removing the loader's object so the
    /// setup happens only once.
    /// </summary>
    public virtual void Update()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Advances the counter first, so successive calls return SpawnPoint1 through SpawnPoint4 in
    /// order; a fifth call logs and returns null.
    /// </summary>
    private Transform NextSpawnPoint()
    {
        spawnPointsUsed = spawnPointsUsed + 1;
        Transform result;
        if (spawnPointsUsed == 1)
        {
            result = GameObject.Find("SpawnPoint1").transform;
        }
        else if (spawnPointsUsed == 2)
        {
            result = GameObject.Find("SpawnPoint2").transform;
        }
        else if (spawnPointsUsed == 3)
        {
            result = GameObject.Find("SpawnPoint3").transform;
        }
        else if (spawnPointsUsed == 4)
        {
            result = GameObject.Find("SpawnPoint4").transform;
        }
        else
        {
            UnityEngine.Debug.Log("Ran out of spawn points!");
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Chooses the bike's color name from the counter NextSpawnPoint just advanced. Bike 1 with at
    /// least one human takes FirstPlayerColor, bike 2 with exactly two humans takes
    /// SecondPlayerColor, each removed from the pool so AIs cannot repeat it; anything else pops
    /// the pool's last entry. Example: one human choosing playerTwoString leaves one, three, four,
    /// so three AIs get four, three, one.
    /// </summary>
    private string NextName()
    {
        string result;
        int i;
        if (spawnPointsUsed == 1 && PlayerPrefs.GetInt("Humans") >= 1)
        {
            for (i = 0; i < colorsLeft.length; i++)
            {
                if (RuntimeServices.EqualityOperator(colorsLeft[i], PlayerPrefs.GetString("FirstPlayerColor")))
                {
                    colorsLeft.RemoveAt(i);
                }
            }
            result = PlayerPrefs.GetString("FirstPlayerColor");
        }
        else if (spawnPointsUsed == 2 && PlayerPrefs.GetInt("Humans") == 2)
        {
            for (i = 0; i < colorsLeft.length; i++)
            {
                if (RuntimeServices.EqualityOperator(colorsLeft[i], PlayerPrefs.GetString("SecondPlayerColor")))
                {
                    colorsLeft.RemoveAt(i);
                }
            }
            result = PlayerPrefs.GetString("SecondPlayerColor");
        }
        else
        {
            result = (string)RuntimeServices.Coerce(colorsLeft.Pop(), typeof(string));
        }
        return result;
    }

    /// <summary>
    /// Ceil(11 × Random.value) gives 1 to 11, with 0 only when the value is exactly 0, folded into
    /// scream1; for example 0.5 gives 5.5, rounded up to 6, selecting scream6.
    /// </summary>
    private AudioClip RandomScream()
    {
        int index = (int)Mathf.Ceil(11f * UnityEngine.Random.value);
        UnityEngine.Debug.Log(index);
        AudioClip result;
        if (index == 0 || index == 1)
        {
            result = scream1;
        }
        else if (index == 2)
        {
            result = scream2;
        }
        else if (index == 3)
        {
            result = scream3;
        }
        else if (index == 4)
        {
            result = scream4;
        }
        else if (index == 5)
        {
            result = scream5;
        }
        else if (index == 6)
        {
            result = scream6;
        }
        else if (index == 7)
        {
            result = scream7;
        }
        else if (index == 8)
        {
            result = scream8;
        }
        else if (index == 9)
        {
            result = scream9;
        }
        else if (index == 10)
        {
            result = screamA;
        }
        else if (index == 11)
        {
            result = screamB;
        }
        else
        {
            UnityEngine.Debug.Log("Something went wrong selecting a random scream!");
            result = null;
        }
        return result;
    }

    private GameObject SpawnBike()
    {
        // NextSpawnPoint must run before NextName, because NextName reads the counter it advances.
        Transform spawnPoint = NextSpawnPoint();
        var bikeObject = (GameObject)UnityEngine.Object.Instantiate(bike, spawnPoint.position, spawnPoint.rotation);
        string bikeName = NextName();
        RuntimeServices.SetProperty(RuntimeServices.Invoke(bikeObject, "GetComponent", new object[] { "BikeScript" }), "bikeName", bikeName);
        object bikeTransform = UnityRuntimeServices.GetProperty(bikeObject, "transform");
        // The colored body mesh is found by child name; its tint comes from GameModerator.colorMap
        // and its textures from this class's maps, all keyed by the same color name.
        object bodyTransform = UnityRuntimeServices.Invoke(bikeTransform, "Find", new object[] { "Light_Wheel_Main_Body_GEO" }, typeof(MonoBehaviour));
        object bikeColor = ((Hashtable)GameModerator.colorMap)[bikeName];
        object bodyRenderer = UnityRuntimeServices.GetProperty(bodyTransform, "renderer");
        // Renderer.material returns a per-renderer instance, so this tint and the textures below
        // affect only this bike.
        object bodyMaterial = UnityRuntimeServices.GetProperty(bodyRenderer, "material");
        RuntimeServices.SetProperty(bodyMaterial, "color", bikeColor);
        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
        {
            new UnityRuntimeServices.MemberValueTypeChange(bodyRenderer, "material", bodyMaterial),
            new UnityRuntimeServices.MemberValueTypeChange(bodyTransform, "renderer", bodyRenderer)
        });
        // _MainTex takes the base texture and _Illum the glow texture for this color.
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(bodyTransform, "renderer"), "material"), "SetTexture", new object[]
        {
            "_MainTex",
            RuntimeServices.GetSlice(this, "textureMap", new object[] { bikeName }),
        }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(bodyTransform, "renderer"), "material"), "SetTexture", new object[]
        {
            "_Illum",
            RuntimeServices.GetSlice(this, "luminousTextureMap", new object[] { bikeName }),
        }, typeof(MonoBehaviour));
        return bikeObject;
    }


    /// <summary>
    /// AI bikes get the AIPlayer component plus their own AudioSource holding one random scream; it
    /// stays silent until AIPlayer plays it, and linear rolloff fades it evenly with distance.
    /// </summary>
    private void SpawnAIBike()
    {
        GameObject bikeObject = SpawnBike();
        object aiPlayer = bikeObject.AddComponent("AIPlayer");
        object screamSource = bikeObject.AddComponent<AudioSource>();
        RuntimeServices.SetProperty(screamSource, "playOnAwake", false);
        RuntimeServices.SetProperty(screamSource, "loop", false);
        RuntimeServices.SetProperty(screamSource, "bypassEffects", true);
        RuntimeServices.SetProperty(screamSource, "volume", 1);
        RuntimeServices.SetProperty(screamSource, "rolloffMode", AudioRolloffMode.Linear);
        RuntimeServices.SetProperty(screamSource, "clip", RandomScream());
        RuntimeServices.SetProperty(aiPlayer, "scream", screamSource);
    }
}
