using UnityEngine;
using UnityEngine.UI;

public class S_ShipLife : MonoBehaviour {

	//Check on start in editor
	public bool SpawnOrbit;//true when we want the object to spawn as a satelite of its parent 
	[Tooltip("is this selected by the player")]
	public bool Selected;//has this object been selected by the user
	public bool ShowOutline;//display the outline
	public GameObject ActiveCircle;//circle that shows around this object when selected
	public GameObject ActiveMenuLeft;//this is the UI menu for the unit to be displayed
	public GameObject ActiveMenuRight;//this is the right side UI menu for the unit to be displayed

	[Tooltip("Team number 1 - 10")]
	public bool RandomTeam;
	public int Team = 0;//team this unit belongs to
	[Tooltip("Team number 1 - 10")]
	public bool RandomRace;
	public bool Building;//is this object a building

	//shield
	public Slider shieldBar;
	public bool RegenShield;//true if this unit regens shield
	public bool StartRegenShield;//true if this unit should start regening shield
	public bool BoostShield;//true if this unit boosts shield
	public bool StartBoostShield;//true if this unit should start boosting shield

	//life
	public Slider lifeBar;
	public bool RegenLife;//true if this unit regens life
	public bool StartRegenLife;//true if this unit should start regening life

	//these values are used as waypoints for the ship
	[Tooltip("these values are used as waypoints for the ship")]
	public GameObject MouseTarget;//empty gameobject used as a waypoint

	//Defenses
	public float unfreezeTimer;//timer for the enemy using this player's frezzer
	public bool MetalArmor = false;//metal resist
	public bool SonicArmor = false;//sonic resist
	public bool HeatArmor = false;//heat resist
	public bool Brainwashed = false;//has this player been brainwashed
	//Death
	public GameObject DeathEffect;//set this to a particlesystem
	//fire
	public bool StartBurning;//true if this unit should start burning
	public bool Burning = false;//is this unit burning
	
	
	
	private int SpawnWait = 1;//number of calls before the orbit spawn happens
	[Tooltip("How big is half the avoid zone")]
	public float AvoidRadius = 600;//used to store the value for the radius of the sphere the ship must avoid
	[Tooltip("How far from the sun.")]
	public float SpawnRange = 1000;//used to store the range the ship will spawn on the z and x axis
	public bool CanDeselect = true;//false if this object cant be deselected and moved
	[Tooltip("Is this a ship")]
	public bool IsShip = true;//true if this is a ship
	//internal stats
	[Tooltip("Which race")]
	public int Race = 1;//race of this unit
	[Tooltip("what is the class of the ship")]
	public int Class = 1;//range --> Interceptor--> Scout-->assualt-->transport-->Base
	[Tooltip("maximum shield")]
	public float MaxShield = 100;//the max shielding health of the ship
	[Tooltip("current shield")]
	public float Shield = 100;//the shielding health of the ship
	[Tooltip("maximum life")]
	public float MaxLife = 100;//the max life health of the ship
	[Tooltip("current life")]
	public float Life = 100;//the life health of the ship
	[Tooltip("how fast it can move")]
	public float SpeedMax = 5;//the the maximum flight speed of the ship
	[Tooltip("how big is the range of fire")]
	public float Accuracy = 95;//how accurate this object can be when firing its weapons
	[Tooltip("what percent of damage is negated")]
	public float Armor = 5;//how much damage is negated per hit


