/*
 * Lets the player build ships from a selected factory ship by number key or gamepad button, paying
 * with the owning team's materials and gas. Update reads input only while this object's S_ShipLife
 * is Selected and its tag is Team1 or Team2. It also calls S_CrudePopulationControl.CheckPop and
 * calls one of five Build methods while the team is under its population cap. Each Build method
 * repeats the population test and checks both costs against the static S_Team1Resources or
 * S_Team2Resources counters, chosen by the tag. It then deducts the costs with floating red text
 * and spawns the chosen prefab near FactoryLocation with this object's team, race and tag. Start
 * only copies a team number into Team from FactoryLocation or its parent.
 */
using UnityEngine;

//Key functions for player controlled ship spawning.
//Checks to make sure it the ship has enough recourses first and team population for the ship.
public class S_NewFactoryKeys : MonoBehaviour
{
    /// <summary>
    /// Spawn anchor: every Build method does nothing while this is null, and new ships take its x,
    /// y and z, with x and z scattered. Start also reads a team number from its S_ShipLife or its
    /// parent's.
    /// </summary>
    public GameObject FactoryLocation; 
    /// <summary>
    /// Filled by Start from FactoryLocation's side. The Build methods take the new ship's team from
    /// this object's S_ShipLife instead, so editing this field does not change who owns built
    /// ships.
    /// </summary>
    public int Team = 0;
    public bool Joystick1 = false;
    public bool Joystick2 = false;

    /// <summary>
    /// Prefab for key 1 or pad button 0. The spawned copy's S_ShipLife is written to without a
    /// check, so the prefab must carry that component. Leaving this null makes Update ignore both
    /// inputs for this option.
    /// </summary>
    [Tooltip("Carrier Ship")]
    public GameObject BuildOption01;
    /// <summary>
    /// When true, the built ship becomes a child of this object instead of the Spawner object, and
    /// this object is deselected.
    /// </summary>
    public bool BuildOption01Orbit = false;
    /// <summary>
    /// Both costs must be covered before either is spent. A cost of zero or less passes the check
    /// and is never deducted, so the option is free in that resource.
    /// </summary>
    public int Build1MatCost = 100;
    public int Build1GasCost = 100;

    /// <summary>
    /// Key 2 or pad button 1.
    /// </summary>
    [Tooltip("Fighter Ship")]
    public GameObject BuildOption02;
    public bool BuildOption02Orbit = false;
    public int Build2MatCost = 100;
    public int Build2GasCost = 100;

    /// <summary>
    /// Key 3 or pad button 2.
    /// </summary>
    [Tooltip("Speeder Ship")]
    public GameObject BuildOption03;
    public bool BuildOption03Orbit = false;
    public int Build3MatCost = 100;
    public int Build3GasCost = 100;

    /// <summary>
    /// Key 4 or pad button 3.
    /// </summary>
    [Tooltip("Dreadnaught Ship")]
    public GameObject BuildOption04;
    public bool BuildOption04Orbit = false;
    public int Build4MatCost = 100;
    public int Build4GasCost = 100;

    /// <summary>
    /// Key 5 or pad button 9. Building this option also deselects this object, puts it on layer 0
    /// and hides its side menu once the checks pass.
    /// </summary>
    [Tooltip("Support Ship")]
    public GameObject BuildOption05;
    public bool BuildOption05Orbit = false;
    public int Build5MatCost = 100;
    public int Build5GasCost = 100;

    /// <summary>
    /// Half-width of the spawn scatter on x and z. Each build adds a value drawn between -random
    /// and +random on each of those axes, and zero gives an exact spawn point. The y component is
    /// not read.
    /// </summary>
    public Vector3 random;

    /// <summary>
    /// Scratch vector shared by every build. All three axes are overwritten before each
    /// Instantiate, so no value carries over between calls.
    /// </summary>
    private Vector3 position;

