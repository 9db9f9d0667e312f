/*
 * Hides its own game object 2.4 seconds after each activation, and restarts the countdown whenever
 * it is re-enabled.
 */
using UnityEngine;

public class BeCareful : MonoBehaviour {

    private float startTime;

	void Start () {
	
	}

    void OnEnable()
    {
        // The timer is reset in OnEnable, not Start, so each re-activation gets the full 2.4
        // seconds again.
        startTime = 2.4f;
    }

	void Update () {
        startTime -= Time.deltaTime;
        if (startTime <= 0)
        {
            gameObject.SetActive(false);
        }
	}
}
