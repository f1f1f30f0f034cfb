// Stand-in for the Unity engine's UI components (UnityEngine.UI): what the scripts set, and a click
// for the example to raise.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public enum Type { Simple, Filled }
        public Type type;
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
        /// <summary>What the scene binds to a click, as Unity's OnClick list.</summary>
        public Action onClick;
    }

    public class Slider : Component
    {
        public float value;
        public float maxValue = 1;
    }
}
