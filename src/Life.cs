/*
 * Tracks health and shield for a ship or planet, regenerates them on repeating timers, mirrors
 * them to sliders and text, and destroys the object once health reaches zero. Start picks the team
 * and tag, and Update refreshes the UI and checks for death. OnDestroy spawns the death effect
 * once and detaches some child Life objects from planets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Life : MonoBehaviour {
	
	[Range(0,1000)]
	public int team = 1;
	
	public bool randomizeTeam;
	public bool Planet;
	
	[Range(0,13)]
	public int shipclass;
	
	public bool destroy;
	
	public GameObject Menu_Panel;
		
	public bool showMenuOnLowHealth;
	
	public int alienrace;
	
	public GameObject healthCanvas;
	public GameObject healthSlider;
	public GameObject shieldSlider;
	
	public GameObject health_text;
	public GameObject shield_text;
	
	public GameObject shieldEffect;
	public GameObject DeathEffect;
	
	public float cur_health = 50;
	
	public int health = 50;
	
	public bool regenHealth = true;
	
	public float cur_shield = 50;
	
	public int shield = 50;
	
	public bool regenShield = true;
	
	public int mass;
	
	public int armor;
	
	public int speed;
	
	public int range;
	
	public Component[] yourScripts;
	
	public Component[] hingeJoints;
	
	public bool dead;
		
	// Use this for initialization
	void Start () {
		if(randomizeTeam)
		{
			// The integer Random.Range gives 3 to 999; a Respawn-tagged object above 500 becomes
			// Enemy, otherwise Player.
			team = Random.Range(3,1000);
		}
		
		if(gameObject.tag == "Respawn")
		{
			if(team > 500)
			{
				gameObject.tag = "Enemy";
				gameObject.layer = LayerMask.NameToLayer("Enemy");
			}
			
			if(team <= 500)
			{
				gameObject.tag = "Player";
			}
		}
		
		if(randomizeTeam
			&& Planet){
			team = Random.Range(3,1000);
		}
		
		if(regenHealth){
			// Health regains 10 per second and shield 1 every 0.1 second, both starting after 1
			// second.
			InvokeRepeating("RegenHealth",1,1);
		
		}
		
		if(regenShield){
			InvokeRepeating("RegenShield",1,.1f);
		}
		
		
		
		if(showMenuOnLowHealth)
		{
			Menu_Panel.SetActive(false);
		}
	}
	
	void RegenHealth()
	{
		if(cur_health < health)
		{
			cur_health+=10;
		}
				
		// This clamps overshoot: with health 50 and cur_health 45, the add gives 55 and this
		// brings it back to 50.
		if(cur_health > health)
		{
			cur_health = health;
		}
	}
	
	void RegenShield()
	{
		if(cur_shield < shield)
		{
			cur_shield+=1;
		}
		
		// The check runs after the +1, so it fires only when the shield was at -1 or lower; it
		// then restarts the repeat with a 3-second delay, which pauses shield regeneration.
		if(cur_shield <= 0)
		{
			Instantiate(Resources.Load("Particles/ShieldDown"),transform.position, transform.rotation);
		
			if(regenShield)
			{
				CancelInvoke("RegenShield");
				InvokeRepeating("RegenShield",3,.1f);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(cur_health < health)
		{
			if(healthSlider != null)
			{
				// The slider shows a percentage, so cur_health 25 of 50 gives 50; the canvas
				// appears only once a value falls below max.
				healthSlider.GetComponent<Slider>().value = (cur_health/health)*100;
				healthCanvas.gameObject.SetActive(true);
			}
			
			// For teams other than 1, the menu shows below 300 health and hides above it; at
			// exactly 300 it keeps its current state.
			if((team != 1) && (showMenuOnLowHealth) && Menu_Panel != null)
			{
				if(cur_health < 300)
				{
					
					
					Menu_Panel.SetActive(true);
				}
			
				if(cur_health > 300)
				{
					
					Menu_Panel.SetActive(false);
				}
			}
		}
		
		if(cur_shield < shield)
		{
			if(shieldSlider != null)
			{
				shieldSlider.GetComponent<Slider>().value = (cur_shield/shield)*100;
				healthCanvas.gameObject.SetActive(true);
			}
		}
		
		Vector3 fwd = transform.TransformDirection(Vector3.forward) * 10;
        Debug.DrawRay(transform.position, fwd, Color.green);
		
		if(shield_text != null)
		{
			shield_text.GetComponent<TextMesh>().text = "Shield: " + cur_shield;
		}
		
		if(health_text != null)
		{
			health_text.GetComponent<TextMesh>().text = "Health: " + cur_health;
		}
		
		if(cur_health <= 0)
		{
			// Calling OnDestroy directly spawns the death effect and queues Destroy, which takes
			// effect at frame end, so the unparenting below still runs; when Unity later calls
			// OnDestroy itself, dead is already set.
			OnDestroy();
		
			// GetComponentsInChildren also returns this object's own Life, so it is unparented
			// too.
			yourScripts = GetComponentsInChildren<Life>();
				
			foreach (Component script in yourScripts) {
    			Life myScript = script as Life;
    			myScript.transform.parent = null;
			}
				
			if(transform.GetComponent<Life>().enabled){
				transform.parent = null;
			}
		}
	}
	
	void OnDestroy () {
		
		if(Planet){
		
			// Only enabled child Life objects that are planets with a nonzero shipclass are
			// detached, so the Destroy below does not take them along with this object.
			yourScripts = GetComponentsInChildren<Life>();
				
			foreach (Component script in yourScripts) {
    			Life myScript = script as Life;
    			
    			if(myScript.transform.GetComponent<Life>().shipclass != 0
    			  && myScript.transform.GetComponent<Life>().Planet &&
    			  	myScript.transform.GetComponent<Life>().enabled)
				{
						myScript.transform.GetComponent<Life>().enabled = true;
						
     		   		myScript.transform.parent = null;
        	
        			myScript.transform.GetComponent<Life>().enabled = true;
    			}
			}
		}
		
		if(!dead && DeathEffect != null)
		{
			Instantiate(DeathEffect,transform.position, transform.rotation);
			
			dead = true;
		}
		Destroy(gameObject);
	}
	
	public void DestroyPlanet()
	{
		destroy = true;
	}
	
	public void SavePlanet()
	{
		destroy = false;
	}
}
