// Stand-in for Unity's UI module (UnityEngine.UI), not Unity itself: the text and image components
// that the game's screens write to. Nothing is drawn.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text = "";
}

public class Image : Component
{
    public float fillAmount = 1;
    public Color color = new Color(1, 1, 1, 1);
}
