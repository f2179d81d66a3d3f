/*
 * Runs the vehicle selection screen. Start reads the saved "mode", picks a vehicle family,
 * instantiates its prefabs from Resources and cuts the inspector's button list down to the
 * matching slice, so All_Items and Item_Buttons stay index-aligned. SelectNext and SelectPrev move
 * Current_Item_Index across those parallel arrays and show one vehicle and its button panel at a
 * time. PlayBtn either saves the choice and loads the environment scene after a short wait, or
 * passes the click to the item's button. The other handlers load scenes, set static mode flags, or
 * move a dialogue rectangle in and out of view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarSelectionScript : MonoBehaviour
{
    /// <summary>
    /// Static, so the value set by the mode buttons survives the scene change. Goes_Career_Mode
    /// sets this one and Goes_Free_Mode sets UseSteerr, and nothing here clears either.
    /// </summary>
    public static bool UseAccel = false;
    public static bool UseSteerr = false;

    public GameObject[] All_Items;
    /// <summary>
    /// Shared position in both All_Items and Item_Buttons. It starts at 0, and the bounds checks in
    /// SelectNext and SelectPrev keep it within 0..All_Items.Length-1.
    /// </summary>
    int Current_Item_Index;
    public GameObject Loading_image;
    /// <summary>
    /// Filled in the inspector with every family's buttons in one list: Jeep from 0, Truck from 9,
    /// Tractor from 17 and Bike from 23. Start replaces it with the slice for the current mode.
    /// </summary>
    public Items_[] Item_Buttons;

    public GameObject UnlockDialogue;

    public GameObject WatchVideo_Dialogue;

    public GameObject NoVideo_Dialogue;

    public AudioClip ClickSound;

    public Button Forward_Btn, Reverse_Btn;

    public OrbitCamera orbit_camera;

    public ColorPicker[] picker;
    public GameObject Color_Picker_Button;
    public Transform Temp_view;

     /// <summary>
     /// Holds one saved position only, so a second setRectPos before ResetRectPos overwrites the
     /// first.
     /// </summary>
     Vector2 Rect_Iap_Dialogue_Pos;

    // Use this for initialization
    void Awake(){
      
    }
    void Start()
    {
        
       
        Current_Item_Index = 0;


        // The first vehicle is shown first, so there is nothing to step back to.
        Reverse_Btn.gameObject.SetActive(false);

        // Mode 1 builds eight trucks, Truck0..Truck7, and pairs truck i with Item_Buttons[i + 9].
        // A mode outside 1 to 4 leaves the inspector arrays unchanged.
        if (PlayerPrefs.GetInt("mode") == 1)
        {
      

            GameObject[] Temp_Item = new GameObject[7 + 1];

            Items_[] temp_Button = new Items_[7 + 1];


            for (int i = 0; i <= 7; i++)
            {
                Temp_Item[i] = Instantiate(Resources.Load("Store/Truck" + i) as GameObject);
                // Renaming drops the "(Clone)" suffix that Instantiate adds, so the name matches
                // the picker lookup below and the string PlayBtn saves.
                Temp_Item[i].name = "Truck" + i;
                temp_Button[i] = Item_Buttons[i + 9];

                ColorPickerTester colorPicker_ = Temp_Item[i].GetComponent<ColorPickerTester>();
                if (colorPicker_)
                {
                    colorPicker_.Color_Picker_Button = Color_Picker_Button;

                    for(int j = 0; j < picker.Length; j++)
                    {
                        // A picker is matched when its GameObject name contains the vehicle's
                        // name; for example, a picker named with "Truck3" goes to Truck3. The
                        // first match wins.
                        if (picker[j].gameObject.name.Contains(Temp_Item[i].name))
                        {
                            colorPicker_.picker = picker[j];
                            break;
                        }
                    }
                }

            }

            All_Items = Temp_Item;
            Item_Buttons = temp_Button;
            // Only item 0 and the parent panel of its button are switched on here; every later
            // switch goes through SelectNext and SelectPrev.
            All_Items[0].gameObject.SetActive(true);
            Item_Buttons[0].gameObject.transform.parent.gameObject.SetActive(true);
        }

        else if (PlayerPrefs.GetInt("mode") == 2)
        {
         
            // Mode 2 builds nine jeeps, Jeep0..Jeep8, which use buttons 0..8 directly.
            GameObject[] Temp_Item = new GameObject[8 + 1];

            Items_[] temp_Button = new Items_[8 + 1];


            for (int i = 0; i <= 8; i++)
            {
                Temp_Item[i] = Instantiate(Resources.Load("Store/Jeep" + i) as GameObject);
                Temp_Item[i].name = "Jeep" + i;
                temp_Button[i] = Item_Buttons[i];

                ColorPickerTester colorPicker_ = Temp_Item[i].GetComponent<ColorPickerTester>();
                if (colorPicker_)
                {
                    colorPicker_.Color_Picker_Button = Color_Picker_Button;

                    for (int j = 0; j < picker.Length; j++)
                    {
                        if (picker[j].gameObject.name.Contains(Temp_Item[i].name))
                        {
                            colorPicker_.picker = picker[j];
                            break;
                        }
                    }
                }
            }

            All_Items = Temp_Item;
            Item_Buttons = temp_Button;
            All_Items[0].gameObject.SetActive(true);
            Item_Buttons[0].gameObject.transform.parent.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("mode") == 3)
        {
            // Mode 3 builds six tractors that use buttons 17..22; no color pickers are set up for
            // them.
            GameObject[] Temp_Item = new GameObject[5 + 1];

            Items_[] temp_Button = new Items_[5 + 1];


            for (int i = 0; i <=5; i++)
            {
                Temp_Item[i] = Instantiate(Resources.Load("Store/Tractor" + i) as GameObject);
                Temp_Item[i].name = "Tractor" + i;
                temp_Button[i] = Item_Buttons[i + 17];
            }

            All_Items = Temp_Item;
            Item_Buttons = temp_Button;
            All_Items[0].gameObject.SetActive(true);
            Item_Buttons[0].gameObject.transform.parent.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("mode") == 4)
        {

            // Mode 4 builds four bikes that use buttons 23..26, so the inspector list needs at
            // least 27 entries. The orbit camera distance is also set to 8.
            GameObject[] Temp_Item = new GameObject[3 + 1];

            Items_[] temp_Button = new Items_[3 + 1];


            for (int i = 0; i <= 3; i++)
            {
                Temp_Item[i] = Instantiate(Resources.Load("Store/Bike" + i) as GameObject);
                Temp_Item[i].name = "Bike" + i;
                temp_Button[i] = Item_Buttons[i + 23];
            }

            All_Items = Temp_Item;
            Item_Buttons = temp_Button;
            All_Items[0].gameObject.SetActive(true);
            Item_Buttons[0].gameObject.transform.parent.gameObject.SetActive(true);

            orbit_camera.distance = 8;
        }

       
    }

    public void SelectNext()
    {



        // Example with four bikes: at index 2 the step goes to 3, hides bike 2 and its panel, and
        // shows bike 3. Because 3 equals Length-1, the Forward button is hidden. At the last item
        // nothing moves, but the dialogues still close.
        if (Current_Item_Index < All_Items.Length - 1)
        {

            Current_Item_Index++;

            All_Items[(Current_Item_Index - 1)].gameObject.SetActive(false);
            All_Items[Current_Item_Index].gameObject.SetActive(true);

            Item_Buttons[Current_Item_Index].gameObject.transform.parent.gameObject.SetActive(true);

            Item_Buttons[Current_Item_Index - 1].gameObject.transform.parent.gameObject.SetActive(false);

            Reverse_Btn.gameObject.SetActive(true);

            if (Current_Item_Index == (All_Items.Length - 1))
            {

                Forward_Btn.gameObject.SetActive(false);
                Reverse_Btn.gameObject.SetActive(true);


            }
        }

        UnlockDialogue.SetActive(false);
        WatchVideo_Dialogue.SetActive(false);
        NoVideo_Dialogue.SetActive(false);
        Click_Sound();
        // Forward is locked for half a second on every call, even at the last item, so repeated
        // taps are absorbed.
        StartCoroutine(delay(Forward_Btn));
        Debug.Log("current_Index" + Current_Item_Index);
    }

    public void SelectPrev()
    {

        // Mirror of SelectNext, except that the Reverse lock starts only when the index actually
        // moves.
        if (Current_Item_Index > 0)
        {

            Current_Item_Index--;

            All_Items[(Current_Item_Index + 1)].gameObject.SetActive(false);
            All_Items[Current_Item_Index].gameObject.SetActive(true);

            Item_Buttons[Current_Item_Index].gameObject.transform.parent.gameObject.SetActive(true);

            Item_Buttons[Current_Item_Index + 1].gameObject.transform.parent.gameObject.SetActive(false);



            StartCoroutine(delay(Reverse_Btn));

            Forward_Btn.gameObject.SetActive(true);

            if (Current_Item_Index == 0)
            {
                Reverse_Btn.gameObject.SetActive(false);
                Forward_Btn.gameObject.SetActive(true);


            }
        }

        UnlockDialogue.SetActive(false);
        WatchVideo_Dialogue.SetActive(false);
        NoVideo_Dialogue.SetActive(false);

        Click_Sound();
        Debug.Log("current_Index" + Current_Item_Index);
    }
    /// <summary>
    /// Disables the given button for 0.5 s and then enables it again.
    /// </summary>
    IEnumerator delay(Button obj)
    {
        obj.interactable = false;
        yield return new WaitForSeconds(0.5f);
        obj.interactable = true;
    }

    public void PlayBtn()
    {
        // Item_Status of the current item's button decides the outcome. When it is false, the
        // click goes to that button's Button_Click instead.
        if (Item_Buttons[Current_Item_Index].Item_Status)
        {
            PlayerPrefs.SetString("SelectedCArs", All_Items[Current_Item_Index].gameObject.name);
            PlayerPrefs.SetInt("SelectedCArs", Current_Item_Index);
            PlayerPrefs.Save();
            Loading_image.SetActive(true);
            // Stops this object's own AudioSource if it has one. The click still plays, because
            // Click_Sound uses the main camera's source.
            if (GetComponent<AudioSource>() != null)
            {
                GetComponent<AudioSource>().Stop();
            }
            Click_Sound();

            All_Items[Current_Item_Index].SetActive(false);

            Debug.Log("Current_Item_Index" + All_Items[Current_Item_Index].gameObject.name);

            StartCoroutine(delayLoadLEvel());
        }
        else
        {
            Debug.Log("Not Availabe");
            Item_Buttons[Current_Item_Index].Button_Click();
        }
    }

    /// <summary>
    /// Waits 0.4 s so the loading image and the click sound appear before the interstitial is
    /// requested and EnviromentSelection loads.
    /// </summary>
    IEnumerator delayLoadLEvel()
    {
        yield return new WaitForSeconds(0.4f);
        AdNetwork.showAdMobInterstitial();
        SceneManager.LoadScene("EnviromentSelection");
    }

    public void Goes_Free_Mode()
    {
        // SceneManager.LoadScene completes in the next frame, so the lines after it still run.
        SceneManager.LoadScene("Levels");
        Loading_image.SetActive(true);
        UseSteerr = true;
    }

    public void Goes_Career_Mode()
    {
        UseAccel = true;
        SceneManager.LoadScene("Levels");

        Loading_image.SetActive(true);

    }
    public void Goes_Butten()
    {
        SceneManager.LoadScene("Levels");
        Loading_image.SetActive(true);
    }

    public void Back_Btn()
    {
        Click_Sound();
        SceneManager.LoadScene("Home");
    }

    public void Click_Sound()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(ClickSound);
    }

    /// <summary>
    /// Saves the rectangle's anchored position and centers the rectangle. ResetRectPos restores
    /// that position, so it must come after a setRectPos call.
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

    public void colorPickButton()
    {
        // The current vehicle must carry a ColorPickerTester; Start only configures it for trucks
        // and jeeps.
        All_Items[Current_Item_Index].GetComponent<ColorPickerTester>().activeObject();
    }

}
