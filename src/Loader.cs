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
    public float singlePlayerCameraOffset;
    public float twoPlayerCameraOffset;
    public object textureMap;
    public object luminousTextureMap;
    public float bikeStartingHeight;
    public int spawnPointsUsed;
    public UnityScript.Lang.Array colorsLeft;

    public Loader()
    {
        singlePlayerCameraOffset = -192.98f;
        twoPlayerCameraOffset = -117.32f;
        bikeStartingHeight = 0.7f;
    }

    public virtual void Awake()
    {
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
        spawnPointsUsed = 0;
        int num;
        int num2;
        if (PlayerPrefs.GetInt("DeathMatch") != 0)
        {
            num = 1;
            num2 = 3;
        }
        else
        {
            num = PlayerPrefs.GetInt("Humans");
            num2 = PlayerPrefs.GetInt("AIs");
        }
        this.LoadSpeedSettings();
        this.LoadWallSettings();
        if (num == 0)
        {
            UnityEngine.Object.Instantiate(noPlayerCamera, bike.transform.position, bike.transform.rotation);
        }

        GameObject gameObject2;

        if (num == 1)
        {
            gameObject2 = this.SpawnBike();
            gameObject2.AddComponent("P1Control");
            gameObject2.AddComponent("P2Control");
            var gameObject3 = (GameObject)UnityEngine.Object.Instantiate(playerCamera, gameObject2.transform.position, gameObject2.transform.rotation);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject3, "GetComponent", new object[] { "CameraScript" }), "target", gameObject2);
            UnityRuntimeServices.Invoke(gameObject3, "AddComponent", new object[] { typeof(AudioListener) }, typeof(MonoBehaviour));
            var gameObject4 = (GameObject)UnityEngine.Object.Instantiate(scoreManager, new Vector3(), Quaternion.identity);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject4, "GetComponent", new object[] { "ScoreManager" }), "target", RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject3, "GetComponent", new object[] { "CameraScript" }), "scoreManager", UnityRuntimeServices.Invoke(gameObject4, "GetComponent", new object[] { "ScoreManager" }, typeof(MonoBehaviour)));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject3, "GetComponent", new object[] { "CameraScript" }), "SetSpeedometerOffset", new object[] { singlePlayerCameraOffset }, typeof(MonoBehaviour));
            float jumpSpeed = this.GetJumpSpeed((int)PlayerPrefs.GetInt("FirstPlayerJump"));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }), "SetJumpingSpeed", new object[] { jumpSpeed }, typeof(MonoBehaviour));
        }
        if (num == 2)
        {
            gameObject2 = this.SpawnBike();
            gameObject2.AddComponent("P1Control");
            var gameObject5 = (GameObject)UnityEngine.Object.Instantiate(playerCamera, gameObject2.transform.position, gameObject2.transform.rotation);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject5, "GetComponent", new object[] { "CameraScript" }), "target", gameObject2);
            UnityRuntimeServices.Invoke(gameObject5, "AddComponent", new object[] { typeof(AudioListener) }, typeof(MonoBehaviour));
            object camera5 = UnityRuntimeServices.GetProperty(gameObject5, "camera");
            RuntimeServices.SetProperty(camera5, "rect", new Rect(0, 0.5f, 1, 0.5f));
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(gameObject5, "camera", camera5) });
            var gameObject6 = (GameObject)UnityEngine.Object.Instantiate(scoreManager, new Vector3(), Quaternion.identity);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject6, "GetComponent", new object[] { "ScoreManager" }), "target", RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject5, "GetComponent", new object[] { "CameraScript" }), "scoreManager", UnityRuntimeServices.Invoke(gameObject6, "GetComponent", new object[] { "ScoreManager" }, typeof(MonoBehaviour)));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject5, "GetComponent", new object[] { "CameraScript" }), "SetSpeedometerOffset", new object[] { twoPlayerCameraOffset }, typeof(MonoBehaviour));
            float jumpSpeed2 = this.GetJumpSpeed((int)PlayerPrefs.GetInt("FirstPlayerJump"));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }), "SetJumpingSpeed", new object[] { jumpSpeed2 }, typeof(MonoBehaviour));
            gameObject2 = this.SpawnBike();
            gameObject2.AddComponent("P2Control");
            var gameObject7 = (GameObject)UnityEngine.Object.Instantiate(playerCamera, gameObject2.transform.position, gameObject2.transform.rotation);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { "CameraScript" }), "target", gameObject2);
            UnityRuntimeServices.Invoke(gameObject7, "AddComponent", new object[] { typeof(AudioListener) }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { typeof(AudioListener) }), "enabled", false);
            object camera7 = UnityRuntimeServices.GetProperty(gameObject7, "camera");
            RuntimeServices.SetProperty(camera7, "rect", new Rect(0, 0, 1, 0.5f));
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(gameObject7, "camera", camera7) });
            var gameObject8 = (GameObject)UnityEngine.Object.Instantiate(scoreManager, new Vector3(), Quaternion.identity);
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject8, "GetComponent", new object[] { "ScoreManager" }), "target", RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }));
            RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { "CameraScript" }), "scoreManager", UnityRuntimeServices.Invoke(gameObject8, "GetComponent", new object[] { "ScoreManager" }, typeof(MonoBehaviour)));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject7, "GetComponent", new object[] { "CameraScript" }), "SetSpeedometerOffset", new object[] { twoPlayerCameraOffset }, typeof(MonoBehaviour));
            float jumpSpeed3 = this.GetJumpSpeed((int)PlayerPrefs.GetInt("SecondPlayerJump"));
            UnityRuntimeServices.Invoke(RuntimeServices.Invoke(gameObject2, "GetComponent", new object[] { "BikeScript" }), "SetJumpingSpeed", new object[] { jumpSpeed3 }, typeof(MonoBehaviour));
        }
        while (num2 > 0)
        {
            this.SpawnAIBike();
            num2--;
        }
    }

    private void MakeAllColorsAvailable()
    {
        colorsLeft = new UnityScript.Lang.Array();
        colorsLeft.Add(GameModerator.playerOneString);
        colorsLeft.Add(GameModerator.playerTwoString);
        colorsLeft.Add(GameModerator.playerThreeString);
        colorsLeft.Add(GameModerator.playerFourString);
    }

    private void LoadSpeedSettings()
    {
        float num;
        if (PlayerPrefs.GetInt("DeathMatch") != 0)
        {
            num = (float)checked(PlayerPrefs.GetInt("CurrentLevel") + 1);
            num *= 0.25f;
        }
        else
        {
            num = (float)checked(PlayerPrefs.GetInt("Speed") + 2);
            num *= 0.25f;
        }
        BikeScript.bikeBaseMaximumSpeed = PlayerPrefs.GetFloat("MaximumSpeed") * num;
        BikeScript.bikeBaseAcceleration = PlayerPrefs.GetFloat("Acceleration");
    }

    private void LoadWallSettings()
    {
        WallScript.wallHeight = 0.75f * BikeScript.Height();
        WallScript.wallVerticalOffset = -0.1f * BikeScript.Height();
    }

    private float GetJumpSpeed(int jumpLevel)
    {
        float num = (float)jumpLevel;
        num *= 0.33333334f;
        return PlayerPrefs.GetFloat("JumpSpeed", 27.2f) * num;
    }

    public virtual void Update()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private Transform NextSpawnPoint()
    {
        spawnPointsUsed = checked(spawnPointsUsed + 1);
        int num = spawnPointsUsed;
        Transform result;
        if (num == 1)
        {
            result = GameObject.Find("SpawnPoint1").transform;
        }
        else if (num == 2)
        {
            result = GameObject.Find("SpawnPoint2").transform;
        }
        else if (num == 3)
        {
            result = GameObject.Find("SpawnPoint3").transform;
        }
        else if (num == 4)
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

    private string NextName()
    {
        int num = spawnPointsUsed;
        string result;
        int num2;
        if (num == 1 && PlayerPrefs.GetInt("Humans") >= 1)
        {
            for (num2 = 0; num2 < colorsLeft.length; num2 = checked(num2 + 1))
            {
                if (RuntimeServices.EqualityOperator(colorsLeft[num2], PlayerPrefs.GetString("FirstPlayerColor")))
                {
                    colorsLeft.RemoveAt(num2);
                }
            }
            result = PlayerPrefs.GetString("FirstPlayerColor");
        }
        else if (num == 2 && PlayerPrefs.GetInt("Humans") == 2)
        {
            for (num2 = 0; num2 < colorsLeft.length; num2 = checked(num2 + 1))
            {
                if (RuntimeServices.EqualityOperator(colorsLeft[num2], PlayerPrefs.GetString("SecondPlayerColor")))
                {
                    colorsLeft.RemoveAt(num2);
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

    private AudioClip RandomScream()
    {
        float value = UnityEngine.Random.value;
        int num = checked((int)Mathf.Ceil(11f * value));
        UnityEngine.Debug.Log(num);
        int num2 = num;
        AudioClip result;
        if (num2 == 0 || num2 == 1)
        {
            result = scream1;
        }
        else if (num2 == 2)
        {
            result = scream2;
        }
        else if (num2 == 3)
        {
            result = scream3;
        }
        else if (num2 == 4)
        {
            result = scream4;
        }
        else if (num2 == 5)
        {
            result = scream5;
        }
        else if (num2 == 6)
        {
            result = scream6;
        }
        else if (num2 == 7)
        {
            result = scream7;
        }
        else if (num2 == 8)
        {
            result = scream8;
        }
        else if (num2 == 9)
        {
            result = scream9;
        }
        else if (num2 == 10)
        {
            result = screamA;
        }
        else if (num2 == 11)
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
        Loader loader = this;
        Transform transform = loader.NextSpawnPoint();
        var gameObject = (GameObject)UnityEngine.Object.Instantiate(loader.bike, transform.position, transform.rotation);
        string text = loader.NextName();
        RuntimeServices.SetProperty(RuntimeServices.Invoke(gameObject, "GetComponent", new object[] { "BikeScript" }), "bikeName", text);
        object property = UnityRuntimeServices.GetProperty(gameObject, "transform");
        object arguments = "Light_Wheel_Main_Body_GEO";
        object gameObject2 = UnityRuntimeServices.Invoke(property, "Find", new object[] { arguments }, typeof(MonoBehaviour));
        object bikeColor = ((Hashtable)GameModerator.colorMap)[text];
        object bodyRenderer = UnityRuntimeServices.GetProperty(gameObject2, "renderer");
        object bodyMaterial = UnityRuntimeServices.GetProperty(bodyRenderer, "material");
        RuntimeServices.SetProperty(bodyMaterial, "color", bikeColor);
        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]
        {
            new UnityRuntimeServices.MemberValueTypeChange(bodyRenderer, "material", bodyMaterial),
            new UnityRuntimeServices.MemberValueTypeChange(gameObject2, "renderer", bodyRenderer)
        });
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(gameObject2, "renderer"), "material"), "SetTexture", new object[]
        {
            "_MainTex",
            RuntimeServices.GetSlice(this, "textureMap", new object[] { text }),
        }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(gameObject2, "renderer"), "material"), "SetTexture", new object[]
        {
            "_Illum",
            RuntimeServices.GetSlice(this, "luminousTextureMap", new object[] { text }),
        }, typeof(MonoBehaviour));
        return gameObject;
    }


    private void SpawnAIBike()
    {
        Loader loader = this;
        GameObject gameObject = loader.SpawnBike();
        object gameObject2 = gameObject.AddComponent("AIPlayer");
        object obj = gameObject.AddComponent<AudioSource>();
        RuntimeServices.SetProperty(obj, "playOnAwake", false);
        RuntimeServices.SetProperty(obj, "loop", false);
        RuntimeServices.SetProperty(obj, "bypassEffects", true);
        RuntimeServices.SetProperty(obj, "volume", 1);
        RuntimeServices.SetProperty(obj, "rolloffMode", AudioRolloffMode.Linear);
        RuntimeServices.SetProperty(obj, "clip", loader.RandomScream());
        RuntimeServices.SetProperty(gameObject2, "scream", obj);
    }
}
