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
        Host.LevelBuilder = Build;
    }

    static void Build(int level)
    {
        if (level == 0) Menu();
        if (level == 2) ColorSelectionScreen();
    }

    // A game object with these components; every empty public Texture2D, Texture2D[] and AudioClip
    // field of a script gets a blank placeholder named after the field.
    public static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var type in components)
        {
            var c = go.AddComponent(type);
            if (c is MonoBehaviour) Placeholders(c);
        }
        return go;
    }

    static void Placeholders(Component c)
    {
        foreach (var f in c.GetType().GetFields().Where(f => f.GetValue(c) == null || f.GetValue(c) is Texture2D[] { Length: 0 }))
        {
            if (f.FieldType == typeof(Texture2D)) f.SetValue(c, Texture(f.Name));
            if (f.FieldType == typeof(Texture2D[])) f.SetValue(c, new[] { Texture(f.Name) });
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name, 1));
        }
    }

    static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var child = Make(name, components);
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
        selection.bike1 = DisplayBike("Bike 1", -2);
        selection.bike2 = DisplayBike("Bike 2", 2);
    }

    static GameObject DisplayBike(string name, float x)
    {
        var bike = Make(name, typeof(BikeSelectionShow), typeof(Renderer));
        bike.transform.position = new Vector3(x, 0, 0);
        Child(bike, "Light_Wheel_Main_Body_GEO", typeof(Renderer));
        Child(bike, "Light_Wheel_Lights_GEO", typeof(Renderer));
        return bike;
    }
}
