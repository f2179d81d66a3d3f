using UnityEngine;


public class testIK : MonoBehaviour
{
    public GameObject oj;
  

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Matches oj's position each frame; rotation is left unchanged.
        gameObject.transform.position = oj.transform.position;


    }
}
