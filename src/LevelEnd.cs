/*
 * Completes the level when any collider not tagged Player enters this trigger, calling
 * LevelCompleted on Game_Controller_'s GameController through a coroutine with a zero-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelEnd : MonoBehaviour
{
	public GameObject Game_Controller_;
	public AudioClip Harvest_Sound;

	// Use this for initialization
	void Start ()
	{

	}

	void OnTriggerEnter (Collider other)
	{
		Debug.Log (other.gameObject.tag);
		if (!other.gameObject.CompareTag ("Player")) {
			Debug.Log ("LevelComplet");
			StartCoroutine (Delay_For_LevelEnd ());

		}
	}
	void OnTriggerExit (Collider other_)
	{

	}
	IEnumerator Delay_For_LevelEnd ()
	{
		yield return new WaitForSeconds(0f);
		Game_Controller_.GetComponent<GameController> ().LevelCompleted ();


	}
}
