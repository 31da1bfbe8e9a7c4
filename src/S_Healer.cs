using UnityEngine;


/// <summary>
/// 
/// Script para un modulo con el que un jugador u otra IA se auto-curará cuando lo esten usando cerca de él.
/// 
/// </summary>


public class S_Healer : MonoBehaviour {

	
	//nuestro temporizador 
	private float timer;
	//cuanto tiempo esperar entre curaciones.
	public float fireRate = 2f;

	int Team=1;
	void Start () {

		// The first healing window opens after fireRate plus 0.01 to 0.09 seconds; the random
		// offset keeps several healers from firing on the same frame.
		timer = fireRate +Random.Range(1,10)/100f;
		
		if (gameObject.GetComponent<S_ShipLife>() != null) {
			Team=gameObject.GetComponent<S_ShipLife>().Team;
		}

	}
	/// <summary>
	/// --FIXEDUPDATE PARA HACER ESPERAR LAS CURACIONES
	/// </summary>
	void FixedUpdate () {
		
		//decrementa el temporizador y lo reinicia cuando llega a cero
		if (timer > 0) {
			timer -= Time.deltaTime;
		} else {
			// Once the timer drops to zero or below it stays there for one physics step, so healing
			// triggers only during that step, then waits 10 plus fireRate seconds (12.0x with the
			// default 2).
			timer = 10 + fireRate +Random.Range(1,10)/100f;
		}

		// Team 0 is treated as not yet assigned, so it is read again from S_ShipLife every step
		// until it changes.
		if (Team==0) {
			CheckTeam();
		}



	}


	//-----------OnTriggerStay se asegura de que la colisión será continuada en lugar de "Enter";    
	void OnTriggerStay(Collider other){

		//Tiempo de espera entre curaciones para que no se autoreproduzcan;    
		if (timer < 0.0001f) {
		
			// Only solid colliders count, so other trigger volumes never get healed.
			if (other.isTrigger == false) {
				
				//si el objeto con el que colisionamos tiene vida 
				if (other.gameObject.GetComponent<S_ShipLife> () != null) {
					if (other.gameObject.GetComponent<S_ShipLife> ().Team == Team) {

						// Ships already regenerating are skipped, so the texts and the start flag
						// are not repeated.
						if (other.gameObject.GetComponent<S_ShipLife> ().RegenLife==false) {

						//instanciamos el texto de feedback.    
						GameObject rangeText = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), other.transform.position, other.transform.rotation);
						
						//muestra el texto de la curación
						rangeText.GetComponent<TextMesh>().text = "!healer range!";
						rangeText.GetComponent<TextMesh> ().color = Color.green;
						
						//Emparentado de textos
						rangeText.transform.parent = other.gameObject.transform;
						// If parenting failed, the text is attached to the object tagged Text.
						if (rangeText.transform.parent == null) {
							if (GameObject.FindWithTag ("Text") != null) {
								rangeText.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}

						// This only requests regeneration; S_ShipLife does the actual healing.
						other.gameObject.GetComponent<S_ShipLife> ().StartRegenLife = true;

						//instanciamos el texto de feedback.    
						GameObject healerText = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), other.transform.position, other.transform.rotation);
						
						//muestra el texto de la curación 
						healerText.GetComponent<TextMesh>().text = "!Healer!";
						healerText.GetComponent<TextMesh> ().color = Color.green;
						
						//Emparentado de textos
						healerText.transform.parent = other.gameObject.transform;
						if (healerText.transform.parent == null) {
							if (GameObject.FindWithTag ("Text") != null) {
								healerText.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						}

					}
				}
				
				
			}

		} 




		
	}



	public void CheckTeam(){

		if (gameObject.GetComponent<S_ShipLife>() != null) {
			Team=gameObject.GetComponent<S_ShipLife>().Team;
		}
	}




}
