using UnityEngine;

/* Projecitile Script */
/* Controls what the projectile does */

public class S_TerraRay : MonoBehaviour
{
    [Tooltip("How long until it is destroyed?")]
    public float destroy_timer; // timer for how long before it is destroyed
    public GameObject TerraEffect; //Effect ray makes when it hits a planet
    /// <summary>
    /// Compared with the planet's Race. A match heals the planet and a mismatch damages it.
    /// </summary>
    public int Race; //What race the planet is to change to if its an enemy. Same value if not.
    /// <summary>
    /// Given to the planet's S_ShipLife only when the races match.
    /// </summary>
    public int Team; //What team the spacestation becomes

    [Tooltip("Speed of the projectile.")]
    public int speed = 5;
    /// <summary>
    /// Starting value. Update grows it by 6 a second, so the value at impact depends on travel time.
    /// </summary>
    public float Damage = 0.01f;

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * Time.deltaTime * speed); //Move it forward
        // The count is in seconds and starts from whatever the inspector sets, so a nonzero value
        // shortens the ray's life.
        destroy_timer += Time.deltaTime; //Destruction timer
                                         //If the destruction timer is 6 seconds, destroy projectile automactically if it doesn't hit anything
        if (destroy_timer > 6.0f)
        {
            Destroy(gameObject);
        }

        // The increase is per second, whatever the frame rate: one second of flight raises 0.01
        // to 6.01.
        Damage += 6f * Time.deltaTime;
    }

    /* Collision Detection */
    private void OnTriggerEnter(Collider other)
    {
        // Trigger colliders are ignored so that only a planet's solid body counts as a hit.
        if (!other.isTrigger) //if its not a trigger
        {
            if (other.gameObject.tag == "Planet" && other.gameObject.GetComponent<GOL_PlanetLifeShader>() != null) //if we have the planetlife shader component
            {
                if (other.gameObject.GetComponent<GOL_PlanetLifeShader>().Race != Race)//if the planet is not our race
                {
                    // Damage stops at 1% of the planet's max health, e.g. 1 of 100, where a blending
                    // planet resets itself (GOL_PlanetLifeShader).
                    if (other.gameObject.GetComponent<GOL_PlanetLifeShader>().currentHealth > other.gameObject.GetComponent<GOL_PlanetLifeShader>().maxHealth / 100) //if we havent took off all the calcultion health
                    {

                        GameObject DamageText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation); //Spawn update text
                        // The text shows the amount rounded up, while the full float is what gets
                        // subtracted. For example, 6.01 displays as "-7".
                        DamageText.GetComponent<TextMesh>().text = "-" + Mathf.Ceil(Damage); //display amount of damge text
                        DamageText.GetComponent<TextMesh>().color = Color.green;
                        // The text is grouped under the Text-tagged object when one exists, and
                        // otherwise left at the scene root.
                        if (DamageText.transform.parent == null && GameObject.FindWithTag("Text") != null)
                        {
                            DamageText.transform.parent = GameObject.FindWithTag("Text").transform;
                        }

                        other.gameObject.GetComponent<GOL_PlanetLifeShader>().currentHealth -= Damage; //Take off health
                        // Destroy is deferred until the end of the frame, so the code below can
                        // still read this transform's position.
                        Destroy(gameObject); //After we hit it, destory the projectile and its effect
                        if (TerraEffect != null)
                        {
                            GameObject Effect = Instantiate(TerraEffect, transform.position, transform.rotation); // spawn bullet impact effect
                            if (Effect.transform.parent == null && GameObject.FindWithTag("Effects") != null) //if we dont have a parent effect and it can find one
                            {
                                Effect.transform.parent = GameObject.FindWithTag("Effects").transform;
                            }
                        }
                    }
                }
                else
                {
                    // A same-race hit also hands the planet to this ray's Team, when the planet
                    // has S_ShipLife.
                    if(other.gameObject.GetComponent<S_ShipLife>() != null)
                    {
                        other.gameObject.GetComponent<S_ShipLife>().Team = Team;
                    }                  
                    GameObject HealText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation); //Spawn update text
                    HealText.GetComponent<TextMesh>().text = "+" + Mathf.Ceil(Damage); //display amount of heal text
                    HealText.GetComponent<TextMesh>().color = Color.green;
                    if (HealText.transform.parent == null && GameObject.FindWithTag("Text") != null)
                    {
                        HealText.transform.parent = GameObject.FindWithTag("Text").transform;
                    }
                    // No upper bound is applied here, so healing can push health past its maximum.
                    other.gameObject.GetComponent<GOL_PlanetLifeShader>().currentHealth += Damage; //Add health
                    Destroy(gameObject); //After we hit it, destory the projectile and its effect
                    if (TerraEffect != null)
                    {
                        // Unlike the damage branch, this effect is not parented under Effects.
                        Instantiate(TerraEffect, transform.position, transform.rotation); // spawn bullet impact effect
                    }
                }
            }
        }
    }
}
