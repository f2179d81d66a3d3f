using UnityEngine;
using UnityEngine.UI;

public class GetIn : MonoBehaviour
{
    public GameObject Control_Switch;
    // Start is called before the first frame update  
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Runs every physics step while touching something. Any non-vehicle contact hides the switch,
    /// so touching the ground and a vehicle together can flip it on and off.
    /// </summary>
    private void OnCollisionStay(Collision Stay)
    {
        if (Stay.gameObject.CompareTag("Vehicle"))
        {
            Control_Switch.SetActive(true);
            Debug.Log("Go head11");
        }
        else
        {
            Control_Switch.SetActive(false);
        }
    }
}
