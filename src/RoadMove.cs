using UnityEngine;
public class RoadMove : MonoBehaviour
{
    public int index;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sends this segment's index to the object tagged RoadManger whenever the player enters its
    /// trigger.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("RoadManger").SendMessage("MoveRoadForNewRoad", index);
        }
    }
}
