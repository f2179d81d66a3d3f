/*
 * Drives the gameplay session around the active vehicle's Rigidbody, which Start caches. Pause,
 * Resume, setting_Button and the completion coroutine all depend on that cached Rigidbody, so
 * Start must run before any of them. Pausing mutes audio and makes the vehicle kinematic. Resuming
 * undoes both and also sets Time.timeScale to 1. Each ending path hides the canvases, shows
 * FailDialogue with a message and sets the static Level_End. A coroutine then records "LevelEnd"
 * in PlayerPrefs and loads the "LevelComplet" scene. The failure and completion paths also save
 * health, fuel, time and distance for that scene to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public SurvivalLevelsManager levelManager;
    public GameObject PauseDialogue;
    public GameObject MAinCanvas;
    public GameObject GeneralCanvas;
    /// <summary>
    /// Static, so its value survives scene loads, and this class only ever sets it to true.
    /// </summary>
    public static bool Level_End = false;
 
    public GameObject ObjectiveDialogue;
    public Button ObjectiveDialogue_Ok_Btn;
    public GameObject FailDialogue;
    public GameObject[] GeneralCanvas_Objects;
    public Animation fade_Bg;
    bool Controls_On_Off;
    int current_toturial_index;

    [HideInInspector]
    public bool reloading_time;
    public GameObject[] Vehicle_obj;

    /// <summary>
    /// Stats are read from slm, while the Rigidbody comes from levelManager, so both fields must be
    /// assigned.
    /// </summary>
    public SurvivalLevelsManager slm;
    public Slider map;
    public Timer timer;
    public Animation healthAnimation;
    public delegate void Player_Info(int level);
    public static event Player_Info Player_Updated_Info;
    Rigidbody rig;
    private void Awake()
    {
        EnableObjectiveOk_Btn(true);
    }
    void Start()
    {
        rig = levelManager.Active_vehicle.GetComponent<Rigidbody>();
    }
    /// <summary>
    /// On the first run the "tutorial1" flag is still unset, so it gets saved as 1 and the
    /// objective dialog stays hidden. Every later run shows the dialog.
    /// </summary>
    public void Tutorial_Or_Objective_Dialogue()
    {
        if (PlayerPrefs.GetInt("tutorial1") == 1)
        {
            ObjectiveDialogue.SetActive(true);
            Debug.Log("tutorial");
            return;
        }
        else
        {
            PlayerPrefs.SetInt("tutorial1", 1);
            PlayerPrefs.Save();
            ObjectiveDialogue.SetActive(false);
        }
    }
    public void Toturial_Ok_Butten()
    {
        ObjectiveDialogue.SetActive(true);
    }
    public void ObjectiveDialogueOk_Button_Click()
    {
        ObjectiveDialogue.SetActive(false);
        foreach (GameObject item in GeneralCanvas_Objects)
        {
            item.SetActive(true);
        }
        FadeAnim();

    }
    public void LoadHome()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        SceneManager.LoadScene("Home");
    }
    public void Refresh()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        SceneManager.LoadScene("GamePlay");
    }
    public void Resume()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1f;
        rig.isKinematic = false;
        PauseDialogue.SetActive(false);
    }
    public void PauseAction()
    {
        // Time.timeScale is left unchanged here; the vehicle stops only because its Rigidbody
        // becomes kinematic.
        AudioListener.volume = 0f;
        rig.isKinematic = true;
        PauseDialogue.SetActive(true);
        
        AdNetwork.Game_Over_Pause_Ads();

    }
    public void HideAllControls()
    {
        MAinCanvas.SetActive(false);
        GeneralCanvas.SetActive(false);
    }
    public void LevelFailed()
    {
        PlayerPrefs.SetFloat("health", slm.healthSlider.value);
        PlayerPrefs.SetFloat("fuel", slm.fuelSlider.value);
        PlayerPrefs.SetFloat("time", timer.getMin());
        // This is the unfilled part of the map slider divided by 100: with maxValue 5000 and value
        // 2000, it saves 30.
        PlayerPrefs.SetFloat("distance", (map.maxValue - map.value) / 100);
        HideAllControls();
        FailDialogue.SetActive(true);
        FailDialogue.transform.GetChild(2).GetComponent<Text>().text = "You Failed the Mission!!!";
        StartCoroutine(Delay());
        Level_End = true;
    }
    public void LevelCompleted()
    {
        HideAllControls();
        PlayerPrefs.SetFloat("health", slm.healthSlider.value);
        PlayerPrefs.SetFloat("fuel", slm.fuelSlider.value);
        PlayerPrefs.SetFloat("time", timer.getMin());
        PlayerPrefs.SetFloat("distance", (map.maxValue - map.value) / 100);
        Level_End = true;
        // Level is 1-based, so level 3 touches AllLevels[2]. A Level of 0 or less would index
        // outside the array.
        slm.AllLevels[PlayerPrefs.GetInt("Level") - 1].gameObject.transform.GetChild(1).gameObject.SetActive(false);

        StartCoroutine(LevelCompleteDelay());

    }
    /// <summary>
    /// Unlike the other failure paths, this one saves no stats and sets no "timeUp" code.
    /// </summary>
    public void TimesUp()
    {
        HideAllControls();
        FailDialogue.SetActive(true);
        FailDialogue.transform.GetChild(2).GetComponent<Text>().text = "Time's Up!!!";
        Level_End = true;
        StartCoroutine(Delay());
    }
    public void outOfFuel()
    {
        HideAllControls();
        FailDialogue.SetActive(true);
        FailDialogue.transform.GetChild(2).GetComponent<Text>().text = "Out Of Fuel!!!";
        // The "timeUp" code records the cause of failure: 2 for fuel, 3 for health, 4 for a fall.
        PlayerPrefs.SetInt("timeUp", 2);
        Level_End = true;
        StartCoroutine(Delay());
    }
    public void outOfHealth()
    {
        HideAllControls();
        FailDialogue.SetActive(true);
        FailDialogue.transform.GetChild(2).GetComponent<Text>().text = "Health Lost!!!";
        PlayerPrefs.SetInt("timeUp", 3);
        Level_End = true;
        StartCoroutine(Delay());
    }
    public void fallDown()
    {
        HideAllControls();
        FailDialogue.SetActive(true);
        FailDialogue.transform.GetChild(2).GetComponent<Text>().text = "You Failed the Mission!!!";
        PlayerPrefs.SetInt("timeUp", 4);
        Level_End = true;
        StartCoroutine(Delay());
    }
    public void NextObjective_Message_Display()
    {
        ObjectiveDialogue.SetActive(true);
        // Hides the dialog's second child and replaces the objective text. Delay_for_Message then
        // closes the dialog three seconds later.
        ObjectiveDialogue.transform.GetChild(1).gameObject.SetActive(false);
        ObjectiveDialogue.transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = "-> Drive Ambulance To Hospital!!!";
        StartCoroutine(Delay_for_Message());
    }
    public void Hide_Or_Display_Controlls()
    {
        // Controls_On_Off starts false, so the first call activates MAinCanvas whatever state it
        // is in.
        if (Controls_On_Off)
        {
            MAinCanvas.SetActive(false);
            Controls_On_Off = false;
        }
        else
        {
            MAinCanvas.SetActive(true);
            Controls_On_Off = true;
        }
    
    }
    public void LevelPositions()
    {
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 2:
            case 6:
            case 11:
            case 16:
                  break;
            case 3:
            case 10:
            case 12:
            case 17:

                break;
            case 4:
            case 7:
            case 13:
            case 18:

                break;
            case 8:
            case 14:
            case 19:
            case 20:

                break;

        }
    }

    public void FadeAnim()
    {
        fade_Bg.gameObject.SetActive(true);
        fade_Bg.Play();
    }
    public void EnableObjectiveOk_Btn(bool val)
    {
        ObjectiveDialogue_Ok_Btn.interactable = val;
    }
    IEnumerator Delay_for_Message()
    {
        yield return new WaitForSeconds(3f);
        ObjectiveDialogue.SetActive(false);
    }

    /// <summary>
    /// All failure paths share this two-second pause before the result scene loads with "LevelEnd"
    /// set to "GameOver".
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2);
        PlayerPrefs.SetString("LevelEnd", "GameOver");
        PlayerPrefs.Save();
        SceneManager.LoadScene("LevelComplet");
    }

    /// <summary>
    /// The total wait is 6.2 seconds: the vehicle freezes after 1.2 seconds, the completion message
    /// appears 2 seconds later, and the scene loads after 3 more.
    /// </summary>
    IEnumerator LevelCompleteDelay()
    {
        yield return new WaitForSeconds(1.2f);
        rig.isKinematic = true;
        MAinCanvas.SetActive(false);
        foreach (GameObject item in GeneralCanvas_Objects)
        {
            item.SetActive(false);
        }
        yield return new WaitForSeconds(2);
        FailDialogue.SetActive(true);
        FailDialogue.transform.GetChild(2).GetComponent<Text>().text = "Mission Completed!!!";
        PlayerPrefs.SetString("LevelEnd", "complete");
        PlayerPrefs.Save();
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("LevelComplet");

    }
    public void playhealthAnimation()
    {
        // The guard stops repeated damage calls from restarting the animation while it is still
        // playing.
        if (!healthAnimation.isPlaying)
        {
            healthAnimation.Play();
        }
    }

    public void setting_Button(bool k)
    {
        rig.isKinematic = k;
    }
}
