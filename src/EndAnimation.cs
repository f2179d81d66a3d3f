/*
 * Shows the end-of-level results unless the stored LevelEnd is "GameOver". It reads distance,
 * time, health and fuel from PlayerPrefs, rounds each up, fills the texts, sets each Counter's
 * target, then starts the chain at the distance bar. The distance and time counters run to ten
 * times the shown value. A random cash bonus is added, and TotalCoins grows by the sum of the
 * unscaled values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class EndAnimation : MonoBehaviour {

    public Animator distanceAnimatior;
    public Text distanceText;
    public Counter distanceCounter;

    public Animator timeAnimatior;
    public Text timeText;
    public Counter timeCounter;

    public Animator healthAnimatior;
    public Text healthText;
    public Counter healthCounter;

    public Animator fuelAnimatior;
    public Text fuelText;
    public Counter fuelCounter;

    public Animator cashAnimatior;
    public Text cashText;
    public Counter cashCounter;


    // Use this for initialization
    void Start () {
        if (!PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
        {
            show();
        }
    }

    // Update is called once per frame
    void Update () {
    
	}

    public void show()
    {
        int distance = Mathf.CeilToInt(PlayerPrefs.GetFloat("distance"));
        distanceText.text = distance.ToString();
        distanceCounter.maxValue = distance * 10;


        int time = Mathf.CeilToInt(PlayerPrefs.GetFloat("time"));
        timeText.text = time.ToString();
        timeCounter.maxValue = time * 10;

        int health = Mathf.CeilToInt(PlayerPrefs.GetFloat("health"));
        healthText.text = health.ToString();
        healthCounter.maxValue = health;

        int fuel = Mathf.CeilToInt(PlayerPrefs.GetFloat("fuel"));
        fuelText.text = fuel.ToString();
        fuelCounter.maxValue = fuel;

        // With int arguments Random.Range excludes the upper bound, so the bonus is 200 to 500.
        int cashBonus = Random.Range(200, 501);
        cashText.text = cashBonus.ToString();
        cashCounter.maxValue = cashBonus;

        StartCoroutine("Delayed");

        // Example: distance 12.3, time 40, health 75, fuel 30 and a bonus of 300 add
        // 13+40+75+30+300 = 458 to TotalCoins, while the distance counter runs to 130.
        PlayerPrefs.SetFloat("TotalCoins", PlayerPrefs.GetFloat("TotalCoins") + distance + time + health + fuel + cashBonus);
    }

    /// <summary>
    /// Only the distance counter is started here; each Counter starts the next one itself.
    /// </summary>
    IEnumerator Delayed()
    {
        yield return new WaitForSeconds(.2f);
        distanceAnimatior.SetBool("BarEnabled", true);
        StartCoroutine("DelayedCounter");
    }

    IEnumerator DelayedCounter()
    {
        yield return new WaitForSeconds(.8f);
        distanceCounter.done = true;
    }
}
