using UnityEngine;

/// <summary>
/// The menu's store panel. Menu sends TweenStore when it opens the panel.
/// </summary>
public class Store : MonoBehaviour
{
    public GameObject[] AllButtons;

    public void TweenStore()
    {
        for (int i = 0; i < AllButtons.Length; i++)
        {
            iTween.ScaleFrom(AllButtons[i], iTween.Hash("x", .4f, "time", 1, "easetype", iTween.EaseType.easeOutElastic));
        }
    }
}
