/*
 * Shows a loading screen that fills Bar from 0 to 1 in 100 steps, then loads the scene named in
 * the static LevelToGO, which other screens set before opening this one. A random tip is shown
 * meanwhile.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{
    public Image Bar;
    /// <summary>
    /// Used when no screen set a target before this scene loaded.
    /// </summary>
    public static string LevelToGO = "Menu";
    public int value;

    public Text infotext;
    public string[] infoMsgs;
 
    void Start()
    {
        StartCoroutine(DummyCounter());

        // The int overload's upper bound is exclusive, so rand is 0, 1 or 2, matching the three
        // tips.
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            infotext.text = "Tip : Drive with in speed limit to earn more XP";
        }
       if(rand==1)
        {
            infotext.text = "Tip : Upgrade engine for better performance";
        }
       if(rand==2)
        {
            infotext.text = "Tip : Don't forget to blow horn at crossing";
        }

    }
    IEnumerator DummyCounter()
    {
  
         while (value <100)
        {
            value++;
            Bar.fillAmount = value * 0.01f;
            // WaitForSeconds resumes no sooner than the next frame, so each step takes at least a
            // frame. At 60 fps the fill lasts about 1.7 s.
            yield return new WaitForSeconds(0.003f);
        }

        if (value == 100)
        {
            Application.LoadLevel(LevelToGO);
        }

    }
 
 void Update()
    {
   
    } 

}
