// Stand-in of Unity's UI: the graphics and buttons that the menus switch on and off. No rendering.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        // The button's own Image, as Unity's button shows itself with.
        public Image image => GetComponent<Image>();
    }
}
