// The host's part: what the project's scene files and settings would hold, built in code.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Levels
{
    public static void Setup()
    {
        // Project settings: a bike's layer (9 to 12) does not collide with itself, so a bike and its
        // own fresh walls pass.
        for (int layer = 9; layer <= 12; layer++) Physics.IgnoreLayerCollision(layer, layer);
        // Build becomes the host's level builder; Program.Main calls Setup before its first
        // Host.LoadLevel, so level 0 already has a builder.
        Host.LevelBuilder = Build;
    }

    /// <summary>
    /// Builds one level from its number: 0 menu, 1 arena, 2 colour selection, 3 AI-only round; any
    /// other number builds nothing.
    /// </summary>
    static void Build(int level)
    {
        if (level == 0) Menu();
        if (level == 1) Arena();
        if (level == 2) ColorSelectionScreen();
        if (level == 3) AiOnlyRound();
    }

    // A game object with these components; every empty public Texture2D, Texture2D[] and AudioClip
    // field of a script gets a blank placeholder named after the field.
    public static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var type in components)
        {
            var c = go.AddComponent(type);
            // Only MonoBehaviour scripts get placeholders; engine components such as Renderer or
            // AudioSource stay as AddComponent made them.
            if (c is MonoBehaviour) Placeholders(c);
        }
        return go;
    }

    static void Placeholders(Component c)
    {
        // GetFields with no flags yields public fields, static ones included; a null field of a
        // type other than the three below, such as a GUISkin, is picked but stays null.
        foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null || f.GetValue(c) is Texture2D[] { Length: 0 }))
        {
            if (f.FieldType == typeof(Texture2D)) f.SetValue(c, Texture(f.Name));
            if (f.FieldType == typeof(Texture2D[])) f.SetValue(c, new[] { Texture(f.Name) });
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name, 1));
        }
    }

    /// <summary>
    /// A 1 by 1 texture named after its field, so each placeholder can be told apart by name.
    /// </summary>
    static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = Make(name, components);
        // Parenting comes before zeroing localPosition, so the child lands on the parent's origin
        // rather than the world origin.
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    static void Menu()
    {
        var menu = Make("Menu", typeof(NewMenu), typeof(AudioSource), typeof(AudioListener), typeof(AudioSwitch));
        menu.audio.clip = menu.GetComponent<NewMenu>().enterSound;
    }

    static void ColorSelectionScreen()
    {
        var screen = Make("Color Selection", typeof(ColorSelection), typeof(AudioSource), typeof(AudioListener), typeof(AudioSwitch));
        var selection = screen.GetComponent<ColorSelection>();
        // Display bikes sit at x = -2 and x = 2; ColorSelection.Start destroys bike2 and moves
        // bike1 to x = 0 unless the Humans pref is 2.
        selection.bike1 = DisplayBike("Bike 1", -2);
        selection.bike2 = DisplayBike("Bike 2", 2);
    }

    static GameObject DisplayBike(string name, float x)
    {
        var bike = Make(name, typeof(BikeSelectionShow), typeof(Renderer));
        bike.transform.position = new Vector3(x, 0, 0);
        // ColorSelection.Update finds these child names with transform.Find to recolour the bike,
        // so they must match there.
        Child(bike, "Light_Wheel_Main_Body_GEO", typeof(Renderer));
        Child(bike, "Light_Wheel_Lights_GEO", typeof(Renderer));
        return bike;
    }

    // Level 1: the moderator, the loader with its prefabs, and an object for split screen only.
    static void Arena()
    {
        var moderator = Make("Moderator", typeof(GameModerator), typeof(AudioSource), typeof(AudioSwitch));
        // Host.Prefab is handed builder methods, not built objects; the Score Manager tag below is
        // set on what it returns.
        moderator.GetComponent<GameModerator>().musicPlayer = Host.Prefab(MusicPlayerPrefab);
        var loader = Make("Loader", typeof(Loader)).GetComponent<Loader>();
        loader.arena = Host.Prefab(ArenaPrefab);
        loader.bike = Host.Prefab(BikePrefab);
        // The loader's wall is the same object BikePrefab stored in BikeScript.wall.
        loader.bikeWall = loader.bike.GetComponent<BikeScript>().wall;
        loader.playerCamera = Host.Prefab(() => Make("Player Camera", typeof(Camera), typeof(CameraScript)));
        loader.noPlayerCamera = Host.Prefab(() => Make("No Player Camera", typeof(Camera), typeof(HoveringCamera)));
        loader.scoreManager = Host.Prefab(() => Make("Score Manager", typeof(ScoreManager)));
        loader.scoreManager.tag = "Score Manager";
        Make("Split Screen Divider", typeof(TwoPlayerOnly));
    }

    // Level 3: the arena with four AI bikes and no humans.
    static void AiOnlyRound()
    {
        // These prefs are set before Arena builds the round and stay in PlayerPrefs, so Program
        // saves them to the prefs file at quit.
        PlayerPrefs.SetInt("Humans", 0);
        PlayerPrefs.SetInt("AIs", 4);
        PlayerPrefs.SetInt("DeathMatch", 0);
        Make("AI Game GUI", typeof(AIGameGUI));
        Arena();
    }

    /// <summary>
    /// Half the arena's side: the playable square runs from -100 to 100 on x and z.
    /// </summary>
    public const float ArenaHalfSize = 100;

    // Four walls tall enough for every ray around a square, and four spawn points facing inwards.
    static GameObject ArenaPrefab()
    {
        var arena = new GameObject("Arena");
        for (int i = 0; i < 4; i++)
        {
            var wall = Child(arena, "Arena Wall " + (i + 1), typeof(BoxCollider), typeof(Renderer));
            wall.tag = "Arena Wall";
            wall.transform.localRotation = Quaternion.Euler(0, 90 * i, 0);
            // Each wall turns 90 degrees more about y and is pushed out along its own forward
            // axis: i = 0 sits at (0, 5, 100.5), i = 1 at (100.5, 5, 0); with depth 1 the inner
            // face is at 100.
            wall.transform.position = wall.transform.rotation * new Vector3(0, 5, ArenaHalfSize + 0.5f);
            // Length 202 spans -101 to 101, so neighbouring walls overlap at the corners.
            wall.transform.localScale = new Vector3(2 * ArenaHalfSize + 2, 20, 1);
        }
        // Each entry is (x, z, yaw); yaw 0 looks along +z, so the spawn at z = -80 faces the
        // centre, and 180, 90 and 270 turn the others inward too.
        var spawns = new[] { (-20f, -80f, 0f), (20f, 80f, 180f), (-80f, 20f, 90f), (80f, -20f, 270f) };
        for (int i = 0; i < 4; i++)
        {
            var spawn = Child(arena, "SpawnPoint" + (i + 1), typeof(SpawnPoint));
            spawn.transform.position = new Vector3(spawns[i].Item1, 0.7f, spawns[i].Item2);
            spawn.transform.rotation = Quaternion.Euler(0, spawns[i].Item3, 0);
        }
        return arena;
    }

    static GameObject BikePrefab()
    {
        var bike = Make("Bike", typeof(BikeScript), typeof(AudioSource), typeof(Renderer), typeof(BoxCollider), typeof(CombineChildren), typeof(InitialBikeShow));
        bike.tag = "Player";
        var box = bike.GetComponent<BoxCollider>();
        box.isTrigger = true;
        // A trigger 2.1 wide, 4.8 tall and 5.2 long, so contacts arrive as trigger events rather
        // than physical pushes.
        box.size = new Vector3(2.1f, 4.8f, 5.2f);
        var script = bike.GetComponent<BikeScript>();
        script.audioSource = bike.audio;
        // Wall, bolt and explosion are separate top-level objects the bike script only refers to;
        // none is parented to the bike.
        script.wall = WallPrefab();
        script.bolt = Make("Bolt", typeof(LightningBolt), typeof(LineRenderer));
        script.explosion = ExplosionPrefab().GetComponent<Explosion>();
        bike.GetComponent<InitialBikeShow>().bikeScript = script;
        Child(bike, "Light_Wheel_Main_Body_GEO", typeof(Renderer));
        Child(bike, "Light_Wheel_Lights_GEO", typeof(Renderer));
        Child(bike, "Engine Sound", typeof(AudioSource), typeof(BikeSound));
        return bike;
    }

    static GameObject WallPrefab()
    {
        var wall = Make("Wall", typeof(WallScript), typeof(Renderer), typeof(BoxCollider));
        wall.GetComponent<WallScript>().ghost = Make("Ghost", typeof(LineRenderer));
        return wall;
    }

    static GameObject ExplosionPrefab()
    {
        var explosion = Make("Explosion", typeof(Explosion), typeof(ParticleEmitter), typeof(Renderer));
        var script = explosion.GetComponent<Explosion>();
        script.emitter = explosion.GetComponent<ParticleEmitter>();
        // These AudioSources are added outside Make, so the crash source gets its placeholder clip
        // here; the explode source gets none.
        script.explodeSoundEmitter = explosion.AddComponent<AudioSource>();
        script.crashSoundEmitter = explosion.AddComponent<AudioSource>();
        script.crashSoundEmitter.clip = new AudioClip("crashSound", 1);
        return explosion;
    }

    static GameObject MusicPlayerPrefab()
    {
        var player = Make("Music Player", typeof(MusicPlayer), typeof(AudioSource));
        player.tag = "Music Player";
        player.audio.playOnAwake = false;
        return player;
    }
}
