[System.Serializable]
public partial class CentreOfMass : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Local-space offset from this object's origin, applied once when Start runs.
    /// </summary>
    public UnityEngine.Vector3 com;
    UnityEngine.Rigidbody rb;

    public virtual void Start()
    {
        rb = GetComponent<UnityEngine.Rigidbody>();
        // Assigning this replaces the centre of mass that Unity otherwise calculates from the
        // colliders.
        rb.centerOfMass = com;
    }

    public virtual void Main()
    {
    }
}
