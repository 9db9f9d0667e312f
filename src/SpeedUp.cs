/*
 * Animates a row of materials as a chase light. Every 0.15 seconds one material turns purple and
 * the rest turn grey, and the lit one steps from the last element down to the first, then wraps
 * around.
 */
using UnityEngine;
public class SpeedUp : MonoBehaviour
{
    public Material[] speed;
    private int index;
    private float changeTime = 0.15f;

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        // Each enable restarts the chase from the last material.
        index = speed.Length - 1;
    }
    // Update is called once per frame
    void Update()
    {
        changeTime -= Time.deltaTime;
        if (changeTime <= 0)
        {
            for (int i = 0; i < speed.Length; i++)
            {
                if (index == i)
                {
                    speed[i].color = new Color(0.76f, 0.06f, 0.65f, 1f);
                }
                else
                {
                    speed[i].color = new Color(0.6f, 0.6f, 0.6f, 1);
                }
            }
            changeTime = 0.15f;
            index--;
            if (index < 0)
            {
                index = speed.Length - 1;
            }
        }
    }

    private void Display(int index)
    {

    }
}
