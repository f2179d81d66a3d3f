/*
 * Completes the level when a collider tagged Vehicle enters this trigger, by calling
 * LevelCompleted on GameController_'s GameController.
 */
using UnityEngine;

public class LevelObjectives : MonoBehaviour
{
    public GameObject GameController_;

    // Use this for initialization
    void Start()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Vehicle"))
        {
            GameController_.GetComponent<GameController>().LevelCompleted();

        }
    }
}
