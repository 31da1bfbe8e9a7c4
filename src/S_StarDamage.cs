using UnityEngine;

/* Take damage Script */
/* Controls how and if we take damage */

public class S_StarDamage : MonoBehaviour
{
    /// <summary>
    /// Prefab spawned at the target ship each time a hit lands on its hull rather than its shield.
    /// When it is null, no effect is spawned.
    /// </summary>
    [Tooltip("Type of damage to take.")]
    public GameObject DamageEffect; //Damage Effect

    /// <summary>
    /// Only ships of another team are pulled in. Damage applies to every ship in range, whatever
    /// this flag is set to.
    /// </summary>
    public bool gravitate; //should this star gravitate

    /* Private Component Variables */
    private float startTime;
    public int Team = 1; //What Team Are we on
    /// <summary>
    /// Applied as Damage minus the target's Armor percent. Zero armour takes the full amount, and
    /// 100 armour takes none.
    /// </summary>
    public int Damage = 100000; //How much damage we deal
    /// <summary>
    /// Used as the Lerp fraction, which Unity clamps to 0..1. At 1 the ship snaps onto the star,
    /// and at 0.5 it covers half the distance per hit.
    /// </summary>
    public float speed = 1f;//how fast we pull ships in

    /// <summary>
    /// Gap in seconds between hits. Damage is only dealt on the physics step where this has reached
    /// zero or below.
    /// </summary>
    private float timer = 0.3f;

    // Use this for initialization
    void Start()
    {


    }
    private void FixedUpdate()
    {
        //Timer 1
        if (timer > 0)
        {
            // Inside FixedUpdate, deltaTime is the fixed step, so the countdown follows physics
            // time and not the frame rate.
            timer -= Time.deltaTime;
        }
        else
        {
            // The reset happens on the step after the timer hits zero. That leaves one physics
            // step in which OnTriggerStay sees a value of zero or below and deals damage.
            timer = 0.3f;
        }

        // The star removes itself when it has no S_ShipLife, unless a Menu-tagged object exists.
        // This keeps lifeless stars in menu scenes.
        if (gameObject.GetComponent<S_ShipLife>() == null && GameObject.FindGameObjectWithTag("Menu") == null)
        {
            Destroy(gameObject);
        }
    }

     /// <summary>
     /// Called on every physics step for each collider in range. The timer check limits this to one
     /// hit per interval.
     /// </summary>
     void OnTriggerStay(Collider other)
    {
        // Trigger colliders, such as other ranges, are skipped so that only solid bodies get
        // pulled in and damaged.
        if (timer <= 0 && !other.isTrigger)
        {
            if (other.gameObject.GetComponent<S_ShipLife>() != null && other.gameObject.GetComponent<S_ShipLife>().Team != Team && gravitate)
            {
                // The pull happens only on hit steps, so a ship jumps every 0.3 s instead of
                // sliding smoothly.
                other.transform.position = Vector3.Lerp(other.transform.position, transform.position, speed);
            }

                if (other.gameObject.GetComponent<S_ShipLife>() != null)
                {
                    // Shield absorbs the whole hit whenever it is above zero. Life is only touched
                    // once the shield is zero or below, and any overshoot is not carried over into
                    // Life.
                    if (other.gameObject.GetComponent<S_ShipLife>().Shield > 0)
                    {
                        other.gameObject.GetComponent<S_ShipLife>().Shield -= Damage - Damage * (other.gameObject.GetComponent<S_ShipLife>().Armor / 100);
                        // The floating text is placed at the ship and uses the star's rotation.
                        // Blue marks a shield hit.
                        GameObject DamageText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), other.gameObject.transform.position, transform.rotation);
                        // Repeats the damage formula from the line above. If that formula changes,
                        // this one must change with it.
                        DamageText.GetComponent<TextMesh>().text = "-" + (Damage - Damage * (other.gameObject.GetComponent<S_ShipLife>().Armor / 100));
                        DamageText.GetComponent<TextMesh>().color = Color.blue;
                    }
                    else if (other.gameObject.GetComponent<S_ShipLife>().Life > 0)
                    {
                        //Take off of default health for armor, what % is the source of damage of our total damage
                        other.gameObject.GetComponent<S_ShipLife>().Life -= Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife>().Armor / 100));
                        // Red text marks a hull hit. Nothing is shown once both Shield and Life
                        // are zero or below.
                        GameObject DamageText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), other.gameObject.transform.position, transform.rotation);
                        DamageText.GetComponent<TextMesh>().text = "-" + (Damage - Damage * (other.gameObject.GetComponent<S_ShipLife>().Armor / 100));
                        DamageText.GetComponent<TextMesh>().color = Color.red;
                   
                       // The effect only plays on hull hits, never on shield hits.
                       if (DamageEffect != null)
                        {
                            Instantiate(DamageEffect, other.transform.position, transform.rotation); // spawn damage effect
                        }
                    }
                }
           
        }
    }


}
