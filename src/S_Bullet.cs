/*
 * Moves a projectile along its own forward axis each frame and destroys it once its counter passes
 * 6 seconds. On trigger contact it may first remove an enemy projectile. Against a solid, tagged
 * collider that has an S_ShipLife of another team, it takes full damage off the shield, or else
 * takes life through a weapon-versus-armor table, or removes a target whose life is already spent.
 * Hits spawn a floating TextMesh number and an optional effect whose S_StarDamage team is set to
 * this projectile's, and damage from Team1-tagged projectiles is added to
 * S_Team1Resources.DamageDone.
 */
using UnityEngine;

public class S_Bullet : MonoBehaviour {

	[Tooltip("How long until it is destroyed?")]
	public float destroy_timer;

	[Tooltip("Speed of the projectile.")]
	public int speed = 5;
	/// <summary>
	/// When set, this projectile removes enemy-team projectiles that lack the flag, so two flagged
	/// projectiles never cancel each other.
	/// </summary>
	public bool DestroyOtherWeapons;
	/// <summary>
	/// When false the projectile survives every hit and keeps flying, damaging each enemy collider
	/// it enters.
	/// </summary>
	public bool DestroyOnContact = true;

	/// <summary>
	/// Taken off shields unchanged; against life it goes through the armor formulas in
	/// OnTriggerEnter.
	/// </summary>
	public int Damage =25;
	/// <summary>
	/// Targets with an equal Team are ignored; the value is also copied into S_StarDamage on
	/// spawned effects.
	/// </summary>
	public int Team = 1;

	/// <summary>
	/// Spawned on life hits and kills and parented under the "Effects"-tagged object; ShieldEffect
	/// is spawned on shield hits and left unparented.
	/// </summary>
	public GameObject DamageEffect;
	public GameObject ShieldEffect;


	/// <summary>
	/// Independent flags: each set flag applies its own row of the damage table, so two flags hit
	/// twice and none does no life damage while still destroying the projectile and spawning
	/// effects.
	/// </summary>
	public bool MetalWeapon;
	public bool SonicWeapon;
	public bool HeatWeapon;
	
	
	void Update ()
	{
		// Translate defaults to local space, so the projectile follows its own facing as set at
		// spawn.
		transform.Translate (Vector3.forward * Time.deltaTime * speed);

		destroy_timer += Time.deltaTime;
		// The limit is this fixed 6; destroy_timer only holds elapsed time.
		if(destroy_timer > 6)
		{
			Destroy (this.gameObject);
		}

	}

