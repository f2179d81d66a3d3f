using UnityEngine;

public class FuelPickUp : MonoBehaviour
{
    public  int fuel;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload excludes the upper bound, so fuel is 10 to 49.
        fuel=Random.Range(10,50);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
