/*
 * Gives same-team ships inside its trigger a boost shield on a repeating timer. FixedUpdate counts
 * the timer down and restarts it once it has expired. OnTriggerStay acts only while the timer is
 * at or near zero: it sets StartBoostShield on each same-team ship whose BoostShield is off and
 * spawns two blue labels on it. Team comes from this object's own S_ShipLife and defaults to 1.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class S_Satellite : MonoBehaviour {

    private float timer;
    private int Team = 1;

    void Start() {
        // Random.Range with ints excludes the upper bound, so the added jitter is 0.01 to 0.09 s;
        // with fireRate 2 the first pulse comes after 2.01 to 2.09 s.
        timer = fireRate + Random.Range(1, 10) / 100f;
        if (gameObject.GetComponent<S_ShipLife>() != null) {
            Team = gameObject.GetComponent<S_ShipLife>().Team;
        }
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate() {
        // The timer is reset only on the step after it reaches zero or below, so there is one
        // physics step in which OnTriggerStay sees it as expired.
        if (timer > 0f) {
            timer -= Time.deltaTime;

        } else {
            // After the first pulse the period gains 10 s, e.g. 12.01 to 12.09 s with the default
            // fireRate.
            timer = 10f + fireRate + Random.Range(1, 10) / 100f;
        }

        // A satellite with no team keeps reading its S_ShipLife team each step until it is
        // claimed.
        if (Team == 0) {
            CheckTeam();
        }
    }

    public float fireRate = 2f;


    private void OnTriggerStay(Collider other) {
        // Every qualifying ship in range gets its own call during the same expired step, so one
        // pulse reaches all of them.
        if (timer < 0.0001f) {
            if (other.isTrigger == false) {
                if (other.gameObject.GetComponent<S_ShipLife>() != null) {
                    if (other.gameObject.GetComponent<S_ShipLife>().Team == Team) {

                        if (other.gameObject.GetComponent<S_ShipLife>().BoostShield == false) {

                            GameObject InstantText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), other.transform.position, other.transform.rotation);
                            InstantText.GetComponent<TextMesh>().text = "!satellite range!";
                            InstantText.GetComponent<TextMesh>().color = Color.blue;
                            // Labels follow the ship as its children; the object tagged "Text"
                            // becomes the parent only when none was set.
                            InstantText.transform.parent = other.transform;
                            if (InstantText.transform.parent == null) {
                                if (GameObject.FindWithTag("Text") != null) {
                                    InstantText.transform.parent = GameObject.FindWithTag("Text").transform;
                                }
                            }
                            other.gameObject.GetComponent<S_ShipLife>().StartBoostShield = true;

                            GameObject InstantText2 = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), other.transform.position, other.transform.rotation);
                            InstantText2.GetComponent<TextMesh>().text = "!Satellite!";
                            InstantText2.GetComponent<TextMesh>().color = Color.blue;
                            InstantText2.transform.parent = other.transform;
                            if (InstantText2.transform.parent == null) {
                                if (GameObject.FindWithTag("Text") != null) {
                                    InstantText2.transform.parent = GameObject.FindWithTag("Text").transform;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void CheckTeam() {
        if (gameObject.GetComponent<S_ShipLife>() != null) {
            Team = gameObject.GetComponent<S_ShipLife>().Team;
        }

    }

}
