using UnityEngine;

/// <summary>
/// Counts Duration seconds down across scenes; the free gift is won when it reaches 0.
/// </summary>
public class FreeGiftCountDown : MonoBehaviour
{
    public static bool FreeGiftWon;
    public static FreeGiftCountDown instance;
    public float Duration;
    float timeLeft;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        StartCounter();
    }
    public void StartCounter()
    {
        FreeGiftWon = false;
        timeLeft = Duration;
    }
    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            FreeGiftWon = true;
        }
    }
}
