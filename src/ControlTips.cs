/*
 * Turns its own game object off 3 seconds after each activation; re-enabling restarts the timer in
 * OnEnable.
 */
using UnityEngine;

public class ControlTips : MonoBehaviour {

    private float startTime;

    void Start()
    {

    }

    void OnEnable()
    {
        startTime = 3f;
    }

    void Update()
    {
        startTime -= Time.deltaTime;
        if (startTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
