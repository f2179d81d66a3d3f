/*
 * Drives the end-of-level screen from values the gameplay scene left in PlayerPrefs. Start first
 * decides whether the rate prompt shows, then reads health, fuel and time and branches on
 * LevelEnd. A game over shows the failure text chosen by timeUp, while a completion shows stars
 * from RatingStart and advances the progress counter of the current mode. Update reveals the
 * navigation buttons once lastCounter reports done, and the click listeners load the next scene
 * behind the Loading overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour
{

    public AudioClip clickSound;
    public GameObject homeButton;
    public GameObject RefreshButton;
    public GameObject NextButton;
    public GameObject RateDialog;
    public GameObject RateDialogYesButton;
    public GameObject RateDialogNoButton;
    public GameObject overText;
    public GameObject CompleteText;
    public GameObject dialogue;
    public GameObject TimesUptext;
    public GameObject fueltext;
    public GameObject healthtext;
    public GameObject fallDowntext;
    public GameObject Loading;
    public GameObject[] Stars;
    public Counter lastCounter;
    /// <summary>
    /// These are filled from PlayerPrefs in Start. RatingStart uses health, time and fuel, so it
    /// must run after they are loaded.
    /// </summary>
    private float health;
    private float fuel;
    private float time;
    private float distance;
    // Use this for initialization
    void Start()
    {
        Manage_Rate_Us();
        health = PlayerPrefs.GetFloat("health");
        fuel = PlayerPrefs.GetFloat("fuel");
        time = PlayerPrefs.GetFloat("time");
        distance = PlayerPrefs.GetFloat("distance");
        if (PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
        {
            overText.SetActive(true);
            CompleteText.SetActive(false);
            homeButton.SetActive(true);
            RefreshButton.SetActive(true);
            // timeUp picks the reason text: 1 shows TimesUptext, 2 fueltext, 3 healthtext and 4
            // fallDowntext. Any other value shows none.
            if (PlayerPrefs.GetInt("timeUp") == 1)
            {
                TimesUptext.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("timeUp") == 2)
            {
                fueltext.SetActive(true);

            }
            else if (PlayerPrefs.GetInt("timeUp") == 3)
            {
                healthtext.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("timeUp") == 4)
            {
                fallDowntext.SetActive(true);
            }


        }
        else
        {
            RatingStart();
            overText.SetActive(false);
            TimesUptext.SetActive(false);
            CompleteText.SetActive(true);
            // Each mode numbers its levels in a block of ten, so the local index is Level minus 10
            // for each earlier mode. The counter moves only when the finished level is the newest
            // one unlocked. For example, mode 2 with Level 13 and unlocking_jeep_pref 3 raises the
            // counter to 4, while replaying Level 12 changes nothing.
            if (PlayerPrefs.GetInt("unlocking_truck_pref") == PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("mode") == 1)
            {
                // Growth stops at 10, the size of one block.
                if (PlayerPrefs.GetInt("unlocking_truck_pref") < 10)
                {
                    PlayerPrefs.SetInt("unlocking_truck_pref", PlayerPrefs.GetInt("unlocking_truck_pref") + 1);
                    PlayerPrefs.Save();
                }
            }
            else if (PlayerPrefs.GetInt("unlocking_jeep_pref") == PlayerPrefs.GetInt("Level") - 10 && PlayerPrefs.GetInt("mode") == 2)
            {
                if (PlayerPrefs.GetInt("unlocking_jeep_pref") < 10)
                {
                    PlayerPrefs.SetInt("unlocking_jeep_pref", PlayerPrefs.GetInt("unlocking_jeep_pref") + 1);
                    PlayerPrefs.Save();
                }
            }
            else if (PlayerPrefs.GetInt("unlocking_tractor_pref") == PlayerPrefs.GetInt("Level") - 20 && PlayerPrefs.GetInt("mode") == 3)
            {
                if (PlayerPrefs.GetInt("unlocking_tractor_pref") < 10)
                {
                    PlayerPrefs.SetInt("unlocking_tractor_pref", PlayerPrefs.GetInt("unlocking_tractor_pref") + 1);
                    PlayerPrefs.Save();
                }
            }
            else if (PlayerPrefs.GetInt("unlocking_bike_pref") == PlayerPrefs.GetInt("Level") - 30 && PlayerPrefs.GetInt("mode") == 4)
            {
                if (PlayerPrefs.GetInt("unlocking_bike_pref") < 10)
                {
                    PlayerPrefs.SetInt("unlocking_bike_pref", PlayerPrefs.GetInt("unlocking_bike_pref") + 1);
                    PlayerPrefs.Save();
                }
            }
        }
        Debug.Log("pref" + PlayerPrefs.GetInt("Level"));
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the buttons appear on the first frame after the counter finishes
        // and stay switched on after that.
        if (lastCounter.done)
        {
            homeButton.SetActive(true);
            RefreshButton.SetActive(true);
            NextButton.SetActive(true);

        }
    }
    /// <summary>
    /// Home button click listener
    /// </summary>
    public void homeButton_OnClickListener()
    {
        Loading.SetActive(true);
        Application.LoadLevel("Home");
    }
    /// <summary>
    /// Refresh button click listener
    /// </summary>
    public void RefreshButton_OnClickListener()
    {
        Loading.SetActive(true);
        Application.LoadLevel("GamePlay");
    }
    /// <summary>
    /// Next button click listener
    /// </summary>
    public void NextButton_OnClickListener()
    {
        Loading.SetActive(true);
        // The interstitial is requested before the scene load starts.
        AdNetwork.Chartboost_Interstitial_Show();
        UnityEngine.SceneManagement.SceneManager.LoadScene("ModeSelection");
    }

    IEnumerator Delay_For_()
    {
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetInt("mode") == 1)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("LevelSelection3");
        }
        else if (PlayerPrefs.GetInt("mode") == 2)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("LevelSelection4");
        }
    }

    /// <summary>
    /// Rate dialog yes button click listener
    /// </summary>
    public void RateDialogYesButton_YesButton_OnClickListener()
    {
        // Saves rate as 1 and opens the link that AdNetwork.rateUsLink returns. In both rate
        // listeners, the main dialogue is shown once the prompt closes.
        PlayerPrefs.SetInt("rate", 1);
        PlayerPrefs.Save();
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
        Application.OpenURL(AdNetwork.rateUsLink());

    }
    /// <summary>
    /// Rate dialog no button click listener
    /// </summary>
    public void RateDialogNoButton_NoButton_OnClickListener()
    {
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }
    public void RatingStart()
    {
        // Time weighs twenty times as much as health or fuel. For example, health 40, time 2 and
        // fuel 30 give 110, which lights Stars 0, 1 and 5. Stars needs at least six entries, and
        // entries 0 to 2 are only switched on here, never off.
        float score = health + (time * 20) + fuel;
        Stars[3].SetActive(false);
        Stars[4].SetActive(false);
        Stars[5].SetActive(false);
        if (score < 100)
        {
            Stars[0].SetActive(true);
            Stars[4].SetActive(true);
            Stars[5].SetActive(true);
        }
        else if (score < 200)
        {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[5].SetActive(true);
        }
        else if (score >= 200)
        {
            Stars[0].SetActive(true);
            Stars[1].SetActive(true);
            Stars[2].SetActive(true);
        }
    }
    /// <summary>
    /// Cycles a stored counter through 0, 1, 2 and back to 0 on each visit, so the rate prompt
    /// replaces the main dialogue on one visit in three.
    /// </summary>
    private void Manage_Rate_Us()
    {
        switch (PlayerPrefs.GetInt("Rate_us_bool_manager"))
        {
            case 0:
                RateDialog.SetActive(true);
                dialogue.SetActive(false);
                PlayerPrefs.SetInt("Rate_us_bool_manager", PlayerPrefs.GetInt("Rate_us_bool_manager") + 1);
                break;
            case 1:
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                dialogue.SetActive(true);
                PlayerPrefs.SetInt("Rate_us_bool_manager", PlayerPrefs.GetInt("Rate_us_bool_manager") + 1);
                break;
            case 2:
                PlayerPrefs.SetInt("Rate_us_bool_manager", 0);
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                dialogue.SetActive(true);
                break;
        }
        Debug.Log("rtttt" + PlayerPrefs.GetInt("Rate_us_bool_manager"));
    }
}
