/*
 * Draws a circle on the attached LineRenderer whose radius is the current distance between
 * ParentPlanet and MoonPlanet, and rebuilds it every frame. The points are in local space, so the
 * circle lies on this object's X–Z plane and follows its position, rotation and scale. With
 * randomizeDegrees set, the object also turns gradually toward the moon. It destroys itself once
 * either planet is gone.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class S_DrawPlanetOrbit : MonoBehaviour
{

    public GameObject ParentPlanet;
    public GameObject MoonPlanet;

    public int orbitDegrees;
    public bool randomizeDegrees;

    public float lineWidth = 40f;
    [Range(3, 256)] public int numSegments = 128;
    /// <summary>
    /// Last measured radius. It keeps its previous value, 0 before the first measurement, while
    /// either planet is missing.
    /// </summary>
    private float dist;


    void Start()
    {

        DoRenderer();

        if (randomizeDegrees && MoonPlanet != null)
        {
            Vector3 diff = MoonPlanet.transform.position - transform.position;
            diff.y = 0f;

            Quaternion rot = Quaternion.LookRotation(diff);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime);

        }






    }

    void Update()
    {
        DoRenderer();


        if (MoonPlanet == null) {

            // Destroy is deferred to the end of the frame, so the rest of Update still runs.
            Destroy(gameObject);

        }

        if (ParentPlanet == null)
        {

            Destroy(gameObject);

        }

        if (randomizeDegrees && MoonPlanet != null) {

            Vector3 diff = MoonPlanet.transform.position - transform.position;
            diff.y = 0f;

            Quaternion rot = Quaternion.LookRotation(diff);
            // Slerp with t = deltaTime covers only that fraction of the remaining angle each
            // frame, so the turn eases in rather than snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime);

        }

    }

    public void DoRenderer()
    {


        if (ParentPlanet != null && MoonPlanet != null)
        {
            dist = Vector3.Distance(ParentPlanet.transform.position, MoonPlanet.transform.position);
        }

        LineRenderer line = gameObject.GetComponent<LineRenderer>();
        line.SetWidth(lineWidth, lineWidth);

        // Uses numSegments + 1 points so the last one, at angle 2π, lands on the first and closes
        // the ring. With 4 segments, the step is π/2 and the five points sit at 0, π/2, π, 3π/2
        // and 2π.
        line.SetVertexCount(numSegments + 1);

        line.useWorldSpace = false;
        //Create the vertices you draws between

        float deltaTheta = (2f * Mathf.PI) / numSegments;
        float theta = 0f;
        for (int i = 0; i < numSegments + 1; i++)
        {

            float x = dist * Mathf.Cos(theta);
            float z = dist * Mathf.Sin(theta);
            Vector3 pos = new Vector3(x, 0, z);

            line.SetPosition(i, pos);

            theta += deltaTheta;


        }


    }





}
