/*
 * Moves and rotates the object it is on as a camera rig. Input comes from joystick axes, keys,
 * mouse edges, mouse buttons and the scroll wheel, and Player1 and Player2 choose which input set
 * applies. Update runs fixed stages that all act on the same transform: joystick pan and
 * team-focus jumps, mouse-edge pan, key pan, a bounds check, wheel and axis zoom, a second bounds
 * check, plus/minus zoom, then rotation. LateUpdate records the mouse after Update, so
 * middle-button rotation sees the movement since the previous frame. The public Rotate and Zoom
 * methods apply single steps from outside and check the same pause flag.
 */
using UnityEngine;

public class S_Camera_Joysticks : MonoBehaviour
{

    /// <summary>
    /// Allowed world X and Z range. After panning and again after zooming, any X or Z outside these
    /// bounds sends the camera back to where it stood at the start of the frame.
    /// </summary>
    public int _MinX, _MaxX;
    public int _MinZ, _MaxZ;
    /// <summary>
    /// Height limits for zoom. Zooming in only runs while y is above _ZoomMin and zooming out only
    /// while y is below _ZoomMax. The test comes before the step, so y can end up to one step past
    /// the limit.
    /// </summary>
    public int _ZoomMin, _ZoomMax;

    public float _MoveSpeed = 100;
    public float _ZoomSpeed = 3;
    public float _RotateSpeed;

    private int _Border = 5;
    /// <summary>
    /// Mouse position stored by the last LateUpdate. When Update reads it, it holds the previous
    /// frame's position, and the middle-button rotation uses the difference.
    /// </summary>
    private float _LastMouseX;
    private float _LastMouseY;

    GameObject[] players;

    public bool Player1;
    public bool Player2;

    public bool TopDown;

    /// <summary>
    /// Divisor of the screen size that sets the mouse-edge band, using integer division. On a
    /// 1920-pixel-wide screen with the default 10, the left band is x below 192 and the right band
    /// is x at or above 1728.
    /// </summary>
    public int screenEdgeSize = 10;
    /// <summary>
    /// Joystick pan speed in units per second at full stick. Full tilt at 1000 with 0.02 s frames
    /// moves 20 units per frame.
    /// </summary>
    public float VerticalSpeed = 1000.0f;
    public float HorizontalSpeed = 1000.0f;


    /// <summary>
    /// True while paused. Update skips all movement, LateUpdate stops recording the mouse, and the
    /// public step methods do nothing.
    /// </summary>
    private bool PauseDisabled;
    GameObject target;

    void Start()
    {
    }

    void LateUpdate()
    {

        // While paused the stored mouse position stays frozen, so the first rotation delta after
        // unpausing covers all mouse movement made during the pause.
        if (!PauseDisabled)
        {
            _LastMouseX = Input.mousePosition.x;
            _LastMouseY = Input.mousePosition.y;
        }


    }

    /// <summary>
    /// Update sets PauseDisabled from the "Paused" tag at the start of every frame, so a value set
    /// here only lasts until the next Update.
    /// </summary>
    public void PauseOn()
    {
        PauseDisabled = true;
    }

