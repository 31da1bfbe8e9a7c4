// Stand-in for Unity's engine, written from this project's calls (see the README's "Unity stand-in"); not Unity's code.
// Rendering state is kept for the game and the tests to read; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        // The few built-in shaders that this stand-in knows; Find gives null for any other name.
        static readonly string[] builtIn = { "Standard", "Unlit/Color" };
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        Shader() { }

        public static Shader Find(string name) => builtIn.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        Material() { }

        public Material(Shader shader) { name = shader.name; }

        internal Material Copy()
        {
            var copy = new Material { name = name + " (Instance)", color = color };
            foreach (var pair in floats) copy.floats[pair.Key] = pair.Value;
            return copy;
        }

        public Color color { get; set; } = Color.white;
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0;

        // Blends the colour and every float value of the two materials.
        public void Lerp(Material start, Material end, float t)
        {
            color = Color.Lerp(start.color, end.color, t);
            foreach (int id in start.floats.Keys.Union(end.floats.Keys))
                floats[id] = start.GetFloat(id) + (end.GetFloat(id) - start.GetFloat(id)) * t;
        }
    }

    public class Renderer : Component
    {
        Material assigned;
        [NonSerialized] Material own;

        // The getter gives this renderer's own copy, so changes never reach the shared asset.
        public Material material
        {
            get
            {
                if (own is null && !(assigned is null)) own = assigned.Copy();
                return own;
            }
            set { assigned = value; own = null; }
        }

        public Material sharedMaterial => assigned;
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; private set; }
        public float endWidth { get; private set; }
        public int positionCount => positions.Length;

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    // Sound is not played.
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, bool> bools;

        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        /// <summary>
        /// An unknown name gives false silently here; Unity also gives false but logs a warning
        /// that the parameter does not exist.
        /// </summary>
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out bool value) && value;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Scene view while the game runs
        /// in the editor.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
