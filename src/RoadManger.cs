using UnityEngine;

/// <summary>
/// The road (tag "RoadManger"): segments laid end to end, each with a RoadMove trigger. Entering one
/// moves the segment behind it to the front, so the road never ends. Every segment shows the road
/// chosen in road selection.
/// </summary>
public class RoadManger : MonoBehaviour
{
    public GameObject[] segments;
    public Texture[] roads;
    public float length = 100f;

    void Start()
    {
        foreach (GameObject segment in segments)
        {
            segment.GetComponent<Renderer>().material.mainTexture = roads[Common.gameRoad];
        }
    }

    public void MoveRoadForNewRoad(int index)
    {
        GameObject behind = segments[(index + segments.Length - 1) % segments.Length];
        behind.transform.position += new Vector3(0, 0, segments.Length * length);
    }
}