    void Start()
    {
        // The team number comes first from FactoryLocation's own S_ShipLife, if it has one.
        if(FactoryLocation != null && FactoryLocation.transform.GetComponent<S_ShipLife>() != null)
        {
            Team = FactoryLocation.transform.GetComponent<S_ShipLife>().Team;
        }
        // The parent's S_ShipLife is checked second and wins when both exist. With neither, Team
        // keeps its inspector value, which is 0 by default.
        if (FactoryLocation != null && FactoryLocation.transform.parent != null && FactoryLocation.transform.parent.GetComponent<S_ShipLife>() != null)
        {
            Team = FactoryLocation.transform.parent.GetComponent<S_ShipLife>().Team;
        }
    }

    /// <summary>
    /// Runs every frame. GetKeyDown is true only on the frame a key goes down, so holding a key
    /// makes one build attempt per press.
    /// </summary>
    void Update()
    {
        if (gameObject.GetComponent<S_ShipLife>() != null)
        {
            // Nothing is read unless this object is currently Selected, so only a factory the
            // player has picked reacts to the number keys.
            if (gameObject.GetComponent<S_ShipLife>().Selected == true)
            {
                // The tag picks the gamepad: Team1 listens to joystick 1. The number keys work for
                // either tag.
                if (gameObject.tag == "Team1")
                {
                    if (GetComponent<S_CrudePopulationControl>() != null)
                    {
                        // CheckPop is called right before TeamPop is read, here and again inside
                        // each Build method.
                        GetComponent<S_CrudePopulationControl>().CheckPop();

                        // The test is strictly below the cap: with TeamPop 9 and TeamPopCap 10 a
                        // build may start, but at 10 of 10 every key is ignored.
                        if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap)
                        {
                            // && binds tighter than ||, so this reads (key 1 and prefab set) or
                            // (button 0 and prefab set). A null prefab therefore blocks both
                            // inputs.
                            if (Input.GetKeyDown(KeyCode.Alpha1) && BuildOption01 != null || Input.GetKeyDown("joystick 1 button 0") && BuildOption01 != null)
                            {
                                Build01Carrier();
                            }

                            // These are separate ifs, not else-ifs. Two keys pressed in the same
                            // frame each try a build, and each Build method re-checks population
                            // and resources on its own.
                            if (Input.GetKeyDown(KeyCode.Alpha2) && BuildOption02 != null || Input.GetKeyDown("joystick 1 button 1") && BuildOption02 != null)
                            {
                                Build02Fighter();
                            }

                            if (Input.GetKeyDown(KeyCode.Alpha3) && BuildOption03 != null || Input.GetKeyDown("joystick 1 button 2") && BuildOption03 != null)
                            {
                                Build03Speeder();
                            }

                            if (Input.GetKeyDown(KeyCode.Alpha4) && BuildOption04 != null || Input.GetKeyDown("joystick 1 button 3") && BuildOption04 != null)
                            {
                                Build04Dreadnaught();
                            }

                            // The fifth option maps to button 9, not button 4.
                            if (Input.GetKeyDown(KeyCode.Alpha5) && BuildOption05 != null || Input.GetKeyDown("joystick 1 button 9") && BuildOption05 != null)
                            {
                                Build05Support();
                            }
                        }
                    }
                }

                // Same block for Team2, reading joystick 2. The number keys are shared, so if a
                // Team1 and a Team2 factory are both selected, one key press starts a build on
                // each.
                if (gameObject.tag == "Team2")
                {
                    if (GetComponent<S_CrudePopulationControl>() != null)
                    {
                        GetComponent<S_CrudePopulationControl>().CheckPop();

                        if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap)
                        {
                            // Same button numbers as the Team1 block, on joystick 2.
                            if (Input.GetKeyDown(KeyCode.Alpha1) && BuildOption01 != null || Input.GetKeyDown("joystick 2 button 0") && BuildOption01 != null)
                            {
                                Build01Carrier();
                            }

                            if (Input.GetKeyDown(KeyCode.Alpha2) && BuildOption02 != null || Input.GetKeyDown("joystick 2 button 1") && BuildOption02 != null)
                            {
                                Build02Fighter();
                            }

                            if (Input.GetKeyDown(KeyCode.Alpha3) && BuildOption03 != null || Input.GetKeyDown("joystick 2 button 2") && BuildOption03 != null)
                            {
                                Build03Speeder();
                            }

                            if (Input.GetKeyDown(KeyCode.Alpha4) && BuildOption04 != null || Input.GetKeyDown("joystick 2 button 3") && BuildOption04 != null)
                            {
                                Build04Dreadnaught();
                            }

                            if (Input.GetKeyDown(KeyCode.Alpha5) && BuildOption05 != null || Input.GetKeyDown("joystick 2 button 9") && BuildOption05 != null)
                            {
                                Build05Support();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one carrier for this factory's tag. It spends materials, then gas, then spawns the
    /// ship at FactoryLocation, moved in x and z by up to random, with the factory's rotation.
    /// </summary>
    public void Build01Carrier()
    {
        // Without FactoryLocation there is no spawn point, so nothing is spent or built.
        if (FactoryLocation != null)
        {
			// The tag decides which static resource pool is charged. A tag other than Team1 or
			// Team2 builds nothing.
			if (gameObject.tag == "Team1")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					// Population is re-checked here because this public method can also be called
					// directly, without the gate in Update.
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Both costs are tested before anything is deducted, so a build takes both
					// resources or neither. Example: 150 materials and 80 gas against costs of 100
					// and 100 fails on gas and leaves the 150 materials untouched.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team1Resources.MaterialsCount >= Build1MatCost && S_Team1Resources.GasCount >= Build1GasCost)
					{
						// A zero cost skips both the deduction and its floating text.
						if (Build1MatCost > 0)
						{
							// Example: 250 materials minus a cost of 100 leaves 150. The text
							// reads -100Mass used, with no space after the number.
							S_Team1Resources.MaterialsCount -= Build1MatCost;
							// The feedback prefab is loaded by path each time and placed at this
							// object, not at the spawn point.
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build1MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								// Loose feedback objects are gathered under the object tagged
								// Text.
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build1GasCost > 0)
						{
							// Gas is deducted after materials. Both were checked beforehand, so
							// this order does not affect whether the build succeeds.
							S_Team1Resources.GasCount -= Build1GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build1GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						// Example: FactoryLocation at (10, 2, 5) with random (2, 0, 3) puts x
						// between 8 and 12 and z between 2 and 8, with y staying at 2.
						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// The ship takes this object's rotation, not FactoryLocation's.
						GameObject newObject = Instantiate(BuildOption01, position, transform.rotation);
						// Team and Race come from this object's S_ShipLife, not from the Team
						// field filled in Start.
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						// RandomTeam is cleared, and the tag is copied so the new ship carries the
						// same Team1 or Team2 tag this script branches on.
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							// An instance with no parent is filed under the object tagged Spawner.
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// This runs after the Spawner step and replaces that parent with this
						// object. The builder is also deselected, so Update stops reading keys for
						// it until it is selected again.
						if (BuildOption01Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}

			// Team2 version, charging S_Team2Resources. One object has one tag, and the block
			// above changes only the new ship's tag, so at most one of the two blocks runs per
			// call.
			if (gameObject.tag == "Team2")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Same all-or-nothing test as the Team1 branch, against the Team2 counters.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team2Resources.MaterialsCount >= Build1MatCost && S_Team2Resources.GasCount >= Build1GasCost)
					{
						if (Build1MatCost > 0)
						{
							S_Team2Resources.MaterialsCount -= Build1MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build1MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build1GasCost > 0)
						{
							S_Team2Resources.GasCount -= Build1GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build1GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// Offsets are drawn again for every build, so repeated carriers land at
						// different points within the scatter box.
						GameObject newObject = Instantiate(BuildOption01, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// Same Orbit override as Team1: it replaces the Spawner parent and
						// deselects the builder.
						if (BuildOption01Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Same flow as Build01Carrier with BuildOption02 and the Build2 costs. Update calls it for key
    /// 2 or pad button 1.
    /// </summary>
    public void Build02Fighter()
    {
        if (FactoryLocation != null)
        {
			if (gameObject.tag == "Team1")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Example: costs of 100 and 100 with exactly 100 materials and 100 gas passes,
					// because the test is >=, and leaves both counters at 0.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team1Resources.MaterialsCount >= Build2MatCost && S_Team1Resources.GasCount >= Build2GasCost)
					{
						if (Build2MatCost > 0)
						{
							S_Team1Resources.MaterialsCount -= Build2MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build2MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build2GasCost > 0)
						{
							S_Team1Resources.GasCount -= Build2GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build2GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// BuildOption02 is spawned with this object's rotation at the scattered
						// point.
						GameObject newObject = Instantiate(BuildOption02, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// With Orbit set, the fighter ends up as a child of this factory rather
						// than under Spawner.
						if (BuildOption02Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}

			// Team2 copy charging S_Team2Resources with the same Build2 costs.
			if (gameObject.tag == "Team2")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team2Resources.MaterialsCount >= Build2MatCost && S_Team2Resources.GasCount >= Build2GasCost)
					{
						if (Build2MatCost > 0)
						{
							S_Team2Resources.MaterialsCount -= Build2MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build2MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build2GasCost > 0)
						{
							S_Team2Resources.GasCount -= Build2GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build2GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// The Team2 fighter also gets its team, race and tag from this object.
						GameObject newObject = Instantiate(BuildOption02, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						if (BuildOption02Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// Same flow with BuildOption03 and the Build3 costs, for key 3 or pad button 2.
    /// </summary>
    public void Build03Speeder()
    {
        if (FactoryLocation != null)
        {
			if (gameObject.tag == "Team1")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Both Build3 costs are checked before either is deducted. A shortfall in
					// either resource cancels the whole build.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team1Resources.MaterialsCount >= Build3MatCost && S_Team1Resources.GasCount >= Build3GasCost)
					{
						if (Build3MatCost > 0)
						{
							S_Team1Resources.MaterialsCount -= Build3MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build3MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build3GasCost > 0)
						{
							S_Team1Resources.GasCount -= Build3GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build3GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// Only the prefab and cost fields differ from the fighter build; the
						// placement rule is the same.
						GameObject newObject = Instantiate(BuildOption03, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// The Orbit flag for this option is BuildOption03Orbit, set per prefab in
						// the inspector.
						if (BuildOption03Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}

			if (gameObject.tag == "Team2")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Team2 pool, same Build3 costs.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team2Resources.MaterialsCount >= Build3MatCost && S_Team2Resources.GasCount >= Build3GasCost)
					{
						if (Build3MatCost > 0)
						{
							S_Team2Resources.MaterialsCount -= Build3MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build3MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build3GasCost > 0)
						{
							S_Team2Resources.GasCount -= Build3GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build3GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// The Team2 speeder spawns at a new random offset from FactoryLocation.
						GameObject newObject = Instantiate(BuildOption03, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						if (BuildOption03Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}
        }
    }

    /// <summary>
    /// Same flow with BuildOption04 and the Build4 costs, for key 4 or pad button 3.
    /// </summary>
    public void Build04Dreadnaught()
    {
        if (FactoryLocation != null)
        {
			if (gameObject.tag == "Team1")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// The population check comes first in the condition. A team at its cap is
					// refused even with enough resources, and nothing is deducted.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team1Resources.MaterialsCount >= Build4MatCost && S_Team1Resources.GasCount >= Build4GasCost)
					{
						if (Build4MatCost > 0)
						{
							S_Team1Resources.MaterialsCount -= Build4MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build4MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build4GasCost > 0)
						{
							S_Team1Resources.GasCount -= Build4GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build4GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// BuildOption04 is spawned at the scattered point with this object's
						// rotation.
						GameObject newObject = Instantiate(BuildOption04, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// The Orbit override is applied after the Spawner parent is set, so it is
						// the parent that stays.
						if (BuildOption04Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}

			if (gameObject.tag == "Team2")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Team2 pool, same Build4 costs.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team2Resources.MaterialsCount >= Build4MatCost && S_Team2Resources.GasCount >= Build4GasCost)
					{
						if (Build4MatCost > 0)
						{
							S_Team2Resources.MaterialsCount -= Build4MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build4MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build4GasCost > 0)
						{
							S_Team2Resources.GasCount -= Build4GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build4GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// The Team2 dreadnaught copies team, race and tag the same way.
						GameObject newObject = Instantiate(BuildOption04, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						if (BuildOption04Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Same spend-and-spawn flow with BuildOption05 and the Build5 costs, except that the builder
    /// is dropped from selection first.
    /// </summary>
    public void Build05Support()
    {
        if (FactoryLocation != null)
        {
			if (gameObject.tag == "Team1")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team1Resources.MaterialsCount >= Build5MatCost && S_Team1Resources.GasCount >= Build5GasCost)
					{
						// Only this option deselects the builder, moves it to layer 0 and hides
						// its menu. This happens once the checks pass but before anything is
						// spent. Team1 hides ActiveMenuLeft.
						gameObject.GetComponent<S_ShipLife>().Selected = false;
						gameObject.layer = 0;
						// A missing menu is skipped; the deselect and the layer change still
						// happen.
						if (GetComponent<S_ShipLife>().ActiveMenuLeft != null)
						{
							GetComponent<S_ShipLife>().ActiveMenuLeft.SetActive(false);
						}

						if (Build5MatCost > 0)
						{
							S_Team1Resources.MaterialsCount -= Build5MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build5MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						if (Build5GasCost > 0)
						{
							S_Team1Resources.GasCount -= Build5GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build5GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// BuildOption05 is placed with the same scatter as the other options.
						GameObject newObject = Instantiate(BuildOption05, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// Selected is already false at this point, so the Orbit branch here only
						// changes the parent.
						if (BuildOption05Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}

			if (gameObject.tag == "Team2")
			{
				if (GetComponent<S_CrudePopulationControl>() != null)
				{
					GetComponent<S_CrudePopulationControl>().CheckPop();
					// Team2 pool, same Build5 costs.
					if (GetComponent<S_CrudePopulationControl>().TeamPop < GetComponent<S_CrudePopulationControl>().TeamPopCap && S_Team2Resources.MaterialsCount >= Build5MatCost && S_Team2Resources.GasCount >= Build5GasCost)
					{
						gameObject.GetComponent<S_ShipLife>().Selected = false;
						gameObject.layer = 0;
						// Team2 hides ActiveMenuRight instead of the left menu.
						if (GetComponent<S_ShipLife>().ActiveMenuRight != null)
						{
							GetComponent<S_ShipLife>().ActiveMenuRight.SetActive(false);
						}

						if (Build5MatCost > 0)
						{
							S_Team2Resources.MaterialsCount -= Build5MatCost;
							GameObject materials = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							materials.GetComponent<TextMesh>().text = "-" + Build5MatCost + "Mass used";
							materials.GetComponent<TextMesh>().color = Color.red;
							if (materials.transform.parent == null)
							{
								materials.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}
						// Gas is charged after materials, as in every other branch.
						if (Build5GasCost > 0)
						{
							S_Team2Resources.GasCount -= Build5GasCost;
							GameObject gas = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"), transform.position, transform.rotation);
							gas.GetComponent<TextMesh>().text = "-" + Build5GasCost + "Gas used";
							gas.GetComponent<TextMesh>().color = Color.red;
							if (gas.transform.parent == null)
							{
								gas.transform.parent = GameObject.FindWithTag("Text").transform;
							}
						}

						position.x = FactoryLocation.transform.position.x + Random.Range(-random.x, random.x);
						position.z = FactoryLocation.transform.position.z + Random.Range(-random.z, random.z);
						position.y = FactoryLocation.transform.position.y;
						// The Team2 support ship gets its team, race and tag from this object like
						// every other build.
						GameObject newObject = Instantiate(BuildOption05, position, transform.rotation);
						newObject.GetComponent<S_ShipLife>().Team = GetComponent<S_ShipLife>().Team;
						newObject.GetComponent<S_ShipLife>().Race = GetComponent<S_ShipLife>().Race;
						newObject.GetComponent<S_ShipLife>().RandomTeam = false;
						newObject.tag = gameObject.tag;
						if (newObject.transform.parent == null)
						{
							newObject.transform.parent = GameObject.FindWithTag("Spawner").transform;
						}
						// As in the Team1 branch, Orbit here only reparents, because the builder
						// was already deselected above.
						if (BuildOption05Orbit == true)
						{
							newObject.transform.parent = transform;
							GetComponent<S_ShipLife>().Selected = false;
						}
					}
				}
			}
        }
    }
}
