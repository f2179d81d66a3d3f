/*
 * Once done is set, counts a Text up to maxValue, adding a tenth of the current value plus 5 each
 * frame. At the target it stops its sound, raises the next bar's animator, and 0.8 s later sets
 * done on nextText's Counter, so the counters run as a chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Counter : MonoBehaviour
{
    Text text;
    private int currentValue = 0;
    public int maxValue;

    public Text nextText;
    public Animator nextAnimator;

    public bool done = false;

    AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        // A target of 0 starts at -1 so that Update still runs once and keeps the chain going.
        // Because -1/10 is 0 in integer math, the value becomes -1+0+5=4, which is clamped to 0.
        if (currentValue == maxValue)
        {
            currentValue = -1;
        }

        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (currentValue < maxValue && done)
        {
            if (!audioSource.isPlaying && currentValue != -1)
            {
                audioSource.Play();
            }

            // Starting from 0, the value goes 5, 10, 16, 22, 29.
            currentValue += (currentValue / 10);
            currentValue += 5;

            if (currentValue >= maxValue)
            {
                currentValue = maxValue;
                StartCoroutine("Delayed");
            }

            text.text = currentValue.ToString();
        }
    }

    IEnumerator Delayed()
    {
        yield return new WaitForSeconds(.2f);
        audioSource.Stop();
        nextAnimator.SetBool("BarEnabled", true);
        StartCoroutine("DelayedCounter");
    }

    IEnumerator DelayedCounter()
    {
        yield return new WaitForSeconds(.8f);
        nextText.GetComponent<Counter>().done = true;
    }
}
