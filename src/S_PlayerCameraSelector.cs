/*
 * Drives a player's selection cursor: a trigger capsule whose radius, mirrored by the
 * SelectSphere's scale, grows while the player's select input is held and snaps back to 50 when it
 * is released. In single player the cursor follows the mouse at a set depth in front of the main
 * camera. Input is routed through the Player1 and Player2 flags of the S_Camera_Joysticks on the
 * parent. While input is held, OnTriggerStay claims neutral ships and selects ships of the
 * cursor's Team, pointing their engines at the cursor; OnTriggerExit deselects only ships flagged
 * as Building.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;


public class S_PlayerCameraSelector : MonoBehaviour {
    public int Team;
    /// <summary>
    /// Optional: each radius change is skipped when the object has no CapsuleCollider.
    /// </summary>
    private CapsuleCollider myCollider;

    /// <summary>
    /// Current selection radius, set to 50 in Start and again on any frame the select input is up.
    /// </summary>
    private float r_Scale;
    /// <summary>
    /// Limit that ExpandSelection approaches but never passes.
    /// </summary>
    public float r_ScaleMax = 1000f;

    public GameObject SelectSphere;

    // Start is called before the first frame update
    void Start() {
        myCollider = GetComponent<CapsuleCollider>();
        r_Scale = 50f;
        if (myCollider != null) {
            myCollider.radius = r_Scale;
        }
    }

    public Boolean SinglePlayer;
    public float offset;

    // Update is called once per frame
    void Update() {
        // Only in single player does this script move the cursor.
        if(SinglePlayer == true) {

            Vector3 mousePosition = Input.mousePosition;
            // Input.mousePosition has z of 0, and ScreenToWorldPoint treats z as the distance from
            // the camera in world units, so offset sets how far in front of the main camera the
            // cursor sits.
            mousePosition.z += offset;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            gameObject.transform.position = mousePosition;

        }


        // Without an S_Camera_Joysticks on the parent, the radius neither grows nor resets.
        if (gameObject.transform.parent.GetComponent<S_Camera_Joysticks>() != null) {
            if (gameObject.transform.parent.GetComponent<S_Camera_Joysticks>().Player1 == true) {
                // The left mouse button counts for player 1 and player 2 alike, alongside each
                // player's own joystick button 4 and key (Q or O).
                if (Input.GetKey("joystick 1 button 4") || Input.GetKey(KeyCode.Q) || Input.GetMouseButton(0) == true) {
                    ExpandSelection();
                } else {
                    // Releasing the input resets the radius and sphere straight to 50 in one
                    // frame, not gradually.
                    r_Scale = 50f;
                    if (myCollider != null) {
                        myCollider.radius = r_Scale;
                    }
                    if (SelectSphere != null) {
                        SelectSphere.transform.localScale = new Vector3(r_Scale, r_Scale, r_Scale);
                    }
                }
            }

            // If both flags are set, both checks run in the same frame, so with only Q held player
            // 1's branch grows the radius and player 2's branch then resets it to 50.
            if (gameObject.transform.parent.GetComponent<S_Camera_Joysticks>().Player2 == true) {
                if (Input.GetKey("joystick 2 button 4") || Input.GetKey(KeyCode.O) || Input.GetMouseButton(0) == true) {
                    ExpandSelection();
                } else {
                    r_Scale = 50f;
                    if (myCollider != null) {
                        myCollider.radius = r_Scale;
                    }
                    if (SelectSphere != null) {
                        SelectSphere.transform.localScale = new Vector3(r_Scale, r_Scale, r_Scale);
                    }
                }
            }
        }


    }

    void ExpandSelection() {

        if (r_Scale < r_ScaleMax) {
            // Each call closes one hundredth of the remaining gap, once per frame: with the
            // defaults 50 becomes 59.5, then 68.905, and so on, nearing 1000 ever more slowly.
            // Growth speed therefore depends on frame rate.
            r_Scale += (r_ScaleMax - r_Scale) / 100f;
        }

        if (myCollider != null) {
            myCollider.radius = r_Scale;
        }
        if (SelectSphere != null) {
            SelectSphere.transform.localScale = new Vector3(r_Scale, r_Scale, r_Scale);
        }
    }

    private void OnTriggerExit(Collider other) {
        // A green "Exit" label is spawned for every collider that leaves, triggers included,
        // before any filtering.
        GameObject InstantText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
        InstantText.GetComponent<TextMesh>().text = "Exit";
        InstantText.GetComponent<TextMesh>().color = Color.green;

        if (!other.isTrigger) {
            if (other.gameObject.GetComponent<S_ShipLife>() != null) {
                if (other.gameObject.GetComponent<S_ShipLife>().CanDeselect == true) {
                    if (other.gameObject.GetComponent<S_ShipLife>().Selected == true) {
                        if (other.gameObject.GetComponent<S_ShipLife>().Team == Team) {
                            // All five conditions must hold, so a ship leaving the cursor stays
                            // selected unless its S_ShipLife has Building set. Layer 0 (Default)
                            // undoes the layer 2 set on selection.
                            if (other.gameObject.GetComponent<S_ShipLife>().Building == true) {

                                other.gameObject.layer = 0;
                                other.gameObject.GetComponent<S_ShipLife>().Selected = false;
                                if (other.gameObject.GetComponent<S_ShipLife>().ActiveCircle != null) {
                                    other.gameObject.GetComponent<S_ShipLife>().ActiveCircle.SetActive(false);
                                }
                                if (other.gameObject.GetComponent<S_ShipLife>().ActiveMenuLeft != null) {
                                    other.gameObject.GetComponent<S_ShipLife>().ActiveMenuLeft.SetActive(false);
                                }
                                if (other.gameObject.GetComponent<S_ShipLife>().ActiveMenuRight != null) {
                                    other.gameObject.GetComponent<S_ShipLife>().ActiveMenuRight.SetActive(false);
                                }

                            }
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other) {

        if (!other.isTrigger) {
            if (gameObject.transform.parent.GetComponent<S_Camera_Joysticks>() != null) {

                //player 1
                if (gameObject.transform.parent.GetComponent<S_Camera_Joysticks>().Player1 == true) {

                    if (Input.GetKey("joystick 1 button 4") || Input.GetKey(KeyCode.Q) || Input.GetMouseButton(0) == true) {

                        // Selection also requires this object to carry the "Player" tag.
                        if (gameObject.tag == "Player") {

                            if (other.gameObject.GetComponent<S_ShipLife>() != null) {

                                // A neutral ship (Team 0) is claimed only for Team 1 or 2, with
                                // its tag set to match; with any other Team value it stays neutral
                                // and is then not selected.
                                if (other.gameObject.GetComponent<S_ShipLife>().Team == 0) {
                                    if (Team == 1) {
                                        other.gameObject.GetComponent<S_ShipLife>().Team = 1;
                                        other.gameObject.tag = "Team1";
                                    }
                                    if (Team == 2) {
                                        other.gameObject.GetComponent<S_ShipLife>().Team = 2;
                                        other.gameObject.tag = "Team2";
                                    }
                                }


                                if (other.gameObject.GetComponent<S_ShipLife>().Team == Team) {

                                    if (other.gameObject.GetComponent<S_ShipEngines>() != null) {
                                        // Hands the cursor transform to the ship's S_ShipEngines
                                        // as its endMarker, refreshed on every physics step while
                                        // input is held.
                                        other.gameObject.GetComponent<S_ShipEngines>().endMarker = gameObject.transform;
                                    }
                                    // OnTriggerStay repeats every physics step, so this check
                                    // limits the label and sound to the step a ship goes from
                                    // unselected to selected.
                                    if (other.gameObject.GetComponent<S_ShipLife>().Selected == false) {
                                        GameObject InstantText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), other.transform.position, transform.rotation);
                                        InstantText.GetComponent<TextMesh>().text = "Selected";
                                        InstantText.GetComponent<TextMesh>().color = Color.green;
                                        if (other.GetComponent<AudioSource>() != null) {
                                            other.GetComponent<AudioSource>().Play();
                                        }
                                    }
                                    // Layer 2 is Unity's built-in Ignore Raycast layer.
                                    other.gameObject.layer = 2;
                                    other.gameObject.GetComponent<S_ShipLife>().Selected = true;
                                    if (other.gameObject.GetComponent<S_ShipLife>().ActiveCircle != null) {
                                        other.gameObject.GetComponent<S_ShipLife>().ActiveCircle.SetActive(true);
                                    }
                                    // Neither selection branch shows ActiveMenuRight, though
                                    // OnTriggerExit hides it.
                                    if (other.gameObject.GetComponent<S_ShipLife>().ActiveMenuLeft != null) {
                                        other.gameObject.GetComponent<S_ShipLife>().ActiveMenuLeft.SetActive(true);
                                    }

                                }
                            }
                        }
                    }
                }

                //player 2
                if (gameObject.transform.parent.GetComponent<S_Camera_Joysticks>().Player2 == true) {

                    if (Input.GetKey("joystick 2 button 4") || Input.GetKey(KeyCode.O) || Input.GetMouseButton(0) == true) {

                        if (gameObject.tag == "Player") {

                            if (other.gameObject.GetComponent<S_ShipLife>() != null) {
                                // Besides repeating the check above, the player 2 branch differs
                                // from player 1 by spawning the "Selected" label on every physics
                                // step while input is held and by playing no sound.
                                if (other.gameObject.GetComponent<S_ShipLife>() != null) {
                                    if (other.gameObject.GetComponent<S_ShipLife>().Team == 0) {
                                        if (Team == 1) {
                                            other.gameObject.GetComponent<S_ShipLife>().Team = 1;
                                            other.gameObject.tag = "Team1";
                                        }
                                        if (Team == 2) {
                                            other.gameObject.GetComponent<S_ShipLife>().Team = 2;
                                            other.gameObject.tag = "Team2";
                                        }
                                    }

                                    if (other.gameObject.GetComponent<S_ShipLife>().Team == Team) {
                                        if (other.gameObject.GetComponent<S_ShipEngines>() != null) {
                                            other.gameObject.GetComponent<S_ShipEngines>().endMarker = gameObject.transform;
                                        }
                                        GameObject InstantText = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), other.transform.position, transform.rotation);
                                        InstantText.GetComponent<TextMesh>().text = "Selected";
                                        InstantText.GetComponent<TextMesh>().color = Color.green;
                                        other.gameObject.layer = 2;
                                        other.gameObject.GetComponent<S_ShipLife>().Selected = true;
                                        if (other.gameObject.GetComponent<S_ShipLife>().ActiveCircle != null) {
                                            other.gameObject.GetComponent<S_ShipLife>().ActiveCircle.SetActive(true);
                                        }
                                        if (other.gameObject.GetComponent<S_ShipLife>().ActiveMenuLeft != null) {
                                            other.gameObject.GetComponent<S_ShipLife>().ActiveMenuLeft.SetActive(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
