/*
 * Moves a ship every frame toward movePosition. It goes slowly with no target, faster while
 * chasing one, and adds a warp boost beyond 3000 units. The destination can come from trigger
 * contact with an enemy ship, a random pick of a tagged team object, player input, random
 * wandering around StartPosition, or endMarker while the ship is selected. Ships whose S_ShipLife
 * Race is 10 can teleport back to the spawn point recorded in Start. Start must run before Update
 * because it sets startMarker and TeleportPosition.
 */
using UnityEngine;

public class S_ShipEngines : MonoBehaviour {

	private Transform startMarker;
	public bool MoveRandomly;
	public Transform endMarker;
	public Vector3 StartPosition = new Vector3(0,0,0);
	public float RoomSize = 1000;	
	public float speed = 1.0F;
	public Vector3 movePosition = new Vector3(0,0,0);
	private float startTime;
	private GameObject target;

	public Vector3 TeleportPosition = new Vector3(0,0,0);
	public float warpSpeed = 1f;
	public float timer;
	public float teleportTimer;

    public GameObject mAnimator;
    public GameObject[] modelAnimators;

    void Start() {

		StartPosition = new Vector3(transform.position.x,transform.position.y+50,transform.position.z);
		movePosition = new Vector3(transform.position.x,transform.position.y,transform.position.z);

		if(MoveRandomly) {
			movePosition = new Vector3(transform.position.x,transform.position.y,transform.position.z);
		}

		// startMarker is the ship's own transform, so every distance check against
		// startMarker.position measures from where the ship is now.
		startMarker = transform;
		startTime = Time.time-speed;

		if(GetComponent<S_ShipLife> () != null) {
			if (GetComponent<S_ShipLife> ().CanDeselect && endMarker == null){
				if (GameObject.FindGameObjectWithTag("Player") != null){
					endMarker = GameObject.FindGameObjectWithTag("Player").transform;
				}
			}
		}
		// Warp speed is ten times the base speed. With speed 1, the warp block moves the ship 100
		// * 10 = 1000 units per second.
		warpSpeed = speed*10;

		// Race 10 ships remember their spawn point as the place every teleport returns to.
		if (GetComponent<S_ShipLife> ().Race == 10) {
			TeleportPosition = new Vector3(transform.position.x,transform.position.y,transform.position.z);
		}
		target = null;

        TurnOnModel();
    }

