/*
 * Shows the chosen level's objective from Objectives[level - 1], remembers that level, and on Play
 * passes it to LevelSelection.GotoLevl.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePopUp : MonoBehaviour
{
    public LevelSelection levelSelection;
    public Text ObjectiveText;
    public string[] Objectives;
    int level;

    public void ShowObjective(int level)
    {
        this.level = level;
        ObjectiveText.text = Objectives[level - 1];
    }
    public void Play()
    {
        levelSelection.GotoLevl(level);
    }
}