	// Use this for initialization
	void Start () {
		if (shieldBar != null) {
			shieldBar.maxValue = MaxShield;	
		}
		if (lifeBar != null) {
			lifeBar.maxValue = MaxLife;	
		}


		if (!Selected && GetComponent<Outline> () != null) {
			GetComponent<Outline> ().enabled = false;
		}
		if (SpawnOrbit) {
			SpawnOrbiting ();
		
		}
	
		//set the regen timer
		if (Life < MaxLife) {
	
			if (RegenLife) {
				InvokeRepeating ("regenLife", 3f, 3f);
			}


		}
	

		if (RandomTeam) {
			if (Team == 0) {
				Team = Random.Range (3, 5);
			}
		}

		if (RandomRace) {
			if (Race == 0) {
				Race = Random.Range (1, 11);
				
			}
		}



		if (Race == 10) {
			if (GetComponent<S_ShipEngines> () != null) {
				GetComponent<S_ShipEngines> ().TeleportPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			}
				
		}

		if (GetComponent<S_ShipEngines> () != null) {//turn on the model
			GetComponent<S_ShipEngines> ().TurnOnModel ();
		}
		//team marker
		if (IsShip||Building) {
			if (tag == "Untagged" && Team != 0) {
				tag="Team" + Team;
			}
		}

		//if have parent adopt team
		if (transform.parent != null && transform.parent.tag!="Untagged" && transform.parent.GetComponent<S_ShipLife> () != null) {
			tag = transform.parent.tag;
			Team = transform.parent.GetComponent<S_ShipLife> ().Team;
			Race = transform.parent.GetComponent<S_ShipLife> ().Race;
		}

		if (tag == "Team1") {
			Team = 1;

		}
		if (tag == "Team2") {
			Team = 2;
			
		}
		if (tag == "Team3") {
			Team = 3;
			
		}
		if (tag == "Team4") {
			Team = 4;
			
		}

		if (Race == 7) { // make a glow
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Effect_HurricGlow"), transform.position, transform.rotation);
			fx.transform.parent =  gameObject.transform; 
		}

		if (Race == 9) {
			Armor += (100f - Armor) * .5f;
		}
		//active circle colors
		if (tag == "Team1"||tag == "Team2") {//the players ships and the players menu
			if (ActiveCircle != null) {
				ActiveCircle.GetComponent<SpriteRenderer>().color = Color.green;
				if (Selected) {
					ActiveCircle.SetActive (true);
				}
				if (!Selected) {
					ActiveCircle.SetActive (false);
				}
				
			}
		}
		if (tag == "Team3"||tag == "Team4") {
		//enemys ship and menu
			Selected = true;
			if (ActiveCircle != null) {
				Selected = false;
				ActiveCircle.SetActive (true);
				ActiveCircle.GetComponent<SpriteRenderer>().color = Color.red;
				
			}
		}
		//stats
		if (Team == 1) {
			S_Team1Resources.ShipsBuilt++;
		}
		if (Team == 3) {
			S_Team1Resources.EnemiesBuilt++;
		}
		if (Team == 4) {
			S_Team1Resources.EnemiesBuilt++;
		}

	
	}

	//spawn this object as a satelite of its parent
	void SpawnOrbiting () {
		
		if (SpawnWait > 0) {
			SpawnWait--;
			SpawnOrbiting ();
		}
		if (SpawnWait <= 0) {
			
			if (transform.parent != null) {

				Quaternion RandomRotation = Quaternion.Euler (0, Random.Range (0f, 360f), 0);
				transform.rotation = RandomRotation;
				transform.parent.rotation = RandomRotation;
				transform.position = new Vector3 (transform.parent.position.x + (AvoidRadius + Random.Range (0, SpawnRange)), transform.parent.position.y, transform.parent.position.z + (AvoidRadius + Random.Range (0, SpawnRange))); 
			}
		}
	}

