/*
 * Shows the IK button and hides this object's first child while a Player collides with it, but
 * only when activation is set. When the Player leaves, it turns IK off on the player through
 * SendMessage and restores the child.
 */
using UnityEngine;
public class IKActivation : MonoBehaviour
{
    public GameObject ikButton;
    public GameObject player;
    public bool activation;
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    private void OnCollisionEnter(Collision collision)
    {Debug.Log("Activation for IK");
        if (collision.gameObject.CompareTag("Player")&&activation)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            ikButton.SetActive(true);
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player")&& activation)
        {
            player.SendMessage("setIk",false);
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        // This runs on every collision exit, not just the Player's.
        ikButton.SetActive(false);
    }
}
