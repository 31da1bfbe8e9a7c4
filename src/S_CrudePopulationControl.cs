/*
 * Enforces a per-team unit limit by counting scene objects tagged "Team" plus the team number. In
 * Start, a count above TeamPopCap shows "Max Units Reached", destroys this object, and lowers the
 * shared built and destroyed counters for teams 1, 3 and 4. CheckPop repeats the count and the
 * message but leaves the object alive. The team comes from S_ShipLife when that reports a non-zero
 * team; otherwise the inspector value stays.
 */
using UnityEngine;

public class S_CrudePopulationControl : MonoBehaviour
{

    public int TeamPopCap = 50;
    public int TeamPop;
    public int Team;

    GameObject[] gameObjects;

    // Use this for initialization
    void Start()
    {
   

        if (GetComponent<S_ShipLife>() != null && GetComponent<S_ShipLife>().Team != 0) {

            Team = GetComponent<S_ShipLife>().Team;

        }

        if (Team != 0)
        {
            gameObjects = GameObject.FindGameObjectsWithTag("Team" + Team);
            // The count includes this object when it carries the same tag. With the default cap of
            // 50, the 51st tagged unit is removed.
            TeamPop = gameObjects.Length;


            if (gameObjects.Length > TeamPopCap)
            {
                  
                GameObject spawned = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"),
                               transform.position, transform.rotation);

                spawned.GetComponent<TextMesh>().text = "Max Units Reached";
                spawned.GetComponent<TextMesh>().color = Color.white;

                // Destroy takes effect at the end of the frame, so the counter changes below still
                // run.
                Destroy(this.gameObject);

                if (Team == 1) {

                    S_Team1Resources.ShipsBuilt -= 1;

                }
                if (Team == 3)
                {

                    S_Team1Resources.EnemiesBuilt -= 1;

                }
                if (Team == 4)
                {

                    S_Team1Resources.EnemiesBuilt -= 1;

                }

                if (Team == 1)
                {

                    S_Team1Resources.ShipsDestroyed -= 1;

                }
                if (Team == 3)
                {

                    S_Team1Resources.EnemiesDestroyed -= 1;


                }
                if (Team == 4)
                {

                    S_Team1Resources.EnemiesDestroyed -= 1;


                }

            }




        }




    }

    public void CheckPop()
    {




        if (GetComponent<S_ShipLife>() != null && GetComponent<S_ShipLife>().Team != 0)
        {

            Team = GetComponent<S_ShipLife>().Team;

        }

        if (Team != 0)
        {
            gameObjects = GameObject.FindGameObjectsWithTag("Team" + Team);
            TeamPop = gameObjects.Length;


            if (gameObjects.Length > TeamPopCap)
            {

                GameObject spawned = (GameObject)Instantiate(Resources.Load("Particles/Text_Feedback"),
                               transform.position, transform.rotation);

                spawned.GetComponent<TextMesh>().text = "Max Units Reached";
                spawned.GetComponent<TextMesh>().color = Color.white;
            }




        }



    }

}
