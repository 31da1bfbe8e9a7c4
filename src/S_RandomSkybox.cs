/*
 * Picks one material from myMaterials at random (the integer Range excludes its upper bound) and
 * installs it as the scene skybox; an empty array leaves the current skybox and skyboxMaterial
 * unchanged.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class S_RandomSkybox : MonoBehaviour
{
    public Material skyboxMaterial;
    public Material[] myMaterials = new Material[0];

    // Start is called before the first frame update
    void Start()
    {
        if(myMaterials.Length > 0) {
            skyboxMaterial = myMaterials[Random.Range(0, myMaterials.Length)];
            RenderSettings.skybox = skyboxMaterial;
        }
    }

}
