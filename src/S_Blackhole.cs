/*
 * Pairs each black hole with the nearest other Blackhole-tagged object and moves any Player, Enemy
 * or Planet entering its trigger to that target. After a teleport both ends are marked not ready.
 * Update lowers the countdown each frame while not ready, and readies the hole again once it
 * reaches 1. The target is refreshed every second, and at once whenever it is null.
 */
using UnityEngine;

public class S_Blackhole : MonoBehaviour {
	
	public GameObject Target;
	private GameObject[] blackholes;
	public bool ready;
	public float distance = 100f;
	public int countdown = 5;
	
	// Use this for initialization
	void Start () {
	InvokeRepeating("FindClosestTeleport",1,1);
	}
	
	// Update is called once per frame
	void Update (){
		if(!ready)
		{
			countdown--;
		}
		
		if(countdown <= 1){
			countdown = 2;
			
			if(!ready){
				ready = true;
			}
		}
		
		if(GameObject.FindGameObjectWithTag("Blackhole") != null)
		{
			if(Target == null){
				FindClosestTeleport();
			}
		}
	}
	
	void OnTriggerEnter(Collider o){
		
		if(ready && Target != null)
		{
			if(o.tag == "Player"){
				
				Target.GetComponent<S_Blackhole>().ready = false;
				// A countdown of 100 keeps the target unready for about 99 frames, so the object
				// arriving in its trigger is not sent straight back.
				Target.GetComponent<S_Blackhole>().countdown = 100;				
				Instantiate(Resources.Load("Particles/Particle_Teleport"), o.transform.position,transform.rotation);
				o.transform.position = Target.transform.position;
				
				Instantiate(Resources.Load("Particles/Particle_Teleport"), o.transform.position,transform.rotation);
				ready = false;
			}
			
			if(o.tag == "Enemy"){
				
				Target.GetComponent<S_Blackhole>().ready = false;
				Target.GetComponent<S_Blackhole>().countdown = 100;				
				o.transform.position = Target.transform.position;
				
				ready = false;
			}
			
			if(o.tag == "Planet"){
				
				Target.GetComponent<S_Blackhole>().ready = false;
				Target.GetComponent<S_Blackhole>().countdown = 100;				
				o.transform.position = Target.transform.position;
				
				o.transform.parent = null;
				ready = false;
			}
		}
	}
	
	void FindClosestTeleport () {
		Target = null;
		
	    // Find all game objects with tag Blackhole
	    blackholes = GameObject.FindGameObjectsWithTag("Blackhole");
	    // Starting at infinity lets the first other black hole win. The transform check skips this
	    // object, and with no others Target stays null.
	    distance = Mathf.Infinity;
	    
	    // Iterate through them and find the closest one
	    if(blackholes != null){

		    foreach (GameObject go in blackholes) {
		        if ((Vector3.Distance(transform.position, go.transform.position) < distance) && go.transform != this.gameObject.transform){
		            distance = Vector3.Distance(transform.position, go.transform.position);
		           Target = go;
		        }
		    }
		}
	}
	
}