	void OnTriggerEnter(Collider other)
	{
		// Only trigger colliders carrying S_Bullet count as projectiles; nothing returns here, but
		// the checks below skip trigger colliders anyway.
		if (other.isTrigger && other.gameObject.GetComponent<S_Bullet> () != null) {
			if (DestroyOtherWeapons && !other.gameObject.GetComponent<S_Bullet> ().DestroyOtherWeapons && other.gameObject.GetComponent<S_Bullet> ().Team != Team ) {
				Destroy (other.gameObject);
			}
		}


		// Solid, tagged colliders only; untagged scenery is passed through without effect.
		if(other.isTrigger == false)
		if(other.tag != "Untagged")
		{
			// Colliders without S_ShipLife, or on the same team, are passed through untouched.
			if(other.gameObject.GetComponent<S_ShipLife> () != null)
			if (other.gameObject.GetComponent<S_ShipLife> ().Team != Team) {
				// Shields absorb first at full Damage, with no armor or type factor; Shield 10 hit
				// by Damage 25 ends at -15, and the excess is not carried over to Life.
				if (other.gameObject.GetComponent<S_ShipLife> ().Shield > 0) {
					other.gameObject.GetComponent<S_ShipLife> ().Shield -= Damage;

					// Credit depends on this object's tag, not on the Team field.
					if (this.tag == "Team1") {
						S_Team1Resources.DamageDone += Damage;
					}

					// The feedback prefab is loaded by path from a Resources folder on every hit.
					GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
					Feedback.GetComponent<TextMesh> ().text = "-" + Damage;
					Feedback.GetComponent<TextMesh> ().color = Color.blue;
					// Groups the numbers under the first object tagged "Text"; with none in the
					// scene it stays at the root.
					if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
						Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
					}



						// Unity defers Destroy to the end of the frame, so the effect below still
						// spawns at this transform's position.
						if (DestroyOnContact) {
							Destroy (this.gameObject);
						}


					if(ShieldEffect != null)
					{
						GameObject Effect = Instantiate(ShieldEffect, transform.position, other.transform.rotation);
						if(Effect.GetComponent<S_StarDamage>() != null)
						{
							Effect.GetComponent<S_StarDamage>().Team = Team;
						}
					}


				} else
				if (other.gameObject.GetComponent<S_ShipLife> ().Life > 0) {
					// Metal row: strong against SonicArmor, weak against MetalArmor and HeatArmor.
					// With Damage 25 and Armor 10 a weak hit removes (25 - 2.5)/10 = 2.25 Life.
					if (MetalWeapon) {
						if (other.gameObject.GetComponent<S_ShipLife> ().MetalArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;

							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							}

							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							// Only the displayed number is rounded up, so the 2.25 example shows
							// "-3" while Life loses 2.25; yellow marks weak hits.
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil ((Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f);
							Feedback.GetComponent<TextMesh> ().color = Color.yellow;
							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						if (other.gameObject.GetComponent<S_ShipLife> ().SonicArmor) {
							// Strong hit: with Damage 25 and Armor 20 Life loses 75 - 5 = 70. The
							// armor cut is not tripled, so Armor 100 still leaves 50.
							other.gameObject.GetComponent<S_ShipLife> ().Life -= ((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f)));

							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += ((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f)));
							}

							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil (((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))));
							Feedback.GetComponent<TextMesh> ().color = Color.red;

							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						if (other.gameObject.GetComponent<S_ShipLife> ().HeatArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;

							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							}

							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil ((Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f);
							Feedback.GetComponent<TextMesh> ().color = Color.yellow;
							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}

					}
						
					// Sonic row: strong against HeatArmor, weak against MetalArmor and SonicArmor.
					if (SonicWeapon) {
						if (other.gameObject.GetComponent<S_ShipLife> ().MetalArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;

							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							}

							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil ((Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f);
							Feedback.GetComponent<TextMesh> ().color = Color.yellow;

							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						if (other.gameObject.GetComponent<S_ShipLife> ().SonicArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;

							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							}

							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil ((Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f);
							Feedback.GetComponent<TextMesh> ().color = Color.yellow;

							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						if (other.gameObject.GetComponent<S_ShipLife> ().HeatArmor) {
							// Red marks strong hits here as in the other rows.
							other.gameObject.GetComponent<S_ShipLife> ().Life -= ((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f)));
							
							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += ((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f)));
							}
							
							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil (((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))));
							Feedback.GetComponent<TextMesh> ().color = Color.red;

							
							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}

					}
					// Heat row: strong against MetalArmor, weak against SonicArmor and HeatArmor.
					if (HeatWeapon) {
						// Called on every heat hit to a living target, before the armor flags are
						// checked.
						other.gameObject.GetComponent<S_ShipLife>().BurningLife();
						if (other.gameObject.GetComponent<S_ShipLife> ().MetalArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= ((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f)));
							
							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += ((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f)));
							}
							
							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil (((Damage * 3) - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))));
							Feedback.GetComponent<TextMesh> ().color = Color.red;

							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						if (other.gameObject.GetComponent<S_ShipLife> ().SonicArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							
							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							}
							
							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil ((Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f);
							Feedback.GetComponent<TextMesh> ().color = Color.yellow;


							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						if (other.gameObject.GetComponent<S_ShipLife> ().HeatArmor) {
							other.gameObject.GetComponent<S_ShipLife> ().Life -= (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							
							if (this.tag == "Team1") {
								S_Team1Resources.DamageDone += (Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f;
							}
							
							GameObject Feedback = (GameObject)Instantiate (Resources.Load ("Particles/Text_Feedback"), transform.position, transform.rotation);
							Feedback.GetComponent<TextMesh> ().text = "-" + Mathf.Ceil ((Damage - (Damage * (other.gameObject.GetComponent<S_ShipLife> ().Armor / 100f))) / 10f);
							Feedback.GetComponent<TextMesh> ().color = Color.yellow;
							
							
							if (Feedback.transform.parent == null && GameObject.FindWithTag ("Text") != null) {
								Feedback.transform.parent = GameObject.FindWithTag ("Text").transform;
							}
						}
						
					}

						// Runs even when no weapon and armor flags matched, so a mismatched
						// projectile is still consumed.
						if (DestroyOnContact) {
							Destroy (this.gameObject);
						}

					if(DamageEffect != null)
					{
						GameObject Effect = Instantiate(DamageEffect, transform.position, other.transform.rotation);
						if(Effect.GetComponent<S_StarDamage>() != null)
						{
							Effect.GetComponent<S_StarDamage>().Team = Team;
						}

						// Groups effects under the first object tagged "Effects"; with none in the
						// scene they stay at the root.
						if(Effect.transform.parent == null && GameObject.FindWithTag("Effects") != null)
						{
							Effect.transform.parent = GameObject.FindWithTag("Effects").transform;
						}
					}
				}
				else{
					// Both Shield and Life are at or below 0, so this hit removes the target
					// outright, with no feedback number and no DamageDone credit.
					if (DestroyOnContact) {
						Destroy (this.gameObject);
					}
					// Destroys the whole GameObject that owns the collider, not only the
					// S_ShipLife component.
					Destroy (other.gameObject);

					if(DamageEffect != null)
					{
						// Same effect and team handling as a life hit.
						GameObject Effect = Instantiate(DamageEffect, transform.position, other.transform.rotation);
						if(Effect.GetComponent<S_StarDamage>() != null)
						{
							Effect.GetComponent<S_StarDamage>().Team = Team;
						}
						
						if(Effect.transform.parent == null && GameObject.FindWithTag("Effects") != null)
						{
							Effect.transform.parent = GameObject.FindWithTag("Effects").transform;
						}
					}
				}
			}//end of check if enemy or friend
		}//End of was not a trigger


	}

}//End of class
