/*
 * Start fades the camera in with iTween and begins a 50-second wait, after which Skip runs. Skip
 * is also public for direct calls; it shows Loading and loads the GamePlay scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class timeScale : MonoBehaviour
{
    public GameObject SkipBtn;
    public GameObject Loading;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1f, 1f);
        iTween.CameraFadeFrom(1f, 1f);
        StartCoroutine(delay());        
    }


    IEnumerator delay()
    {
        yield return new WaitForSeconds(50f);
        Skip();
    }
    public void Skip() {
        Time.timeScale = 1;
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(1f, 1f);
        iTween.CameraFadeFrom(1f, 1f);
        Loading.SetActive(true);
        SceneManager.LoadScene("GamePlay");
    }

}
