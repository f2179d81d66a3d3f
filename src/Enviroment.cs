/*
 * Runs the environment selection screen. Picking an unlocked item saves its index under
 * "Enviroment" and, after the Loading object is shown, loads a level selection scene based on the
 * saved "mode". Picking a locked item hands the click to that item. The screen can also return to
 * Home, or move a dialog RectTransform to the anchor origin and later put it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Enviroment : MonoBehaviour
{
    public Items_[] items;
    public GameObject Loading;
    Vector2 Rect_Iap_Dialogue_Pos;
    // Start is called before the first frame update

    void Start()
    {

    }
    /// <summary>
    /// env indexes items directly, so it must lie inside the array bounds.
    /// </summary>
    public void selectEnviroment(int env)
    {
        if (items[env].Item_Status)
        {
            PlayerPrefs.SetInt("Enviroment", env);
            Loading.SetActive(true);
            StartCoroutine(delayLoadLEvel());
        }
        else
        {
            items[env].Button_Click();
        }
    }

    IEnumerator delayLoadLEvel()
    {
        yield return new WaitForSeconds(0);

        // Only modes 1 to 4 lead to a scene, so any other value leaves Loading visible and loads
        // nothing.
        if (PlayerPrefs.GetInt("mode") == 1)
        {
            Debug.Log("mode is 1");
            SceneManager.LoadScene("LevelSelection3");
        }
        else if (PlayerPrefs.GetInt("mode") == 2)
        {
            Debug.Log("mode is 2");
            SceneManager.LoadScene("LevelSelection4");
        }
        else if (PlayerPrefs.GetInt("mode") == 3)

        {
            Debug.Log("mode is 3");
            SceneManager.LoadScene("LevelSelection5");
        }
        else if (PlayerPrefs.GetInt("mode") == 4)
        {
            Debug.Log("mode is 4");
            SceneManager.LoadScene("LevelSelection6");
        }
    }
    public void back()
    {
        SceneManager.LoadScene("Home");
    }

    /// <summary>
    /// Only one position is kept, so a second call before ResetRectPos overwrites the saved
    /// position.
    /// </summary>
    public void setRectPos(RectTransform rect_)
    {
        Rect_Iap_Dialogue_Pos = rect_.anchoredPosition;
        rect_.anchoredPosition = Vector2.zero;
    }
    public void ResetRectPos(RectTransform rect_)
    {
        rect_.anchoredPosition = Rect_Iap_Dialogue_Pos;
    }
}
