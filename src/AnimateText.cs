using UnityEngine;

/// <summary>
/// Sits on the Text that shows the coins just added (CurrentCash.Coins_dnor_Text).
/// </summary>
public class AnimateText : MonoBehaviour
{
}
