/*
 * Pays resources to a team on a repeating timer. When the timer expires, an object tagged "Team1"
 * or "Team2" adds Rate to that team's static material and/or gas totals and shows a floating text
 * for each. Rate then grows by one and the timer restarts at fireRate plus a small random offset.
 */
using UnityEngine;

public class S_Extracter : MonoBehaviour
{
    private float timer;

    public float fireRate = 2.0f;
    public bool Mat;
    public bool Gas;
    public int Rate;

    // Use this for initialization
    void Start()
    {
        // The first payout comes after 0.01 to 0.09 s, since integer Random.Range excludes 10.
        timer = Random.Range(1, 10) / 100f;

    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {

            timer -= Time.deltaTime;

        }

        if (timer <= 0)
        {
            if (tag == "Team1" || tag == "Team2")
            {

                // Mat and Gas are independent. With both set, one expiry pays both and shows two
                // texts.
                if (Mat)
                {

                    if (tag == "Team1")
                    { 

                        S_Team1Resources.MaterialsCount += Rate;
                        S_Team1Resources.MatGen += Rate;
                    }

                    if (tag == "Team2")
                    {

                        S_Team2Resources.MaterialsCount += Rate;
                        S_Team2Resources.MatGen += Rate;
                    }

                    GameObject spawned = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"),
                               transform.position, transform.rotation);

                    spawned.GetComponent<TextMesh>().text = "+Mass " + Rate;
                    spawned.GetComponent<TextMesh>().color = Color.magenta;

                    spawned.transform.parent = transform;


                }

                if (Gas)
                {
                    if (tag == "Team1")
                    {

                        S_Team1Resources.GasCount += Rate;
                        S_Team1Resources.GasGen += Rate;
                    }

                    if (tag == "Team2")
                    {

                        S_Team2Resources.GasCount += Rate;
                        S_Team2Resources.GasGen += Rate;
                    }

                    GameObject spawned = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"),
                               transform.position, transform.rotation);

                    spawned.GetComponent<TextMesh>().text = "+Energy " + Rate;
                    spawned.GetComponent<TextMesh>().color = Color.green;

                    spawned.transform.parent = transform;
                }


            }


            // Rate rises every cycle, including on untagged objects, so payouts climb: starting at
            // 5, they are 5, 6, 7.
            Rate += 1;

            timer = fireRate + Random.Range(1, 10) / 100f;
        }


    }
}
