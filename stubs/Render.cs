// Stand-in for Unity's rendering components: renderers, materials, line renderers, particle
// emitters, cameras and gizmos keep their state for the host to read; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            properties = new Dictionary<string, object>(source.properties);
        }

        /// <summary>
        /// The value only goes into properties, so SetColor("_Color", c) leaves color as it was,
        /// whereas in Unity color and the _Color property are one value.
        /// </summary>
        public void SetColor(string propertyName, Color value) => properties[propertyName] = value;
        public void SetTexture(string propertyName, Texture value) => properties[propertyName] = value;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();

        internal override void Cloned() => material = new Material(material);
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        internal override void Cloned()
        {
            base.Cloned();
            positions = (Vector3[])positions.Clone();
        }
    }

    public struct Particle
    {
        public Vector3 position, velocity;
    }

    public class ParticleEmitter : Component
    {
        public Particle[] particles { get; set; } = new Particle[0];

        // Puts count particles at random points within half a unit of the emitter.
        public void Emit(int count)
        {
            var all = new List<Particle>(particles);
            for (int i = 0; i < count; i++)
                all.Add(new Particle { position = transform.position + new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f) });
            particles = all.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public float pixelHeight => pixelRect.height;
    }

    public static class Gizmos
    {
        public static readonly List<(string shape, Vector3 center, Vector3 size, Color color)> drawn = new List<(string, Vector3, Vector3, Color)>();
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) => drawn.Add(("WireCube", center, size, color));
    }
}
