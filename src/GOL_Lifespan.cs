using UnityEngine;

/// <summary>
/// Destroys its object when its lifespan runs out. Disabling it keeps the object alive.
/// </summary>
public class GOL_Lifespan : MonoBehaviour {
	
	// Seconds left before the object is destroyed.
	public float lifespan = 10;
	
	// Update is called once per frame
	void Update () {
		lifespan -= Time.deltaTime;
		
		if(lifespan <= 0)
		{
			Destroy(gameObject);
		}
	}
}
