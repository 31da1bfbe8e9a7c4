/*
 * Periodically cloaks friendly ships inside this object's trigger volume. FixedUpdate counts a
 * timer down, and on the step after it reaches zero it resets the timer. While the timer is at or
 * below zero, OnTriggerStay marks each overlapping same-team ship as cloaked with a 3.5 s uncloak
 * timer and attaches a grey text marker. The team comes from this object's S_ShipLife and is 1
 * when that component is absent.
 */
using UnityEngine;

public class S_Cloaking : MonoBehaviour
{
    private float timer;
    public float fireRate = 2.0f;
    private int Team = 1;

    void Start()
    { 

        // The first delay is fireRate plus 0.01 to 0.09 s, since integer Random.Range excludes 10.
        // This staggers emitters that are created together.
        timer = fireRate +  Random.Range(1, 10) / 100f;

        if (gameObject.GetComponent<S_ShipLife>() != null) {

            Team = gameObject.GetComponent<S_ShipLife>().Team;
        }

    }

    void FixedUpdate()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        } 
        else
        {


            // Timer is reset on the step after it reaches zero, giving OnTriggerStay one physics
            // window to act.
            timer = fireRate;
        }

    
    // Team 0 means no team was read yet, so it is retried every step until S_ShipLife reports
    // one.
    if (Team == 0)
        {
            CheckTeam();
        }

    }

    void OnTriggerStay(Collider other)
    {

        if (timer <= 0 && !other.isTrigger)
        {
            if (other.gameObject.GetComponent<S_ShipLife>() != null && other.gameObject.GetComponent<S_ShipLife>().Team == Team) {

                other.gameObject.GetComponent<S_ShipLife>().cloaked = true;
                other.gameObject.GetComponent<S_ShipLife>().unCloakTimer = 3.5f;

                GameObject spawned = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"),
                              other.transform.position, other.transform.rotation);

                spawned.GetComponent<TextMesh>().text = "!Cloaked!";
                spawned.GetComponent<TextMesh>().color = Color.gray;

                // The marker is parented to the ship so it follows it.
                spawned.transform.parent = other.transform;

                if (spawned.transform.parent == null && GameObject.FindWithTag("Text") != null)
                {

                    spawned.transform.parent = GameObject.FindWithTag("Text").transform;

                }

            }

        }
    }

    public void CheckTeam() {


        if (gameObject.GetComponent<S_ShipLife>() != null)
        {

            Team = gameObject.GetComponent<S_ShipLife>().Team;
        }

    }


} 
