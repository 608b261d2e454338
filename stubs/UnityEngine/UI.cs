// Stand-in for Unity's UI (UnityEngine.UI), not the engine itself: the controls keep what they are
// given; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
