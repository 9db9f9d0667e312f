/*
 * Turns its own game object off 3 seconds after it is enabled; each new activation restarts the
 * timer.
 */
using UnityEngine;

public class SpeedUpAnim : MonoBehaviour {

    private float startTime;

	void Start () {
	
	}

    void OnEnable()
    {
        startTime = 3f;
    }

	void Update () {
        startTime -= Time.deltaTime;
        if (startTime <= 0)
        {
            gameObject.SetActive(false);
        }
	}
}
