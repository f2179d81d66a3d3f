// Stands in for the colour-picker asset's panel script: the panel is not rebuilt here, it is
// only shown and hidden.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
}
