/*
 * Blends the renderer's material from material2 toward material1 as currentHealth nears maxHealth.
 * When health drops to one percent of max, the planet takes a new random race material and
 * restarts at a tenth of max.
 */
using UnityEngine;

public class GOL_PlanetLifeShader : MonoBehaviour {
	
	public Material material1;
	
	public Material material2;
	
	public Renderer rend;
	
	public int Race;
	public bool randomMaterial = true;
	
	public Material[] myMaterials = new Material[5];
	
	
	
	
	
	
	public bool blendMaterial = true;
	
	public float currentHealth = 1;
	
	public float maxHealth = 100;
	// Use this for initialization
	void Start () {
	
		if(randomMaterial){
		
			// Random.Range with ints excludes the upper bound, so Race runs from 1 to
			// myMaterials.Length and Race-1 is a valid index.
			Race = Random.Range(1, myMaterials.Length+1);
			gameObject.GetComponent<Renderer>().material = myMaterials [Race-1];
		}
		
		if(blendMaterial)
		{
			rend = GetComponent<Renderer>();
			rend.material = material1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(currentHealth<maxHealth && currentHealth > maxHealth/100){
			currentHealth+=.01f;
		}
		
		if(blendMaterial)
		{
			if(currentHealth > maxHealth)
			{
				currentHealth = maxHealth;
			}
		
			rend.material.Lerp(material2,material1, currentHealth/maxHealth);
			
			if(currentHealth <= maxHealth/100)
			{
				Race = Random.Range(1,myMaterials.Length+1);
				
				if(GetComponent<S_ShipLife>() != null)
				{
					GetComponent<S_ShipLife>().Race = Race;
				}
				
				gameObject.GetComponent<Renderer>().material = myMaterials [Race-1];
				material1 = myMaterials [Race-1];
				// A tenth of max sits above the one-percent floor, so the 0.01-per-frame
				// regeneration resumes.
				currentHealth = maxHealth/10;
			}
		}
	}
}