	/// <summary>
	/// Runs only while this ship is unselected and the other collider is solid, not tagged Planet,
	/// tagged differently and on a different Team. On each contact frame it refreshes the
	/// destination to the enemy's position and sets target, which switches movement to the faster
	/// chase speed.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (!other.isTrigger) {
			if (other.tag != "Planet") {
				if (other.tag != tag) {
					if (gameObject.GetComponent<S_ShipLife> () != null) {
						if (!gameObject.GetComponent<S_ShipLife> ().Selected) {
							if (other.GetComponent<S_ShipLife> () != null) {
								if (GetComponent<S_ShipLife> ().Team != other.GetComponent<S_ShipLife> ().Team) {
									startTime = Time.time - 1;
									movePosition = other.transform.position;
									target = other.gameObject;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Keeps the enemy's last position as the destination but clears target. The ship drops back to
	/// the slow speed, and non-player ships can pick a new random target.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (!other.isTrigger) {
			if (other.tag != "Planet") {
				if (other.tag != tag) {
					if (gameObject.GetComponent<S_ShipLife> () != null) {
						if (!gameObject.GetComponent<S_ShipLife> ().Selected) {
							if (other.GetComponent<S_ShipLife> () != null) {
								if (GetComponent<S_ShipLife> ().Team != other.GetComponent<S_ShipLife> ().Team) {
									startTime = Time.time - 1;
									movePosition = other.transform.position;
									target = null;
								}
							}
						}
					}
				}
			}
		}
	}

	void Update() {

		// timer falls ten times faster than real time and resets to 0.5 once it reaches zero. The
		// warp check below only spawns its particle when timer is under 0.1, so the effect appears
		// on some frames rather than on every one.
		if (timer > 0) {
			timer = timer-(Time.deltaTime*10);
		} else {
			timer = 0.5f;
		}
		if (teleportTimer > 0) {
			teleportTimer = teleportTimer-Time.deltaTime;
		}

		if(GetComponent<S_ShipLife> () != null) {
			// Random.Range with ints excludes the upper bound, so this rolls Team1 to Team9. A
			// roll of 3 is ignored. It only runs when the ship has no target and is within 2500
			// units of its destination.
			if (tag != "Team1" && tag != "Team2") {
				if (target == null && Vector3.Distance(startMarker.position, movePosition) <= 2500) {
					int teamNumber = UnityEngine.Random.Range (1, 10);
					if(GameObject.FindGameObjectWithTag("Team"+teamNumber) != null) {
						if (teamNumber != 3) {						
							target = GameObject.FindGameObjectWithTag ("Team" + teamNumber);
							movePosition = target.transform.position;
						}
					}
				}
			}

			// The middle mouse button or joystick 1 button 9 works for Team1, and joystick 2
			// button 9 for Team2. Both retarget while held, rolling a tag from Team2 to Team9.
			if ((tag == "Team1" && Input.GetMouseButton (2)) || (tag == "Team1" && Input.GetKey ("joystick 1 button 9")) || (tag == "Team2" && Input.GetKey ("joystick 2 button 9"))) {
				if (GetComponent<S_ShipLife> () != null) {
					if (!GetComponent<S_ShipLife> ().Building) {
						int teamNumber = UnityEngine.Random.Range (2, 10);
						// A Team2 ship that rolls 2 is redirected to Team1, so it never picks its
						// own tag.
						if (tag == "Team2") {
							if (teamNumber == 2) {
								teamNumber = 1;
							}
						}
						if (GameObject.FindGameObjectWithTag ("Team" + teamNumber) != null) {							
							target = GameObject.FindGameObjectWithTag ("Team" + teamNumber);
							movePosition = target.transform.position;
						}
					}
				}
			}

			// The keyboard keys use GetKeyDown and fire once per press. The joystick buttons use
			// GetKey, so holding one calls Teleport on every frame.
			if ((tag == "Team1" && (Input.GetKeyDown (KeyCode.X) || Input.GetKey ("joystick 1 button 6")))
				|| (tag == "Team2" && (Input.GetKeyDown (KeyCode.K) || Input.GetKey ("joystick 2 button 6")))) {
				if (GetComponent<S_ShipLife> () != null) {
					if (!GetComponent<S_ShipLife> ().Building) {
						if (GetComponent<S_ShipLife> ().Race == 10) {
							Teleport ();
						}
					}
				}
			}
		}


		if(!GetComponent<S_ShipLife>().Selected) {
			if(MoveRandomly) {
				// After coming within 250 units, a new point is chosen up to RoomSize away on x
				// and z from StartPosition, at its height. That height is the spawn height plus
				// 50.
				if(Vector3.Distance(startMarker.position, movePosition) <= 250) {

					movePosition = new Vector3(StartPosition.x+UnityEngine.Random.Range(-RoomSize,RoomSize),StartPosition.y, StartPosition.z+UnityEngine.Random.Range(-RoomSize,RoomSize));

				}
			}
		}
		if(GetComponent<S_ShipLife>().Selected) {

			// When the ship is selected, these inputs copy endMarker into both movePosition and
			// StartPosition. Any later wandering then centres on that point.
			if(Input.GetMouseButton(0) || (tag == "Team1" && (Input.GetKey (KeyCode.Q) || Input.GetKey ("joystick 1 button 4"))) 
				|| (tag == "Team2" && (Input.GetKey (KeyCode.O)  || Input.GetKey ("joystick 2 button 4")))) {
				startTime = Time.time-1;

				if(endMarker != null) {
					movePosition = new Vector3(endMarker.position.x,endMarker.position.y,endMarker.position.z);
					StartPosition = movePosition;
				}
			}
		}

		// A timeScale of 0 stops all movement and turning, so paused games freeze ships.
		if (Time.timeScale != 0) {
			// Inside 50 units the ship neither moves nor turns. Without a target it moves at 100 *
			// speed / 5, which is 20 units per second at speed 1. With a target it moves at 100.
			if (Vector3.Distance (startMarker.position, movePosition) >= 50) {

				if (GetComponent<S_ShipLife> () != null) {
					if (target == null) {
						transform.Translate (Vector3.forward * (Time.deltaTime * (100 * speed)) / 5, Space.Self);
					}

					if (target != null) {
						transform.Translate (Vector3.forward * (Time.deltaTime * (100 * speed)), Space.Self);
					}
				}

				float turnSpeed = 4;
				Quaternion lookRotation = Quaternion.LookRotation (movePosition - transform.position);
				// The turn blends 4 * deltaTime of the way toward facing the destination each
				// frame, about 0.067 at 60 frames per second, capped at a full snap.
				float amount = Mathf.Min (turnSpeed * Time.deltaTime, 1);
				
				transform.rotation = Quaternion.Lerp (transform.rotation, lookRotation, amount);
			}

			// The block above also runs at this range, so warp adds to the normal forward motion
			// and the rotation is eased twice in the same frame.
			if (Vector3.Distance (startMarker.position, movePosition) >= 3000) {//warps at a certain distance away from target

				if (GetComponent<S_ShipLife> () != null) {
					transform.Translate (Vector3.forward * Time.deltaTime * (100 * warpSpeed), Space.Self);
				}
				
				float turnSpeed = 4;
				Quaternion lookRotation = Quaternion.LookRotation (movePosition - transform.position);
				float amount = Mathf.Min (turnSpeed * Time.deltaTime, 1);
				
				transform.rotation = Quaternion.Lerp (transform.rotation, lookRotation, amount);

				if (timer < 0.1f) {                                                 
					GameObject Warp = (GameObject)Instantiate(Resources.Load("Particles/Effect_Warp"), transform.position, transform.rotation);						
					if(Warp.transform.parent == null && GameObject.FindWithTag("Effects") != null) {
						Warp.transform.parent = GameObject.FindWithTag("Effects").transform;
					}
				}
				if(mAnimator != null){
					mAnimator.GetComponent<Animator> ().SetBool ("Warp",true);
				}
			} else { //end the warp animation
				if(mAnimator != null){
					mAnimator.GetComponent<Animator> ().SetBool ("Warp",false);
				}
			}
		}
			
		// Automatic escape: the ship teleports when its life drops below a quarter of MaxLife and
		// the cooldown has run out. It then sets a 20-second cooldown that counts down in real
		// seconds.
		if (teleportTimer <= 0 && GetComponent<S_ShipLife> ().Race == 10) {
			if (GetComponent<S_ShipLife> ().Life < GetComponent<S_ShipLife> ().MaxLife/4) {
				//Feedback Text and Particle Effect
				GameObject Floating_Text = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
				Floating_Text.GetComponent<TextMesh> ().text = "!Teleport!";
				Floating_Text.GetComponent<TextMesh> ().color = Color.blue;

				if(Floating_Text.transform.parent == null && GameObject.FindWithTag("Text") != null) {
					Floating_Text.transform.parent = GameObject.FindWithTag("Text").transform;
				}

				Instantiate(Resources.Load("Particles/Effect_Teleport_small"), transform.position, transform.rotation);
				teleportTimer = 20;
				transform.position = TeleportPosition;
				startMarker.position = TeleportPosition;
				movePosition = TeleportPosition;
				Instantiate(Resources.Load("Particles/Effect_Teleport_small"), transform.position, transform.rotation);
			}
		}
	}

	/// <summary>
	/// Manual teleport has no cooldown and does not touch teleportTimer. It parents the feedback
	/// texts to the ship so they travel with it.
	/// </summary>
	void Teleport() {
		//Feedback Text and Particle Effect
		GameObject Floating_Text = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
		Floating_Text.GetComponent<TextMesh> ().text = "!Teleport!";
		Floating_Text.GetComponent<TextMesh> ().color = Color.blue;
		Floating_Text.transform.parent = transform;

		Instantiate(Resources.Load("Particles/Effect_Teleport_small"), transform.position, transform.rotation);
		transform.position = TeleportPosition;
		startMarker.position = TeleportPosition;
		movePosition = TeleportPosition;
		Instantiate(Resources.Load("Particles/Effect_Teleport_small"), transform.position, transform.rotation);
		GameObject Floating_Text1 = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
		Floating_Text1.GetComponent<TextMesh> ().text = "!Teleport!";
		Floating_Text1.GetComponent<TextMesh> ().color = Color.blue;
		Floating_Text1.transform.parent = transform;
	}



    /// <summary>
    /// Race selects a model one-based from modelAnimators, and Race must not exceed the array
    /// length. Race 0 leaves mAnimator as assigned in the Inspector.
    /// </summary>
    public void TurnOnModel()
    {
        if (modelAnimators.Length > 0 && GetComponent<S_ShipLife>() != null)
        {
            if(GetComponent<S_ShipLife>().Race != 0)
            {
                // For example, Race 2 activates modelAnimators[1] and makes it the animator that
                // the warp flag drives.
                mAnimator = modelAnimators[GetComponent<S_ShipLife>().Race - 1];
                mAnimator.SetActive(true);
            }
        }
    }

}
