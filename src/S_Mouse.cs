/*
 * Rotates this object each frame while the middle mouse button is held, following mouse movement.
 */
using UnityEngine;

public class S_Mouse : MonoBehaviour {

	private float horizontalSpeed = 2f;
	private float verticalSpeed = 2f;


	
	void Update(){

		
		
		if (Input.GetMouseButton(2)) {

			Debug.Log ("Pressed middle click.");
			var h = horizontalSpeed * Input.GetAxis("Mouse X");
			var v = verticalSpeed * Input.GetAxis("Mouse Y");

			// Vertical mouse motion pitches around X; horizontal motion, negated, turns around Y.
			transform.Rotate(v, -h, 0);

		}
		
	}
	
}
