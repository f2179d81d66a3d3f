using UnityEngine;

/// <summary>
/// Sits on a vehicle that can be repainted. CarSelectionScript hands it the colour picker whose
/// name contains the vehicle's name, and the button that opens it.
/// </summary>
public class ColorPickerTester : MonoBehaviour
{
    public ColorPicker picker;
    public GameObject Color_Picker_Button;

    public void activeObject()
    {
        picker.gameObject.SetActive(true);
    }
}
