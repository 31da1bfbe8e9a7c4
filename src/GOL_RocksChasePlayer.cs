/*
 * On trigger contact while unparented, it disables its lifespan and parents itself to the touching
 * object; the Lerp with t of 1 snaps it onto that object's position.
 */
using UnityEngine;

public class GOL_RocksChasePlayer : MonoBehaviour {
	
	void OnTriggerEnter (Collider O)
	{
		if (transform.parent == null)
		{
			GetComponent<GOL_Lifespan>().enabled = false;
			this.transform.parent = O.gameObject.transform;
			transform.position = Vector3.Lerp(transform.position, transform.parent.position, 1.0f);
		}
	}
}
