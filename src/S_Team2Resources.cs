using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/* Team2Resources, Player Stats, and UI */
/* Stores Player Stats, UI Updates, Unit Cap Check */


public class S_Team2Resources : MonoBehaviour {

    //Canvas / UI / Stats
    public static int MaterialsCount = 1000; //How much mats we have
    /// <summary>
    /// Separate statics from S_Team1Resources, so each team keeps its own pool. They are shared by
    /// all instances of this class and reset to 1000 by each OnEnable.
    /// </summary>
    public static int GasCount = 1000; //How much gas we have
    public Text MaterialsText; //text for materials
    public Text GasText; //text for gas
    public Text TeamPop; //text for team population
    private GameObject[] gameObjects; //List of all game objects in game

    /// <summary>
    /// These flags are only ever set to true. If both players are flagged, the later block in
    /// Update decides the population text.
    /// </summary>
    private bool Team1; //If we are a player1 team
    public int Team1Pop; //Team1 Pop
    private bool Team2; //If we are player2 team
    public int Team2Pop; //team2 pop
    private bool Team3; //If we are team3
    public int Team3Pop; //team3 pop

    /// <summary>
    /// Units count as capped at this value or above. For example, 50 out of 50 turns the display
    /// red.
    /// </summary>
    public int PopulationCap = 50; //Max number of units can be in game

    /* End Screen Stats */
    public Text PlayerNameText; //Player Name Text
    public static string PlayerName; //Player Name To Sent To Next Scene
    public Text SystemsCapturedText; //Systems Captured
    public static int SystemsCaptured; //How many systems we captured
                                                   /* */
    public GameObject TimerScript; //Script that controls the timer
    public Text TotalTimeText; //Total time text
    public static float TotalTime; //Total Time In match
    public Text MatGenText; //Total Amount of Materials Gen In Match
    public static int MatGen; //Material In Match
    public Text GasGenText;//Total Amount Of Gas Generated In Match
    public static int GasGen; //Total Amount of Gas Gen in Match
    public Text ShipsBuiltText; //How many ships we built
    public static int ShipsBuilt; //how many ships we built
    public Text ShipsDestroyedText; //How many ships we lost
    public static int ShipsDestroyed; //How many ships we lost
    public Text EnemiesBuiltText; //How many enemy ships we built
    public static int EnemiesBuilt; //How many enemy ships we built
    public Text EnemiesDestroyedText; //How many enemy ships we destroyed
    public static int EnemiesDestroyed; //How many enemy ships we destroyed
    public Text DamageDoneText; //How much damage done
    /// <summary>
    /// Int here but float in S_Team1Resources. These stats round to whole numbers for this team.
    /// </summary>
    public static int DamageDone; //How much damage was done
    public Text HealingDoneText; //How much healing done
    public static int HealingDone; //How much healing was done
    public Text SheildingDoneText; //How much shielding done
    public static int SheildingDone; //How much shielding was done


    // Use this for initialization
    void OnEnable()
    {
        MaterialsCount = 1000; //How much mats we have
        GasCount = 1000; //How much gas we have
        // Without S_Camera_Joysticks no team flag is set, and the population display never
        // updates.
        if (GetComponent<S_Camera_Joysticks>() != null) //if our go isnt null
        {
            if (GetComponent<S_Camera_Joysticks>().Player1) //if we are player1
            {
                Team1 = true; //Player1
            }
            if (GetComponent<S_Camera_Joysticks>().Player2) //if we are player2
            {
                Team2 = true; //Player2
            }
            if (!GetComponent<S_Camera_Joysticks>().Player1 && !GetComponent<S_Camera_Joysticks>().Player2) //if we are neither player
            {
                Team3 = true; //Team3
            }
        }
        // These are reset in both OnEnable and Start. OnEnable also covers re-enabling, and Start
        // runs once after the first enable.
        ShipsBuilt = 0;
        EnemiesBuilt = 0;

    }

