/*
 * Runs a per-level countdown clock. Start picks the starting minutes from the saved level number
 * and clears the end-of-level keys in PlayerPrefs. Each Update then ticks seconds down from frame
 * time and writes "minutes : seconds" to the Text on the same GameObject. When the clock reads 0 :
 * 0, it records a game-over result, calls TimesUp on the assigned GameController and disables
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    /// <summary>
    /// Minutes still on the clock; set in Start and decremented each time seconds wraps past zero.
    /// </summary>
    float minutes;
    /// <summary>
    /// Whole seconds shown beside minutes; it starts at 0, so the first Update wraps it at once.
    /// </summary>
    float seconds;
    /// <summary>
    /// Hundredths of a second left in the current second; Update drains 100 per second and refills
    /// it to 100 whenever it runs out.
    /// </summary>
    float miliseconds;
    public GameController game_contr;
    private static Dictionary<string, int> ct;

    void Start()
    {
        // A normal time scale is needed because the countdown is driven by Time.deltaTime, which
        // stays zero while time is scaled to zero.
        Time.timeScale = 1;
        // Cleared so that values left by an earlier time-up are not read as this level's outcome;
        // Update sets them again when time runs out.
        PlayerPrefs.SetString("LevelEnd", "");
        PlayerPrefs.SetInt("timeUp", 0);
        PlayerPrefs.Save();
        string level =PlayerPrefs.GetInt("Level").ToString();

        // Times repeat in a five-level cycle of 5, 5, 6, 5 and 8 minutes, e.g. level 13 is third
        // in its cycle and gets 6. A level outside 1 to 40 leaves minutes at its default of 0.
        switch (level)
        {
            case "1":
                {
                    minutes = 5;
                    break;
                }
            case "2":
                {
                    minutes = 5;
                    break;
                }
            case "3":
                {
                    minutes = 6;
                    break;
                }
            case "4":
                {
                    minutes = 5;
                    break;
                }
            case "5":
                {
                    minutes = 8;
                    break;
                }
            case "6":
                {
                    minutes = 5;
                    break;
                }
            case "7":
                {
                    minutes = 5;
                    break;
                }
            case "8":
                {
                    minutes = 6;
                    break;
                }
            case "9":
                {
                    minutes = 5;
                    break;
                }
            case "10":
                {
                    minutes = 8;
                    break;
                }
            case "11":
                {
                    minutes = 5;
                    break;
                }
            case "12":
                {
                    minutes = 5;
                    break;
                }
            case "13":
                {
                    minutes = 6;
                    break;
                }
            case "14":
                {
                    minutes = 5;
                    break;
                }
            case "15":
                {
                    minutes = 8;
                    break;
                }
            case "16":
                {
                    minutes = 5;
                    break;
                }
            case "17":
                {
                    minutes = 5;
                    break;
                }
            case "18":
                {
                    minutes = 6;
                    break;
                }
            case "19":
                {
                    minutes = 5;
                    break;
                }
            case "20":
                {
                    minutes = 8;
                    break;
                }
            case "21":
                {
                    minutes = 5;
                    break;
                }
            case "22":
                {
                    minutes = 5;
                    break;
                }
            case "23":
                {
                    minutes = 6;
                    break;
                }
            case "24":
                {
                    minutes = 5;
                    break;
                }
            case "25":
                {
                    minutes = 8;
                    break;
                }
            case "26":
                {
                    minutes = 5;
                    break;
                }
            case "27":
                {
                    minutes = 5;
                    break;
                }
            case "28":
                {
                    minutes = 6;
                    break;
                }
            case "29":
                {
                    minutes = 5;
                    break;
                }
            case "30":
                {
                    minutes = 8;
                    break;
                }
            case "31":
                {
                    minutes = 5;
                    break;
                }
            case "32":
                {
                    minutes = 5;
                    break;
                }
            case "33":
                {
                    minutes = 6;
                    break;
                }
            case "34":
                {
                    minutes = 5;
                    break;
                }
            case "35":
                {
                    minutes = 8;
                    break;
                }
            case "36":
                {
                    minutes = 5;
                    break;
                }
            case "37":
                {
                    minutes = 5;
                    break;
                }
            case "38":
                {
                    minutes = 6;
                    break;
                }
            case "39":
                {
                    minutes = 5;
                    break;
                }
            case "40":
                {
                    minutes = 8;
                    break;
                }
        }
    }

    void Update()
    {

        // On the first frame both counters are 0, so minutes drops by one and seconds becomes 59:
        // level 3 starts at 6 and first shows 5 : 59. After that, each refill takes one second
        // off, and a refill at 0 seconds borrows a minute instead.
        if (miliseconds <= 0)
        {
            if (seconds <= 0)
            {
                minutes--;
                seconds = 59;
            }
            else if (seconds >= 0)
            {
                seconds--;
            }

            miliseconds = 100;
        }

        // Scaling by 100 makes a refill of 100 last one second of scaled game time; a 0.02 s frame
        // removes 2.
        miliseconds -= Time.deltaTime * 100;
        // Values are not zero-padded, so nine seconds shows as "4 : 9".
        gameObject.GetComponent<Text>().text = string.Format(
                    "{0} : {1}",
                    minutes, seconds);


        // Checked after the tick, so this fires on the frame that 0 : 0 first shows, then the
        // countdown stops so it fires once.
        if (minutes == 0 && seconds == 0)
        {
            // Records that the level ended with time up; Save writes the keys out before
            // GameController.TimesUp runs.
            PlayerPrefs.SetString("LevelEnd", "GameOver");
            PlayerPrefs.SetInt("timeUp", 1);
            PlayerPrefs.Save();
             game_contr.TimesUp();
            enabled = false;
        }
    }
    IEnumerator TimesUp_Delay()
    {
        yield return new WaitForSeconds(3f);
    }
    /// <summary>
    /// After the first frame this is one below the level's configured minutes.
    /// </summary>
    public float getMin()
    {
        return minutes;
    }
}