	void Update(){
		//countdowns for effects

		if (unfreezeTimer >0) {
			unfreezeTimer -= Time.deltaTime;
			if (unfreezeTimer < 1f) {
				if (GetComponent<S_ShipEngines> () != null) {
					if (!GetComponent<S_ShipEngines> ().enabled) {
						GetComponent<S_ShipEngines> ().enabled = true;
					}
				}
				if (!GetComponent<S_Bomber> ().enabled) {
					GetComponent<S_Bomber> ().enabled = true;
				}

				GameObject fx3 = (GameObject)Instantiate (Resources.Load ("Particles/Effect_Paralyze"), transform.position, transform.rotation);
				if (fx3.transform.parent == null) {
					
					if (GameObject.FindWithTag ("Effects") != null) {
						fx3.transform.parent = GameObject.FindWithTag ("Effects").transform;
					}
				}

				unfreezeTimer = 0f;


			}
		}

		if (unCloakTimer > 0) {
			unCloakTimer -= Time.deltaTime;
			if (unCloakTimer < 1f) {
				cloaked = false;
				GameObject fx4 = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
				fx4.GetComponent<TextMesh> ().text = "!Visible!";
				fx4.GetComponent<TextMesh> ().color = Color.red;
				fx4.transform.parent = transform;
				if (fx4.transform.parent == null) {
					
					if (GameObject.FindWithTag ("Text") != null) {
						fx4.transform.parent = GameObject.FindWithTag ("Text").transform;
					}
				}

				unCloakTimer = 0f;
			}
		}

		//continual race functions ie 3 pure regens life race4 is shield
		if (tag != "Planet") {
			if (Race == 3 && !RegenLife && Life < MaxLife) {
				StartRegenLife = true;
			}
			if (Race == 4 && !BoostShield && Shield < MaxShield) {
				StartBoostShield = true;
			}
		}
	

		//burning
		if (!Burning && StartBurning) {
			Burning = true;
			StartBurning = false;
			InvokeRepeating ("BurningLife", 1f, 1f);

			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "-Burning-";
			fx.GetComponent<TextMesh> ().color = Color.red;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
		}

		//regensystems
		if (!RegenLife && StartRegenLife) {
			RegenLife = true;
			StartRegenLife = false;
			InvokeRepeating ("regenLife", 1f, 1f);
			Life += MaxLife / 15f;
			if (tag == "Team1") {
				S_Team1Resources.HealingDone += MaxLife / 15f;
			}
		
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "+" + MaxLife / 15f + "Hp";
			fx.GetComponent<TextMesh> ().color = Color.green;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}

			GameObject fx2 = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx2.GetComponent<TextMesh> ().text = "+RegenStart+";
			fx2.GetComponent<TextMesh> ().color = Color.green;
			if (fx2.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx2.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
		}

		if (!RegenShield && StartRegenShield && Shield < MaxShield) {
			RegenShield = true;
			StartRegenShield = false;
			
			if (tag == "Team1") {
				InvokeRepeating ("regenShield", 1f, 1f);
			}
		}

		if (!BoostShield && StartBoostShield) {
			Shield += MaxShield / 30f ;
			if (tag == "Team1") {
				S_Team1Resources.SheildingDone += MaxShield / 30f;
			}
			
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "+" + MaxShield / 30f + "Shield";
			fx.GetComponent<TextMesh> ().color = Color.blue;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
			
			BoostShield = true;
			StartBoostShield = false;
			InvokeRepeating ("boostShield", .5f, .5f);
		}

		if (Life <= 0) {
			Destroy (gameObject);//destroy self -- goes off below
		}

		if (shieldBar != null) {
			shieldBar.value = Shield;	
		}
		if (lifeBar != null) {
			lifeBar.value = Life;	
		}

		if (CanDeselect) {
			if (!Selected ) {
				gameObject.layer = 0;
				Selected = false;
				
				if (tag != "Team3" &&tag != "Team4") {
					if (ActiveCircle != null) {
						ActiveCircle.SetActive (false);
						if(ActiveCircle.GetComponent<SpriteRenderer>() != null){
							ActiveCircle.GetComponent<SpriteRenderer>().color= Color.green;
						}
					}
				}
				if (tag == "Team3" ||tag == "Team4") {

					if (ActiveCircle != null) {
						ActiveCircle.SetActive (true);
						if(ActiveCircle.GetComponent<SpriteRenderer>() != null){
							ActiveCircle.GetComponent<SpriteRenderer>().color= Color.red;
						}
					}
				}
				if (GetComponent<Outline> () != null) {
					GetComponent<Outline> ().enabled = false;
				}
				if (ActiveMenuLeft != null) {
					ActiveMenuLeft.SetActive (false);
				}
				if (ActiveMenuRight != null) {
					ActiveMenuRight.SetActive (false);
				}
				//only select once
				if (Input.GetMouseButton (0)) {
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					
					if (Physics.Raycast (ray, out hit, 1000f)) {
											
						if (hit.collider.transform == transform) {//if this object has been hit
							if (!hit.collider.isTrigger) {
								GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
								fx.GetComponent<TextMesh> ().text = "Selected";
								fx.GetComponent<TextMesh> ().color = Color.green;
								if (fx.transform.parent == null) {
									
									if (GameObject.FindWithTag ("Text") != null) {
										fx.transform.parent = GameObject.FindWithTag ("Text").transform;
									}
								}

								gameObject.layer = 2;
								Selected = true;
								if (GetComponent<AudioSource> () != null) {
									GetComponent<AudioSource> ().Play ();
								}
								if (ActiveCircle != null) {
									ActiveCircle.SetActive (true);
								}
								//has the UI icon been set
								if (tag == "Team1") {
									if (ActiveMenuLeft != null) {
										ActiveMenuLeft.SetActive (true);
									}
									if (ActiveMenuRight != null) {
										ActiveMenuRight.SetActive (false);
									}
										
								}
								if (tag == "Team2") {
									if (ActiveMenuLeft != null) {
										ActiveMenuLeft.SetActive (false);
									}
									if (ActiveMenuRight != null) {
										ActiveMenuRight.SetActive (true);
									}
								}
							}
						}
					}
					
					
				}
			
			}
			
			

			if (Selected&&CanDeselect ) {
				gameObject.layer = 2;
				Selected = true;
				if (tag != "Team3" ||tag != "Team4") {
					if (ActiveCircle != null) {
						ActiveCircle.SetActive (true);
					}
				}
				if (ShowOutline&&GetComponent<Outline> () != null) {
					GetComponent<Outline> ().enabled = true;
				}
				if (tag == "Team1") {
					if (ActiveMenuLeft != null) {
						ActiveMenuLeft.SetActive (true);
					}
					if (ActiveMenuRight != null) {
						ActiveMenuRight.SetActive (false);
					}
				}
				if (tag == "Team2") {
					if (ActiveMenuLeft != null) {
						ActiveMenuLeft.SetActive (false);
					}
					if (ActiveMenuRight != null) {
						ActiveMenuRight.SetActive (true);
					}
				}

				if (gameObject.tag == "Team1") {
					if (Input.GetMouseButton (1) || Input.GetKey ("e") || Input.GetKeyDown ("joystick 1 button 5")) {
						GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
						fx.GetComponent<TextMesh> ().text = "Bye";
						fx.GetComponent<TextMesh> ().color = Color.grey;
						if (fx.transform.parent == null) {
							
							if (GameObject.FindWithTag ("Text") != null) {
								fx.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}

						if (Selected) {//deselect 
							Selected = false;
							if (!Selected ) {
								gameObject.layer = 0;
								Selected = false;
								if (ActiveCircle != null) {
									ActiveCircle.SetActive (false);
								}
								if (ActiveMenuLeft != null) {
									ActiveMenuLeft.SetActive (false);
								}
								if (ActiveMenuRight != null) {
									ActiveMenuRight.SetActive (false);
								}
							}
						}
					}
					
					if (Input.GetKeyDown ("joystick 1 button 8") || Input.GetKeyUp (KeyCode.Delete)) {

						if (!Building) {
							KillUnit ();
						}
					}
				}
				
				
				
				if (gameObject.tag == "Team2") {
					if (Input.GetMouseButtonDown (1) || Input.GetKey ("p") || Input.GetKeyDown ("joystick 2 button 5")) {
						GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
						fx.GetComponent<TextMesh> ().text = "Bye";
						fx.GetComponent<TextMesh> ().color = Color.grey;
						if (fx.transform.parent == null) {
							
							if (GameObject.FindWithTag ("Text") != null) {
								fx.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						
						if (Selected) {//deselect 
							Selected = false;
							if (!Selected ) {
								gameObject.layer = 0;
								Selected = false;
								if (ActiveCircle != null) {
									ActiveCircle.SetActive (false);
								}
								if (ActiveMenuLeft != null) {
									ActiveMenuLeft.SetActive (false);
								}
								if (ActiveMenuRight != null) {
									ActiveMenuRight.SetActive (false);
								}

							}
						}
					}
					
					if (Input.GetKeyDown ("joystick 2 button 8") || Input.GetKeyUp (KeyCode.Delete)) {
						if (!Building) {
							Destroy (gameObject);
						}
					}
				}
			
			}
		}
	}//end update

	//burning burning damage
	public void BurningLife (){ //method used for buring

		if (Life < MaxLife) {
		
			GameObject fx3 = (GameObject)Instantiate (Resources.Load ("Particles/Effect_Fire"), transform.position, transform.rotation);
			if (tag != "Team1") {
				S_Team1Resources.DamageDone += Life / 15f;
			}
			Life -= (Life / 15f);
			
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "-Burning-";
			fx.GetComponent<TextMesh> ().color = Color.yellow;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
		}

		Burning = false;
		CancelInvoke ("BurningLife");
	}

	//life and shield regen
	private void regenLife(){
		if (Life < MaxLife) {
			Life += MaxLife / 15f;
			if (tag == "Team1") {
				S_Team1Resources.HealingDone += MaxLife / 15f;
			}
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "+" + MaxLife / 15f + "Life";
			fx.GetComponent<TextMesh> ().color = Color.green;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
			
		}
		if (Life >= MaxLife) {
			Life = MaxLife;
			RegenLife = false;
			CancelInvoke ("regenLife");
		}
	}

	//shield regen
	private void regenShield(){
		if (Shield < MaxShield) {
			Shield += MaxShield / 30f ;
			if (tag == "Team1") {
				S_Team1Resources.SheildingDone += MaxShield/30f;
			}
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "+" + MaxShield / 30f + "Shield";
			fx.GetComponent<TextMesh> ().color = Color.blue;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
		}
		if (Shield >= MaxShield) {
			Shield = MaxShield;
			RegenShield = false;
			CancelInvoke ("regenShield");
		}
	}

	//shield boost
	private void boostShield(){
		if (Shield < MaxShield) {
			Shield += MaxShield / 45f;
			if (tag == "Team1") {
				S_Team1Resources.SheildingDone += MaxShield/45f;
			}
			GameObject fx = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
			fx.GetComponent<TextMesh> ().text = "+Shield Boost+";
			fx.GetComponent<TextMesh> ().color = Color.blue;
			if (fx.transform.parent == null) {
				
				if (GameObject.FindWithTag ("Text") != null) {
					fx.transform.parent = GameObject.FindWithTag ("Text").transform;
				}
			}
		}
		if (Shield >= MaxShield) {
			Shield = MaxShield;
			BoostShield = false;
			CancelInvoke ("boostShield");
		} 
	}


	//this part below is used for the destroying of the object - - - - -
	bool isQuitting = false;
	void OnApplicationQuit() { // checking to see if this editor is being closed
		isQuitting = true;
	}

	public bool cloaked = false;//is this target cloaked to the player
	public float unCloakTimer =0f;//how long until this object is uncloaked to the player
	
	public void OnDestroy(){

		if (!isQuitting) {
			CancelInvoke ("BurningLife");
			CancelInvoke ("regenLife");
			CancelInvoke ("regenShield");
			CancelInvoke ("boostShield");
			//deaths
			if (Team == 1) {
				S_Team1Resources.ShipsDestroyed++;
			}
			if (Team == 3) {
				S_Team1Resources.EnemiesDestroyed++;
			}
			if (Team == 4) {
				S_Team1Resources.EnemiesDestroyed++;
			}
			if (DeathEffect != null) {
				GameObject dFX = Instantiate (DeathEffect, transform.position, transform.rotation);
				if (dFX.transform.parent == null) {
					
					if (GameObject.FindWithTag ("Effects") != null) {
						dFX.transform.parent = GameObject.FindWithTag ("Effects").transform;
					}
				}
			}
		}
	}//end ondestroy
	//end or destruction 



	public void KillUnit(){
		if (!Building) {
			Destroy (gameObject);
		}
	}

	//set race methods for the UI
	public void Race1(){
		Race = 1;
	} 
	public void Race2(){
		Race = 2;
	} 
	public void Race3(){
		Race = 3;
	} 
	public void Race4(){
		Race = 4;
	} 
	public void Race5(){
		Race = 5;
	} 
	public void Race6(){
		Race = 6;
	} 
	public void Race7(){
		Race = 7;
	} 
	public void Race8(){
		Race = 8;
	} 
	public void Race9(){
		Race = 9;
	} 
	public void Race10(){
		Race = 10;
	}
} //end of document