    public void PauseOff()
    {
        PauseDisabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // An object tagged "Paused" anywhere in the scene pauses the camera; when there is none,
        // the camera is unpaused.
        if (GameObject.FindGameObjectWithTag("Paused") == null)
        {

            PauseDisabled = false;


        }

        if (GameObject.FindGameObjectWithTag("Paused") != null)
        {

            PauseDisabled = true;


        }


        if (!PauseDisabled)
        {
            // Position before any of this frame's movement. Both bounds checks below restore it.
            var _StartPos = transform.position;

            //CAMERA PANNING WITH JOYSTICK
            if (Player1)
            {
                // Axis values are scaled by speed and frame time, so movement per second stays the
                // same at any frame rate. Translate moves along the camera's own axes.
                var v = Input.GetAxis("Vertical_1") * VerticalSpeed;
                var h = Input.GetAxis("Horizontal_1") * HorizontalSpeed;

                v *= Time.deltaTime;
                h *= Time.deltaTime;

                transform.Translate(0f, 0f, v);
                transform.Translate(h, 0f, 0f);

                // A positive third axis jumps to the first object tagged "Team1" and places the
                // camera 1000 units above it and 100 behind it in world space. Player1 keeps its
                // current rotation.
                if (Input.GetAxis("3rd_axis_1") > 0)
                {

                    if (GameObject.FindGameObjectWithTag("Team1") != null)
                    {

                        target = GameObject.FindGameObjectWithTag("Team1");
                        transform.position = target.transform.position;

                        // The jump still goes through the bounds check below, so a target outside
                        // the X/Z bounds leaves the camera at its start position.
                        transform.position += new Vector3(0.0f, 1000.0f, -100.0f);
                    }

                }

                if (Input.GetAxis("3rd_axis_1") < 0)
                {

                    // Integer Random.Range excludes the upper bound, so Focus is 2 to 9. A camera
                    // tagged "Team2" swaps 2 for 1. If no object carries the chosen tag, nothing
                    // happens this frame.
                    int Focus = Random.Range(2, 10);

                    if (tag == "Team2" && Focus == 2)
                    {
                        Focus = 1;
                    }



                    if (GameObject.FindGameObjectWithTag("Team" + Focus) != null)
                    {

                        target = GameObject.FindGameObjectWithTag("Team" + Focus);
                        transform.position = target.transform.position;

                        transform.position += new Vector3(0.0f, 1000.0f, -100.0f);
                    }

                }
            }

            if (Player2)
            {
                var v = Input.GetAxis("Vertical_2") * VerticalSpeed;
                var h = Input.GetAxis("Horizontal_2") * HorizontalSpeed;

                v *= Time.deltaTime;
                h *= Time.deltaTime;

                transform.Translate(0, 0, v);
                transform.Translate(h, 0, 0);

                if (Input.GetAxis("3rd_axis_2") > 0)
                {

                    if (GameObject.FindGameObjectWithTag("Team1") != null)
                    {

                        target = GameObject.FindGameObjectWithTag("Team1");
                        transform.position = target.transform.position;

                        // Player2 also resets rotation to identity, so after the jump it faces
                        // world +Z with no pitch or yaw.
                        transform.rotation = Quaternion.identity;

                        transform.position += new Vector3(0.0f, 1000.0f, -100.0f);
                    }

                }

                if (Input.GetAxis("3rd_axis_2") < 0)
                {

                    int Focus = Random.Range(2, 10);

                    if (tag == "Team2" && Focus == 2)
                    {
                        Focus = 1;
                    }


                    if (GameObject.FindGameObjectWithTag("Team" + Focus) != null)
                    {
                        target = GameObject.FindGameObjectWithTag("Team" + Focus);
                        transform.position = target.transform.position;

                        transform.rotation = Quaternion.identity;

                        transform.position += new Vector3(0.0f, 1000.0f, -100.0f);
                    }

                }
            }

            //CAMERA PANNING WITH MOUSE
            float x = Input.mousePosition.x;
            float y = Input.mousePosition.y;



            // Edge and key panning here needs a mouse button held and applies only with Player1
            // set and Player2 clear. Each step is _MoveSpeed × deltaTime / 50; for example, 100 ×
            // 0.02 / 50 = 0.04 units.
            if (Player1 && !Player2)
            {

                // A, D, S and W are also handled in the Player1 key section below. With a button
                // held, those keys move the camera twice per frame.
                if (x < Screen.width / screenEdgeSize || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
                {
                    if (Input.GetMouseButton(1) || Input.GetMouseButton(0))
                    {
                        transform.Translate(Vector3.right * -_MoveSpeed * Time.deltaTime / 50);
                    }
                }

                if (x >= Screen.width - (Screen.width / screenEdgeSize) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
                {
                    if (Input.GetMouseButton(1) || Input.GetMouseButton(0))
                    {
                        transform.Translate(Vector3.right * (_MoveSpeed) * Time.deltaTime / 50);
                    }
                }


                if (y < Screen.height / screenEdgeSize || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
                {
                    if (Input.GetMouseButton(1) || Input.GetMouseButton(0))
                    {
                        transform.Translate(Vector3.forward * -_MoveSpeed * Time.deltaTime / 50);

                    }

                }

                if (y >= Screen.height - (Screen.height / screenEdgeSize) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
                {
                    if (Input.GetMouseButton(1) || Input.GetMouseButton(0))
                    {
                        transform.Translate(Vector3.forward * (_MoveSpeed) * Time.deltaTime / 50);

                    }

                }

            }


            //GO AROUND
            if (Player1)
            {
                // Player1 pans with W/A/S/D and Player2 with the arrow keys, with no mouse button
                // needed. With both flags set, both key sets work.
                if (Input.GetKey(KeyCode.A))
                {
                    transform.Translate(Vector3.right * -_MoveSpeed * Time.deltaTime / 50);
                }

                if (Input.GetKey(KeyCode.D))
                {
                    transform.Translate(Vector3.right * (_MoveSpeed) * Time.deltaTime / 50);
                }

                if (Input.GetKey(KeyCode.S))
                {
                    transform.Translate(Vector3.forward * -_MoveSpeed * Time.deltaTime / 50);
                }

                if (Input.GetKey(KeyCode.W))
                {
                    transform.Translate(Vector3.forward * (_MoveSpeed) * Time.deltaTime / 50);
                }

            }


            if (Player2)
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    transform.Translate(Vector3.right * -_MoveSpeed * Time.deltaTime / 50);
                }

                if (Input.GetKey(KeyCode.RightArrow))
                {
                    transform.Translate(Vector3.right * (_MoveSpeed) * Time.deltaTime / 50);
                }

                if (Input.GetKey(KeyCode.DownArrow))
                {
                    transform.Translate(Vector3.forward * -_MoveSpeed * Time.deltaTime / 50);
                }

                if (Input.GetKey(KeyCode.UpArrow))
                {
                    transform.Translate(Vector3.forward * (_MoveSpeed) * Time.deltaTime / 50);
                }

            }

            var _NewPos = transform.position;

            // A step that crosses a bound is undone entirely, not clamped. With _MaxX 500, a frame
            // starting at x 495 and moving +10 reaches 505 and is returned to 495.
            if (_NewPos.x < _MinX || _NewPos.x > _MaxX)
            {
                transform.position = _StartPos;
            }
            if (_NewPos.z < _MinZ || _NewPos.z > _MaxZ)
            {
                transform.position = _StartPos;
            }

            //Zoom In
            if (transform.position.y > _ZoomMin)
            {

                // The scroll wheel is tested in this pair and again in the Player2 pair below, so
                // one scroll frame applies two zoom steps. Zooming in moves down along the
                // camera's local axis and, unless TopDown, forward as well. Each step is
                // _ZoomSpeed × deltaTime × 10; for example, 3 × 0.02 × 10 = 0.6 units.
                if (Input.GetAxis("Mouse ScrollWheel") > 0 || (Player1 && Input.GetAxis("7th axis_1") > 0) || (Player1 && Input.GetAxis("5th axis_1") > 0))
                {
                    transform.Translate(Vector3.down * _ZoomSpeed * Time.deltaTime * 10);

                    if (!TopDown)
                    {
                        transform.Translate(Vector3.forward * _ZoomSpeed * Time.deltaTime * 10);
                    }

                }




            }
            //Zoom Out
            if (transform.position.y < _ZoomMax)
            {

                if (Input.GetAxis("Mouse ScrollWheel") < 0 || (Player1 && Input.GetAxis("7th axis_1") < 0) || (Player1 && Input.GetAxis("5th axis_1") < 0))
                {
                    transform.Translate(Vector3.down * -_ZoomSpeed * Time.deltaTime * 10);

                    if (!TopDown)
                    {
                        transform.Translate(Vector3.forward * -_ZoomSpeed * Time.deltaTime * 10);
                    }

                }


            }



            if (transform.position.y > _ZoomMin)
            {
                if (Input.GetAxis("Mouse ScrollWheel") > 0 || (Player2 && Input.GetAxis("7th axis_2") > 0) || (Player2 && Input.GetAxis("5th axis_2") > 0))
                {
                    transform.Translate(Vector3.down * _ZoomSpeed * Time.deltaTime * 10);

                    if (!TopDown)
                    {
                        transform.Translate(Vector3.forward * _ZoomSpeed * Time.deltaTime * 10);
                    }
                }


            }
            //Zoom Out
            if (transform.position.y < _ZoomMax)
            {

                if (Input.GetAxis("Mouse ScrollWheel") < 0 || (Player2 && Input.GetAxis("7th axis_2") < 0) || (Player2 && Input.GetAxis("5th axis_2") < 0))
                {
                    transform.Translate(Vector3.down * -_ZoomSpeed * Time.deltaTime * 10);

                    if (!TopDown)
                    {
                        transform.Translate(Vector3.forward * -_ZoomSpeed * Time.deltaTime * 10);
                    }
                }


            }


            // A second bounds check is needed because forward zoom moves X and Z too. Crossing a
            // bound returns the camera to the frame's start position, which also undoes this
            // frame's panning.
            _NewPos = transform.position;

            if (_NewPos.x < _MinX || _NewPos.x > _MaxX)
            {
                transform.position = _StartPos;
            }
            if (_NewPos.z < _MinZ || _NewPos.z > _MaxZ)
            {
                transform.position = _StartPos;
            }

            // PLUS KEY - ZOOM IN

            if (transform.position.y > _ZoomMin)
            {

                // GetKeyDown fires once per press, so a factor of 100, ten times the wheel's,
                // makes each press one larger step.
                if (Input.GetKeyDown(KeyCode.Plus))
                {
                    transform.Translate(Vector3.down * _ZoomSpeed * Time.deltaTime * 100);

                    if (!TopDown)
                    {
                        transform.Translate(Vector3.forward * _ZoomSpeed * Time.deltaTime * 100);
                    }
                }
            }
            //Zoom Out
            if (transform.position.y < _ZoomMax)
            {
                if (Input.GetKeyDown(KeyCode.Minus))
                {
                    transform.Translate(Vector3.down * -_ZoomSpeed * Time.deltaTime * 100);

                    if (!TopDown)
                    {
                        transform.Translate(Vector3.forward * -_ZoomSpeed * Time.deltaTime * 100);
                    }
                }
            }


            //CAMERA ROTATION - MIDDLE BUTTON

            if (Input.GetMouseButton(2))
            {

                // Horizontal mouse motion yaws around the world up axis, which keeps the horizon
                // level. Vertical motion pitches around the camera's own X axis, inverted. For
                // example, 20 pixels right with _RotateSpeed 2 and 0.02 s frames turns 0.8
                // degrees.
                if (Input.mousePosition.x != _LastMouseX)
                {

                    var _Horizontal = (Input.mousePosition.x - _LastMouseX) * _RotateSpeed * Time.deltaTime;
                    transform.Rotate(0.0f, _Horizontal, 0.0f, Space.World);
                }

                if (Input.mousePosition.y != _LastMouseY)
                {
                    var _Vertical = (Input.mousePosition.y - _LastMouseY) * -_RotateSpeed * Time.deltaTime;
                    transform.Rotate(_Vertical, 0.0f, 0.0f, Space.Self);

                }


            }

            //JOYSTICK Rotation
            if ((Player1 && Input.GetAxis("6th axis_1") < 0) || (Player1 && Input.GetAxis("4th axis_1") < 0))
            {
                // The step is 50 × -_RotateSpeed / 10 × deltaTime, which equals -5 × _RotateSpeed
                // × deltaTime; that is -0.2 degrees with _RotateSpeed 2 at 0.02 s. The
                // positive-axis branch and the Player2 branches use the same formula, with the
                // sign flipped for a positive axis. Rotation is about the local Y axis, so a
                // pitched camera turns around its tilted axis.
                var _Horizontal = 50 * -_RotateSpeed / 10 * Time.deltaTime;
                transform.Rotate(0.0f, _Horizontal, 0.0f, Space.Self);
            }

            if ((Player1 && Input.GetAxis("6th axis_1") > 0) || (Player1 && Input.GetAxis("4th axis_1") > 0))
            {
                var _Horizontal = 50 * -_RotateSpeed / 10 * Time.deltaTime;
                transform.Rotate(0.0f, -_Horizontal, 0.0f, Space.Self);
            }



            if ((Player2 && Input.GetAxis("6th axis_2") < 0) || (Player2 && Input.GetAxis("4th axis_2") < 0))
            {
                var _Horizontal = 50 * -_RotateSpeed / 10 * Time.deltaTime;
                transform.Rotate(0.0f, _Horizontal, 0.0f, Space.Self);
            }


            if ((Player2 && Input.GetAxis("6th axis_2") > 0) || (Player2 && Input.GetAxis("4th axis_2") > 0))
            {
                var _Horizontal = 50 * -_RotateSpeed / 10 * Time.deltaTime;
                transform.Rotate(0.0f, -_Horizontal, 0.0f, Space.Self);
            }
        }

    }

    /// <summary>
    ///rotate left, based on units per second 
    ///</summary>
    public void RotateLeft()
    {
        // Turns by -90 × _RotateSpeed × deltaTime per call, so calling it once per frame gives a
        // steady turn rate.
        if (!PauseDisabled)
        {

            float _Horizontal = -90 * _RotateSpeed * Time.deltaTime;
            transform.Rotate(0.0f, _Horizontal, 0.0f);

        }

    }

    /// <summary>
    ///rotate right, based on units per second 
    ///</summary>
    public void RotateRight()
    {
        if (!PauseDisabled)
        {

            float _Horizontal = 90 * _RotateSpeed * Time.deltaTime;
            transform.Rotate(0.0f, _Horizontal, 0.0f);
        }

    }

    /// <summary>
    ///zoom in, based on units per second 
    ///</summary>
    public void ZoomIn()
    {
        if (!PauseDisabled)
        {
            // The factor of 1000 makes one call equal to 100 wheel steps at the same frame time.
            // As elsewhere, the y limit is checked before the step.
            if (transform.position.y > _ZoomMin)
            {
                transform.Translate(Vector3.down * _ZoomSpeed * Time.deltaTime * 1000);

                if (!TopDown)
                {
                    transform.Translate(Vector3.forward * _ZoomSpeed * Time.deltaTime * 1000);
                }
            }

        }

    }

    /// <summary>
    ///zoom out, based on units per second
    ///</summary>
    public void ZoomOut()
    {
        if (!PauseDisabled)
        {
            if (transform.position.y < _ZoomMax)
            {
                transform.Translate(Vector3.down * -_ZoomSpeed * Time.deltaTime * 1000);

                if (!TopDown)
                {
                    transform.Translate(Vector3.forward * -_ZoomSpeed * Time.deltaTime * 1000);
                }
            }

        }

    }


}
