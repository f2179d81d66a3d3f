using UnityEngine;

/// <summary>
/// The garage camera that circles the shown vehicle; CarSelectionScript sets the distance for bikes.
/// </summary>
public class OrbitCamera : MonoBehaviour
{
    public float distance;
}
