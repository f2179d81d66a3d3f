using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gameplay scene's levels: the vehicle in use, its health and fuel sliders, and one entry
/// per level, in level order. GameController reads them.
/// </summary>
public class SurvivalLevelsManager : MonoBehaviour
{
    public GameObject Active_vehicle;
    public Slider healthSlider;
    public Slider fuelSlider;
    public GameObject[] AllLevels;
}
