/*
 * In Awake, sets each slider to a random value between its minValue and maxValue, rounded to its
 * number of decimals. The arrays are indexed together, so each one needs at least as many entries
 * as slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderRandomization : MonoBehaviour
{
    public Slider[] slider;
    public int[] decimals;
    public float[] minValue;
    public float[] maxValue;
    float rounderValue;

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < slider.Length; i++)
        {
            if (decimals[i] == 0)
            {
                rounderValue = 1f;
            }
            else if (decimals[i] == 1)
            {
                rounderValue = 10f;
            }
            else if (decimals[i] == 2)
            {
                rounderValue = 100f;
            }
            else
            {
                rounderValue = Mathf.Pow(10f, decimals[i]);
            }
            float value = Random.Range(minValue[i], maxValue[i]);
            // For example, decimals 2 and a value of 3.14159 give 314.159, which rounds to 314, so
            // the slider gets 3.14.
            slider[i].value = Mathf.Round(value * rounderValue) / rounderValue;
        }
    }

    
}
