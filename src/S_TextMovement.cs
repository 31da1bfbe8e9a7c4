using UnityEngine;
using UnityEngine.UI;

public class S_TextMovement : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        // Moves 6 world units up every frame, whatever the object's rotation. Speed follows frame
        // rate: at 60 fps that is 360 units per second.
        transform.Translate(new Vector3(0, 6, 0), Space.World);
    }
}
