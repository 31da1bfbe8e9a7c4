/*
 * In Awake, multiplies the object's localScale on all three axes, and its S_ShipLife MaxLife if
 * present, by one random factor between minScale and maxScale, so a factor of 2 doubles both.
 * Running in Awake means these values are already scaled when Start methods run.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class S_RandomizeScale : MonoBehaviour {
    private GameObject sphere;
    private Vector3 startScale;
    public float growthRange;
    public float minScale = .3f;
    public float maxScale = 3f;

    private void Awake() {
        startScale = gameObject.transform.localScale;
        growthRange = Random.Range(minScale, maxScale);
        if (GetComponent<S_ShipLife>() != null) {
            GetComponent<S_ShipLife>().MaxLife = GetComponent<S_ShipLife>().MaxLife * growthRange;
        }
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * growthRange, gameObject.transform.localScale.y * growthRange, gameObject.transform.localScale.z * growthRange);
    }
}
