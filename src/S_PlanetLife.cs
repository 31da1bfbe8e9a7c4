using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Places a planet at a random angle around its parent anchor, outside the avoid zone.
/// </summary>
public class S_PlanetLife : MonoBehaviour {


    [Tooltip("is this a planet")]
    public Boolean IsPlanet;

    [Tooltip("how much out of 100 if the air breathable")]
    public float Atmosphere;

    [Tooltip("which race does this planet support")]
    public int SupportsRace;

    [Tooltip("is this object fully formed")]
    public bool FullyFormed;

    public bool SpawnOrbit = true;


    [Tooltip("How big is half the avoid zone")]
    public float AvoidRadius = 20000f;

    [Tooltip("How far from the sun.")]
    public float SpawnRange = 10f;

    //allows for random start rotation
    void Start() {
        
        if (SpawnOrbit) {
            // The parent is needed as the orbit anchor; rotating it turns the planet's offset
            // around it.
            Transform anchor = this.transform.parent;

            Quaternion randomAngle = Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f);

            this.transform.rotation = randomAngle;
            anchor.rotation = randomAngle;

            // Each of the anchor's local x and z is pushed out by AvoidRadius plus up to SpawnRange,
            // e.g. 20000 + 4 with the defaults, so the planet never starts inside the avoid zone.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x + (AvoidRadius + Random.Range(0.0f, SpawnRange)), 
                this.transform.localPosition.y, this.transform.localPosition.z + (AvoidRadius + Random.Range(0.0f, SpawnRange)));
        }
    }
}
