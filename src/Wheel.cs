using UnityEngine;

public class Wheel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spin scales with MotoControl.currentSpeed: 50 degrees per second per unit of speed,
        // negative about local X.
        transform.Rotate(new Vector3(-50 * Time.deltaTime* MotoControl.currentSpeed, 0, 0));
    }
}
