// Stand-in for part of the Unity engine, written for this project: the UI (Text, Image, Button).
namespace UnityEngine.UI;

using UnityEngine.Events;

public class Graphic : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public bool raycastTarget { get; set; } = true;
}

public class Text : Graphic
{
    string value = "";

    // A change to a different text prints "Text <path>: <text>".
    public string text
    {
        get => value;
        set
        {
            value ??= "";
            if (value == this.value) return;
            this.value = value;
            Host.Show($"Text {Host.PathOf(gameObject)}: {Host.OneLine(value)}");
        }
    }
}

public class Image : Graphic
{
    float fill = 1;
    public Sprite sprite { get; set; }
    public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
}

public class Button : MonoBehaviour
{
    public UnityEvent onClick { get; set; } = new UnityEvent();
}
