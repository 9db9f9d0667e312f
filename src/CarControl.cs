using UnityEngine;

/// <summary>
/// Feeds the traffic: each car that is not enabled (new, or hidden 30 units behind the bike) is put
/// ahead of the bike in a lane, some set to change lanes, and the cars drive forward while the ride
/// runs. CarAI moves them itself during a crash.
/// </summary>
public class CarControl : MonoBehaviour
{
    public static float initCarY = 0.75f;
    // A bus's height on each of the 5 roads.
    public static float[] car4Y = new float[5] { 1.25f, 1.25f, 1.35f, 1.25f, 1.35f };

    public CarAI[] cars;
    public Tips tips;
    public float firstCarDistance = 60f;
    private CarAI lastCar;

    void Update()
    {
        foreach (CarAI car in cars)
        {
            if (!car.isEnable)
            {
                PlaceCar(car);
            }
            else if (Common.isControl && !Common.isPause && !Common.isCrash)
            {
                // Cars face back along the road, so local back is forward.
                car.transform.Translate(Vector3.back * car.speed * Time.deltaTime);
            }
        }
    }

    private void PlaceCar(CarAI car)
    {
        car.roadway = Random.Range(1, 4);
        // Lane 1 can only turn right and lane 3 only left.
        if (car.roadway == 1)
        {
            car.turnDirection = 1;
        }
        else if (car.roadway == 3)
        {
            car.turnDirection = 0;
        }
        else
        {
            car.turnDirection = Random.Range(0, 2);
        }
        car.isTurn = Random.Range(0, 3) == 0;
        car.startToTurnDistance = Random.Range(40f, 60f);
        car.turnCompleted = false;
        car.startToRestore = false;
        car.changeMaterialsFinished = false;

        // Ahead of the last car placed, where it is now: the cars have driven on since.
        float z = MotoControl.currentPostion.z + firstCarDistance;
        if (lastCar != null)
        {
            z = Mathf.Max(z, lastCar.transform.position.z + Random.Range(45f, 60f));
        }
        lastCar = car;
        float y = car.size == 4 ? car4Y[Common.gameRoad] : initCarY;
        car.transform.position = new Vector3((car.roadway - 2) * 2f, y, z);
        car.transform.rotation = new Quaternion(0, 1, 0, 0);

        car.transform.renderer.enabled = true;
        foreach (BoxCollider b in car.GetComponentsInChildren<BoxCollider>())
        {
            b.enabled = true;
        }
        car.isEnable = true;
        car.gameObject.SendMessage("SolveCarTrunConflict");
        if (car.isTurn)
        {
            tips.BeCareful();
        }
    }
}
