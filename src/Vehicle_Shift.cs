/*
 * Turns the saved game mode into a vehicle choice. Start calls Control_Shift, which maps
 * PlayerPrefs "mode" to a vehicle name. When the flag is clear, it stores a number in the static
 * VehicleNo. When the flag is set, it hides every object in Vehicle_Object and clears the flag, so
 * successive calls alternate.
 */
using UnityEngine;


public class Vehicle_Shift : MonoBehaviour
{
    
    string Name_Value;
    /// <summary>
    /// Static, so the last call on any instance wins: Truck 0, Jeep 1, Tractor and Bus 2.
    /// </summary>
    public static int VehicleNo;
    public GameObject level_manger;
    public GameObject[] Vehicle_Object;
    public bool Is_Player_Or_Vehicle;
    public GameObject Vehicle_;
    public GameObject Red_;
    public GameObject Blue_;
    public GameObject Bus_;
    [HideInInspector]
    public int active_Index;
    LevelObjectives levels_objectives_obj;
    bool map_activeness = true;
    bool getIn = true;
    void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        Control_Shift();
    }

    public void Control_Shift()
    {
        // Mode values other than 1, 2 or 3 leave Name_Value unchanged, which is null on a first
        // call. The switch then falls to default and nothing is set.
        if(PlayerPrefs.GetInt("mode") == 1)
        {
            Name_Value = "Truck";
        }
        else if (PlayerPrefs.GetInt("mode") == 2)
        {
            Name_Value = "Jeep";
        }
        else if (PlayerPrefs.GetInt("mode") == 3)
        {
            Name_Value = "Tractor";
        }
        if (!Is_Player_Or_Vehicle)
        {
            switch (Name_Value)
            {
                case "Tractor":
                    VehicleNo = 2;
                    Is_Player_Or_Vehicle = true;
                    Debug.Log("Vehicel selection");
                    break;
                case "Truck":
                    VehicleNo = 0;
                    Is_Player_Or_Vehicle = true;
                    Debug.Log("Vehicel selection");
                    break;
                case "Jeep":
                    VehicleNo = 1;
                    Is_Player_Or_Vehicle = true;
                    Debug.Log("Vehicel selection");
                    break;
                case "Bus":
                    VehicleNo = 2;
                    // Only the Bus case shows the Vehicle_Object entries; the other vehicles just
                    // record the number.
                    foreach (GameObject obj in Vehicle_Object)
                    {
                        obj.SetActive(true);
                    }
                    Is_Player_Or_Vehicle = true;
                    break;
                default:
                    break;
            }
  
        }
        else
        {

            foreach (GameObject obj in Vehicle_Object)
            {
                obj.SetActive(false);
            }
            Is_Player_Or_Vehicle = false;
            Debug.Log("Vehicel No selection");
        }

    }



}
