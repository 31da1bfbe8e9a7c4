using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;

public class S_RandomMaterial : MonoBehaviour
{
    /// <summary>
    /// System.Random here, so Random.Range's inclusive float rules do not apply.
    /// </summary>
    private Random random = new Random();
    public Material[] myMaterials = new Material[5];

    // Start is called before the first frame update
    void Start()
    {
        // Next's upper bound is exclusive, so any entry can be picked; an empty array throws.
        gameObject.GetComponent<Renderer>().material = myMaterials[random.Next(0, myMaterials.Length)];
    }

}
