using UnityEngine;

public enum FailType
{
    Crash,
    SignalJumped,
    TimeUp
}

/// <summary>
/// The running level's state that the result screens and the level camera read.
/// </summary>
public class TrainController : MonoBehaviour
{
    public static TrainController instance;
    public int CurLevel;
    public int LevelStars;
    public int TotalXP;
    public FailType failType;
    public SplineController Scon;

    void Awake()
    {
        instance = this;
    }
}
