using UnityEngine;

/// <summary>
/// A level on the map. LevelSelection sets its number, lock and stars in Awake.
/// </summary>
public class LevelButton : MonoBehaviour
{
    public int LevelNum;
    public bool unLocked;
    public GameObject FlareEffect;
    public int starsGot;
    public GameObject[] Stars;

    void Start()
    {
        for (int i = 0; i < starsGot; i++)
        {
            Stars[i].SetActive(true);
        }
    }
}
