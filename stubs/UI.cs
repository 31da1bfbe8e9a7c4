// Stand-in for Unity's UI package, written from this project's calls (see the README's "Unity stand-in"); not Unity's code.
// Plain components that keep what the game writes to them.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; } = 14;
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
        public float maxValue { get; set; } = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Outline : Behaviour { }
}
