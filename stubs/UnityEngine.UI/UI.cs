// Stand-in for Unity's UI package: Text, Image and Button hold their state (text, colour, font,
// fill, interactable, click listeners); nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font = Resources.Load<Font>("Arial");
        public int resizeTextMaxSize = 40;
        public bool resizeTextForBestFit;
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
