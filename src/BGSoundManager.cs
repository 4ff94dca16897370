using UnityEngine;

/// <summary>
/// Background music across scenes: Sources[0] the menu music, Sources[1] the game music.
/// </summary>
public class BGSoundManager : MonoBehaviour
{
    public static BGSoundManager instance;
    public AudioSource[] Sources;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
