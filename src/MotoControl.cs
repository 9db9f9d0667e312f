using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's bike (tag "Player"). It waits for "Go", then speeds up toward maxSpeed and steers by
/// touch (left/right mode) or tilt (gravity mode) on the three-lane road. The level rises with the
/// distance ridden, each passed car scores, and hitting one ends the ride.
/// </summary>
public class MotoControl : MonoBehaviour
{
    public static Vector3 currentPostion;
    public static float currentSpeed;
    public static int gear = 1;
    public static float minSpeed = 10f;
    public static float maxSpeed = 35f;

    public Tips tips;
    public float topSpeed = 35f;        // maxSpeed at level 1; each level adds 2
    public float acceleration = 2f;
    public float steerSpeed = 4f;
    public float roadHalfWidth = 3f;    // lanes sit at x -2, 0 and 2
    public float levelDistance = 500f;
    private HashSet<GameObject> passedCars = new HashSet<GameObject>();

    void Start()
    {
        currentSpeed = 0;
        gear = 1;
        currentPostion = transform.position;
        tips.ReadyGO();
        if (Common.isJoystick)
        {
            tips.ControlTip1();
        }
        else
        {
            tips.ControlTip2();
        }
    }

    void Update()
    {
        // The ride starts once the "Ready", "Go" label has hidden itself.
        if (!Common.isControl && !Common.isCrash && !tips.redayAndGo.gameObject.activeSelf)
        {
            Common.isControl = true;
            currentSpeed = minSpeed;
        }

        if (Common.isControl && !Common.isPause && !Common.isCrash)
        {
            maxSpeed = topSpeed + (Common.gameLevel - 1) * 2;
            currentSpeed = Mathf.Min(currentSpeed + acceleration * Time.deltaTime, maxSpeed);
            // Gears 1 to 4 across the speed range.
            gear = 1 + (int)((currentSpeed - minSpeed) / (maxSpeed - minSpeed) * 3);
            float x = Mathf.Clamp(transform.position.x + Steer() * steerSpeed * Time.deltaTime, -roadHalfWidth, roadHalfWidth);
            transform.position = new Vector3(x, transform.position.y, transform.position.z + currentSpeed * Time.deltaTime);

            if (transform.position.z >= Common.gameLevel * levelDistance)
            {
                Common.gameLevel++;
                tips.SpeedUp();
            }
            CheckOvertake();
        }
        currentPostion = transform.position;
    }

    private float Steer()
    {
        if (!Common.isJoystick)
        {
            return Input.acceleration.x;
        }
        if (Input.touchCount == 0)
        {
            return 0;
        }
        return Input.GetTouch(0).position.x < Screen.width / 2 ? -1 : 1;
    }

    /// <summary>
    /// A car scores once when the bike gets past it: lv 3 (super) within 1.8 units sideways, lv 2
    /// within 2.5 (the next lane), else lv 1; the label goes to the side the car is on.
    /// </summary>
    private void CheckOvertake()
    {
        foreach (GameObject car in GameObject.FindGameObjectsWithTag("car"))
        {
            if (!car.GetComponent<CarAI>().isEnable)
            {
                continue;
            }
            if (car.transform.position.z > transform.position.z)
            {
                passedCars.Remove(car);
            }
            else if (passedCars.Add(car))
            {
                float distance = Mathf.Abs(car.transform.position.x - transform.position.x);
                int lv = distance < 1.8f ? 3 : (distance < 2.5f ? 2 : 1);
                tips.AddScore(lv, car.transform.position.x < transform.position.x ? 1 : 2, lv == 3);
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "car" && !Common.isCrash)
        {
            Common.isCrash = true;
            currentSpeed = 0;
            Camera.main.gameObject.SendMessage("MotoCarsh");
            if (Common.isVibrat)
            {
                Handheld.Vibrate();
            }
            GameObject.FindGameObjectWithTag("PlayUI").SendMessage("GameOver");
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "IntoHole")
        {
            Camera.main.gameObject.SendMessage("IntoHole");
        }
        else if (col.gameObject.tag == "OutHole")
        {
            Camera.main.gameObject.SendMessage("OutHole");
        }
    }
}
