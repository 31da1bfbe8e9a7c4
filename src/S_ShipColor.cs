/*
 * Colours a model by its ship's race, using element Race - 1 of myMaterials, so race 1 takes
 * element 0. ShipLifeObject and Model default to this object, and without an S_ShipLife the script
 * disables itself. Race 0 counts as unassigned, so Update keeps checking until the S_ShipLife
 * reports a race, then stops.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class S_ShipColor : MonoBehaviour
{

    //change the material based off of race

    public Material[] myMaterials;
    public int Race;

    public GameObject ShipLifeObject;
    public GameObject Model;

    // Start is called before the first frame update
    void Start()
    {
        if (ShipLifeObject == null) {
            ShipLifeObject = gameObject;
            
        }
        if (Model == null) {
            Model = gameObject;
        }

        // Disabling stops Update, but the rest of Start still runs.
        if(ShipLifeObject.GetComponent<S_ShipLife>() == null) {
            this.enabled = false;
        }
        
        if (ShipLifeObject.GetComponent<S_ShipLife>() != null) {
            if(ShipLifeObject.GetComponent<S_ShipLife>().Race != 0) {
                Race = ShipLifeObject.GetComponent<S_ShipLife>().Race;
                if (Model.GetComponent<Renderer>() != null) {
                    // myMaterials needs at least Race entries; race 3 reads element 2.
                    Model.GetComponent<Renderer>().material = myMaterials[Race - 1];
                }
            }

        }

        
    }

    // Update is called once per frame
    void Update()
    {
        if(Race == 0) {
            CheckColor();
        }
    }

    void CheckColor() {

        
        if (ShipLifeObject.GetComponent<S_ShipLife>().Race != 0) {
            Race = ShipLifeObject.GetComponent<S_ShipLife>().Race;
            if (Model.GetComponent<Renderer>() != null) {
                Model.GetComponent<Renderer>().material = myMaterials[Race - 1];
            }
        }
        
    }
}
