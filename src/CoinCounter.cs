/*
 * Counts the attached Text up by one each frame from 0 to maxValue and plays the attached
 * AudioSource while counting. No new play starts on the frame that reaches maxValue, and if
 * maxValue is 0 or less the text is never written.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCounter : MonoBehaviour {
    Text text;
    private int currentValue = 0;
    public int maxValue;

    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (currentValue < maxValue)
        {
            currentValue += 1;
            if (currentValue >= maxValue)
            {
                currentValue = maxValue;
            }
            else
            {
                if (!audioSource.isPlaying)
                {
                    audioSource.Play();
                }
            }

            text.text = currentValue.ToString();
        }
    }
}
