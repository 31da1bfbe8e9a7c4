using UnityEngine;

/// <summary>
/// Fires at enemy ships in its sphere trigger. With findPlanet set, it also fires at planets of
/// another race and at damaged planets of its own race.
/// </summary>
public class S_Bomber : MonoBehaviour {


	public float timer;	
	public float fireRate = 2f;
	public GameObject fire_type;
	public GameObject projectile_position;
	private GameObject current_target;
	private SphereCollider myCollider;
	
	public bool findPlanet;
		
	// Use this for initialization
	void Start () {
		
		myCollider = GetComponent<SphereCollider>();
		myCollider.enabled = false;
		
		// Adds 0.01 to 0.09 s, because integer Range excludes 10, e.g. a fireRate of 2 gives 2.01
		// to 2.09.
		timer = fireRate + Random.Range(1,10)/100f;
		if(transform.parent != null && transform.parent.tag != null){
			// Takes the parent's tag, so the tag check in OnTriggerStay skips objects on the same
			// side.
			transform.tag = transform.parent.tag;
		}
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		
		// An expired timer is reset on the next FixedUpdate, so it stays at or below zero for one
		// physics step. That is the only window in which a target is found or a shot is fired.
		if(timer > 0)
		{
			timer -= Time.deltaTime;
		}
		else
		{
			timer = fireRate + Random.Range(1,10)/100f;
		}
		
		if(current_target != null){
			
			if(timer > 0){
				myCollider.enabled = false;
			}
			
			if(timer <= 0){
				projectile_position.transform.LookAt(current_target.transform.position);
				Attack();
			}
		}
		if(current_target == null){
			projectile_position.transform.rotation = transform.rotation;
			
			if(timer <= 0){
				// The trigger is enabled only while the timer is expired and there is no target,
				// so searching happens only when a shot is ready.
				myCollider.enabled = true;
			}
			if(timer > 0){
				myCollider.enabled = false;
			}
		}
	}
	
	void OnTriggerStay(Collider other){
		
		if(timer <= 0){
		
		if (current_target == null) {
			
			// Same-tag objects are ignored. A ship must also have S_ShipLife with a different
			// Team, and this bomber needs S_ShipLife too.
			if(other.tag != tag)
				{
			
				if(other.tag != "Planet" && other.GetComponent<S_ShipLife>() != null && other.GetComponent<S_ShipLife>().Team != GetComponent<S_ShipLife>().Team){
							
				 		current_target = other.gameObject;
				 		Attack();
				}
				
				
			if(findPlanet){
					if(other.tag == "Planet"){
					
					// Both checks compare GOL_PlanetLifeShader.Race, the race S_TerraRay decides by. A
					// planet of its own race is picked only while it is below max health.
					if(other.gameObject.GetComponent<GOL_PlanetLifeShader>().Race != GetComponent<S_ShipLife>().Race){
					 	current_target = other.gameObject;
					 	Attack();
					}
					
					else if(other.gameObject.GetComponent<GOL_PlanetLifeShader>().Race == GetComponent<S_ShipLife>().Race){
						if(other.gameObject.GetComponent<GOL_PlanetLifeShader>().currentHealth < other.gameObject.GetComponent<GOL_PlanetLifeShader>().maxHealth){
					 	current_target = other.gameObject;
					 	Attack();
					}
				 	
				 }
					}
					
							
				
				}
				}
				
				
		}
		
		
		}
	}
	
	void OnTriggerExit(Collider other){
		
		
		
		// A target is dropped only when it leaves the trigger.
		if(other.gameObject == current_target)
		{
			if(other.tag != tag)
				{
			
			 current_target = null;
		}}
		
		
	}
	
	void Attack () {
		if(timer <= 0){
			if(fire_type != null && projectile_position != null){
				
				if(current_target != null){
				projectile_position.transform.LookAt(current_target.transform.position);
				}
				
				
				GameObject pop_up = Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation) as GameObject;
					pop_up.GetComponent<TextMesh>().text =  "!";
					pop_up.GetComponent<TextMesh>().color = Color.yellow;
					pop_up.transform.parent = transform;
					
					
					
					
					
					Vector3 dir = current_target.transform.position - projectile_position.transform.position; 
					Quaternion targetRotation = Quaternion.LookRotation(dir);
				
					GameObject proj = Instantiate(fire_type, projectile_position.transform.position, targetRotation);
				
					// The projectile takes this bomber's team, race and tag. Bullets only receive
					// Team.
					if(proj.GetComponent<S_ShipLife>() != null)
					{
						proj.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						proj.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						proj.tag = this.gameObject.tag;
					}
					
					if(proj.GetComponent<S_Bullet>() != null)
					{
						proj.GetComponent<S_Bullet>().Team = GetComponent<S_ShipLife>().Team;
					}
				
					if(findPlanet){
						if(proj.GetComponent<S_TerraRay>() != null)
						{
							proj.GetComponent<S_TerraRay>().Team = GetComponent<S_ShipLife>().Team;
						}
				
						if(proj.GetComponent<S_TerraRay>() != null)
						{
							proj.GetComponent<S_TerraRay>().Race = GetComponent<S_ShipLife>().Race;
						}
						
						if(proj.GetComponent<S_ShipLife>() != null)
						{
							proj.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						}
					}
			}
			
			// The timer is reset here as well as in FixedUpdate, so OnTriggerStay cannot start a second
			// attack in the same expired window.
			timer = fireRate + Random.Range(1,10)/100f;
		}
	}
}
