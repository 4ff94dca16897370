using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a black image over the screen in 1 s: FadeIn(true) clears it, FadeIn(false) darkens it.
/// </summary>
public class SceneFader : MonoBehaviour
{
    public static SceneFader instance;
    public Image FadeImage;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void FadeIn(bool fadeIn)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(fadeIn ? 1 : 0, fadeIn ? 0 : 1));
    }
    IEnumerator Fade(float from, float to)
    {
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            FadeImage.color = new Color(0, 0, 0, Mathf.Lerp(from, to, t));
            yield return null;
        }
        FadeImage.color = new Color(0, 0, 0, to);
    }
}
