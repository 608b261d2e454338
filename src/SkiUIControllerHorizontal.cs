/*
 * Moves a slider like a balance meter. While enabled, a coroutine sets a random target of +0.5 or
 * -0.5 every two seconds. Update eases the slider toward that target at bounceAmount, and device
 * tilt pushes the target sideways.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SkiUIControllerHorizontal : MonoBehaviour
{

    public Slider slider;
    public Image helpImage;

    public float bounceAmount = 1f;
    float newSliderValue = 0.5f;
    Skater skater;

    void Awake()
    {
        skater = GameObject.Find("SkaterController").GetComponent<Skater>();
    }
    IEnumerator SetSliderValue()
    {

        while (true)
        {
            if (UnityEngine.Random.value > 0.5f)
            {
                newSliderValue = 0.5f;
            }
            else
            {
                newSliderValue = -0.5f;
            }
            yield return new WaitForSeconds(2);
        }

    }
    void Update()
    {
        slider.value = Mathf.Lerp(slider.value, newSliderValue, Time.deltaTime * bounceAmount);

        // Tilt shifts the target by 3 per second per unit of acceleration.x; a tilt of 0.5 at 60
        // fps adds 0.025 each frame.
        newSliderValue += Input.acceleration.x * 3 * Time.deltaTime;
    }
    void OnEnable()
    {
        // Each enable restarts from the centre and starts a new target coroutine.
        slider.value = 0;
        StartCoroutine(SetSliderValue());
    }

}
