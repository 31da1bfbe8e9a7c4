using UnityEngine;

public class S_TextY : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Ceil rounds up, so 2.1 shows as 3 and -2.9 as -2. This needs a TextMesh on the same
        // object.
        GetComponent<TextMesh>().text = "Mouse Y:" + Mathf.Ceil(transform.position.y);
    }
}