    void Start()
    {
        ShipsBuilt = 0;
        EnemiesBuilt = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (MaterialsText != null)
        {
            MaterialsText.text = "Mass:" + MaterialsCount.ToString() + "";
        }
        if (GasText != null)
        {
            GasText.text = "Energy:" + GasCount.ToString() + "";
        }

        /* End Screen*/
        if (PlayerNameText != null) //if we have our text
        {
            PlayerNameText.text = "" + PlayerName + ""; //set our player name
        }
        if (SystemsCapturedText != null) //if we have our text
        {
            SystemsCapturedText.text = "" + SystemsCaptured.ToString() + ""; //set our stat
        }
        if (TotalTimeText != null && TimerScript != null) //if we have the text and timer
        {
            // Copies the match timer text as it currently reads.
            TotalTimeText.text = TimerScript.GetComponent<S_TimerMatch>().timerText.text; //set our timer text
        }
        if (MatGenText != null) //if we have our text
        {
            MatGenText.text = "" + MatGen.ToString() + ""; //set our stat
        }
        if (GasGenText != null) //if we have our text
        {
            GasGenText.text = "" + GasGen.ToString() + ""; //set our stat
        }
        if (ShipsBuiltText != null) //if we have our text
        {
            ShipsBuiltText.text = "" + ShipsBuilt.ToString() + ""; //set our stat
        }
        if (ShipsDestroyedText != null) //if we have our text
        {
            ShipsDestroyedText.text = "" + ShipsDestroyed.ToString() + ""; //set our stat
        }
        if (EnemiesBuiltText != null) //if we have our text
        {
            EnemiesBuiltText.text = "" + EnemiesBuilt.ToString() + ""; //set our stat
        }
        if (EnemiesDestroyedText != null) //if we have our text
        {
            EnemiesDestroyedText.text = "" + EnemiesDestroyed.ToString() + ""; //set our stat
        }
        if (DamageDoneText != null) //if we have our text
        {
            DamageDoneText.text = "" + DamageDone.ToString() + ""; //set our stat
        }
        if (HealingDoneText != null) //if we have our text
        {
            HealingDoneText.text = "" + HealingDone.ToString() + ""; //set our stat
        }
        if (SheildingDoneText != null) //if we have our text
        {
            SheildingDoneText.text = "" + SheildingDone.ToString() + ""; //set our stat
        }
        /* */

        if (Team1) //If we're Player1
        {
            // Counts every object carrying the tag, not only ships, and searches the whole scene
            // every frame.
            gameObjects = GameObject.FindGameObjectsWithTag("Team1"); //Find Player1 GameObjects
            Team1Pop = gameObjects.Length;
            if (TeamPop != null)
            {
                TeamPop.text = "MaxUnits:" + Team1Pop.ToString() + "/" + PopulationCap.ToString(); //Text Display
            }
            if (TeamPop != null && Team1Pop >= PopulationCap)
            {
                TeamPop.color = Color.red;
                // The font size is never restored below the cap, so once enlarged the text stays
                // at 18.
                TeamPop.fontSize = 18;
            }
            if (TeamPop != null && Team1Pop < PopulationCap)
            {
                TeamPop.color = Color.white;
            }
        }

        if (Team2) //If we're Player2
        {
            // Same steps as the Team1 block, for the Team2 tag. Keep all three blocks and
            // S_Team1Resources in step.
            gameObjects = GameObject.FindGameObjectsWithTag("Team2"); //Find Player2 GameObjects
            Team2Pop = gameObjects.Length;
            if (TeamPop != null)
            {
                TeamPop.text = "MaxUnits:" + Team2Pop.ToString() + "/" + PopulationCap.ToString(); //Text Display
            }
            if (TeamPop != null && Team2Pop >= PopulationCap)
            {
                TeamPop.color = Color.red;
                TeamPop.fontSize = 18;
            }
            if (TeamPop != null && Team2Pop < PopulationCap)
            {
                TeamPop.color = Color.white;
            }
        }
        if (Team3) //If we're Team3
        {
            // Same steps again, for the Team3 tag.
            gameObjects = GameObject.FindGameObjectsWithTag("Team3"); //Find Team3 GameObjects
            Team3Pop = gameObjects.Length;
            if (TeamPop != null)
            {
                TeamPop.text = "MaxUnits:" + Team3Pop.ToString() + "/" + PopulationCap.ToString(); //Text Display
            }
            if (TeamPop != null && Team3Pop >= PopulationCap)
            {
                TeamPop.color = Color.red;
                TeamPop.fontSize = 18;
            }
            if (TeamPop != null && Team3Pop < PopulationCap)
            {
                TeamPop.color = Color.white;
            }
        }
    }
}
