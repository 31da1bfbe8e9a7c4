/*
 * Draws a cylinder from each object in points to mainPoint and updates it every frame. Start
 * builds one pivot object per point under this object, each holding a child cylinder offset one
 * unit along local Y. Update moves each pivot to its point, sets its Y scale to half the distance
 * and turns its Y axis toward mainPoint. A pair whose point or mainPoint is null is skipped and
 * keeps its last pose.
 */
using UnityEngine;

public class S_ConnectPointsWithCylinder : MonoBehaviour
{
    public Material lineMat;
    public float radius = 0.05f;
    public GameObject mainPoint;
    public GameObject[] points;
    public Mesh cylinderMesh;
    private GameObject[] ringGameObjects;

    void Start()
    {
        ringGameObjects = new GameObject[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            ringGameObjects[i] = new GameObject();
            ringGameObjects[i].name = "Connecting ring #" + i;
            ringGameObjects[i].transform.parent = gameObject.transform;
            var connectingGO = new GameObject();
            connectingGO.transform.parent = ringGameObjects[i].transform;
            connectingGO.transform.localPosition = new Vector3(0, 1, 0);
            connectingGO.transform.localScale = new Vector3(radius, 1, radius);
            var mf = connectingGO.AddComponent<MeshFilter>();
            mf.mesh = cylinderMesh;
            var mr = connectingGO.AddComponent<MeshRenderer>();
            mr.material = lineMat;
        }
    }

    void Update()
    {
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i] != null && mainPoint != null)
            {
                ringGameObjects[i].transform.position = points[i].transform.position;
                float distance = Vector3.Distance(points[i].transform.position, mainPoint.transform.position);
                // Consider a mesh two units tall and centred on its origin, like Unity's built-in
                // cylinder. The one-unit offset puts its base at the pivot, and a scale of
                // distance × 0.5 makes it reach the target: a distance of 10 gives scale 5,
                // spanning 0 to 10.
                ringGameObjects[i].transform.localScale = new Vector3(
                    ringGameObjects[i].transform.localScale.x,
                    distance * 0.5f,
                    ringGameObjects[i].transform.localScale.z);
                ringGameObjects[i].transform.LookAt(mainPoint.transform, Vector3.up);
                // LookAt aims local Z at mainPoint. The extra 90° about X turns local Y onto that
                // direction, which is the axis the cylinder stretches along.
                ringGameObjects[i].transform.rotation *= Quaternion.Euler(90, 0, 0);
            }
        }
    }

}
