/*
 * Keeps a player name and lifetime battle statistics in PlayerPrefs and shows them on UI Text
 * fields. Start loads the stored totals into the fields, and Update copies each field into its
 * Text every frame. Save takes this match's figures from the static S_Team1Resources counters and
 * adds them, with the battles and captures counted through AddBattle and AddCaptured, onto the
 * stored totals. Restart and Quit call Save before reloading the scene or quitting. ResetNumbers
 * zeroes both the static counters and the fields.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class S_SaveData : MonoBehaviour {
    public string myString = "New Galaxy Commander";
    public GameObject InputField;

    public int myInt;
    public float myFloat;

    public Text PlayerName;

    public Text BattlesFoughtText;
    public int BattlesFought;
    /// <summary>
    /// Battles added this session through AddBattle; only Save reads it, so the on-screen
    /// BattlesFought does not change until the next Load.
    /// </summary>
    public int BattlesFoughtVar;

    public Text SystemsCapturedText;
    public int SystemsCaptured;
    public int SystemsCapturedVar;

    public GameObject TimerScript;

    public Text TotalTimeText;
    public float TotalTime;

    public Text MatGenText;
    public int MatGen;


    public Text GasGenText;
    public int GasGen;

    public Text ShipsBuiltText;
    public int ShipsBuilt;

    public Text ShipsDestroyedText;
    public int ShipsDestroyed;

    public Text EnemiesBuiltText;
    public int EnemiesBuilt;

    public Text EnemiesDestroyedText;
    public int EnemiesDestroyed;

    public Text DamageDoneText;
    public float DamageDone;

    public Text HealingDoneText;
    public float HealingDone;

    public Text SheildingDoneText;
    public float SheildingDone;



    // Start is called before the first frame update
    void Start() {
        Load();
    }

    // Update is called once per frame
    void Update() {
        if (PlayerName != null) {
            PlayerName.text = myString;
        }

        if (BattlesFoughtText != null) {
            BattlesFoughtText.text = "" + BattlesFought + "";
        }

        if (SystemsCapturedText != null) {
            SystemsCapturedText.text = "" + SystemsCaptured + "";
        }

        if (TotalTimeText != null && TimerScript != null) {
            // Total time is shown as the match timer's own text, not taken from TotalTime.
            TotalTimeText.text = TimerScript.GetComponent<S_TimerMatch>().timerText.text;
        }

        if (MatGenText != null) {
            MatGenText.text = "" + MatGen + "";
        }

        if (GasGenText != null) {
            GasGenText.text = "" + GasGen + "";
        }

        if (ShipsBuiltText != null) {
            ShipsBuiltText.text = "" + ShipsBuilt + "";
        }

        if (ShipsDestroyedText !=null) {
            ShipsDestroyedText.text = "" + ShipsDestroyed + "";
        }

        if (EnemiesBuiltText != null) {
            EnemiesBuiltText.text = "" + EnemiesBuilt + "";
        }

        if (EnemiesDestroyedText != null) {
            EnemiesDestroyedText.text = "" + EnemiesDestroyed + "";
        }

        if (DamageDoneText != null) {
            DamageDoneText.text = "" + DamageDone + "";
        }

        if (HealingDoneText != null) {
            HealingDoneText.text = "" + HealingDone + "";
        }

        if (SheildingDoneText != null) {
            SheildingDoneText.text = "" + SheildingDone + "";
        }
    }

    public void Restart() {
        Save();
        // Reloads the current scene by build index in Single mode, replacing all loaded scenes.
        int scene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
    }
    public void PlayerEnterText() {
        // Reads the UI InputField component on the InputField GameObject; the name reaches
        // PlayerPrefs only when Save runs.
        myString = InputField.GetComponent<InputField>().text;
    }

    /// <summary>
    /// With the static counters zeroed as well as the fields, a later Save adds nothing for this
    /// match's resource, ship and combat figures; the battle and capture counts are not reset here.
    /// </summary>
    public void ResetNumbers() {
        //local
        S_Team1Resources.TotalTime = 0;
        S_Team1Resources.MatGen = 0;
        S_Team1Resources.GasGen = 0;

        S_Team1Resources.ShipsBuilt = 0;
        S_Team1Resources.ShipsDestroyed = 0;
        S_Team1Resources.EnemiesBuilt = 0;
        S_Team1Resources.EnemiesDestroyed = 0;
        S_Team1Resources.DamageDone = 0;
        S_Team1Resources.HealingDone = 0;
        S_Team1Resources.SheildingDone = 0;

        //global
        TotalTime = 0;
        MatGen = 0;
        GasGen = 0;

        ShipsBuilt = 0;
        ShipsDestroyed = 0;
        EnemiesBuilt = 0;
        EnemiesDestroyed = 0;
        DamageDone = 0;
        HealingDone = 0;
        SheildingDone = 0;
    }

    public void AddBattle() {
        BattlesFoughtVar++;
    }

    public void AddCaptured() {
        SystemsCapturedVar++;
    }

    public void Save() {
        //local
        TotalTime = S_Team1Resources.TotalTime;
        MatGen = S_Team1Resources.MatGen;
        GasGen = S_Team1Resources.GasGen;

        ShipsBuilt = S_Team1Resources.ShipsBuilt;
        ShipsDestroyed = S_Team1Resources.ShipsDestroyed;
        EnemiesBuilt = S_Team1Resources.EnemiesBuilt;
        EnemiesDestroyed = S_Team1Resources.EnemiesDestroyed;
        DamageDone = S_Team1Resources.DamageDone;
        HealingDone = S_Team1Resources.HealingDone;
        SheildingDone = S_Team1Resources.SheildingDone;

        //global
        PlayerPrefs.SetString("My String", myString);
        PlayerPrefs.SetInt("My Int", myInt);
        PlayerPrefs.SetFloat("My Float", myFloat);

        // Each stored total is read and then added to, so Save is additive: with 5 ships built
        // stored and 3 this match the stored value becomes 8, and a second Save with unchanged
        // counters makes it 11. The two Var counters are not cleared here either.
        PlayerPrefs.SetInt("Battles Fought", PlayerPrefs.GetInt("Battles Fought") + BattlesFoughtVar);
        PlayerPrefs.SetInt("Systems Captured", PlayerPrefs.GetInt("Systems Captured") + SystemsCapturedVar);

        PlayerPrefs.SetFloat("Total Time", PlayerPrefs.GetFloat("Total Time") + TotalTime);

        PlayerPrefs.SetInt("Mat Gen", PlayerPrefs.GetInt("Mat Gen") + MatGen);
        PlayerPrefs.SetInt("Gas Gen", PlayerPrefs.GetInt("Gas Gen") + GasGen);

        PlayerPrefs.SetInt("Ships Built", PlayerPrefs.GetInt("Ships Built") + ShipsBuilt);
        PlayerPrefs.SetInt("Ships Destroyed", PlayerPrefs.GetInt("Ships Destroyed") + ShipsDestroyed);
        PlayerPrefs.SetInt("Enemies Built", PlayerPrefs.GetInt("Enemies Built") + EnemiesBuilt);
        PlayerPrefs.SetInt("Enemies Destroyed", PlayerPrefs.GetInt("Enemies Destroyed") + EnemiesDestroyed);
        PlayerPrefs.SetFloat("Damage Done", PlayerPrefs.GetFloat("Damage Done") + DamageDone);
        PlayerPrefs.SetFloat("Healing Done", PlayerPrefs.GetFloat("Healing Done") + HealingDone);
        // These key strings, including "Sheilding Done", must match those in Load exactly, or the
        // stored totals read back as zero.
        PlayerPrefs.SetFloat("Sheilding Done", PlayerPrefs.GetFloat("Sheilding Done") + SheildingDone);

    }

    public void Load() {
        // On a first run the name keeps its default and the other missing keys read as 0 or 0f.
        myString = PlayerPrefs.GetString("My String", myString);
        myInt = PlayerPrefs.GetInt("My Int");
        myFloat = PlayerPrefs.GetFloat("My Float");
        // After Load the fields hold lifetime totals, which is what Update then displays.
        BattlesFought = PlayerPrefs.GetInt("Battles Fought");
        SystemsCaptured = PlayerPrefs.GetInt("Systems Captured");
        TotalTime = PlayerPrefs.GetFloat("Total Time");
        MatGen = PlayerPrefs.GetInt("Mat Gen");
        GasGen = PlayerPrefs.GetInt("Gas Gen");
        ShipsBuilt = PlayerPrefs.GetInt("Ships Built");
        ShipsDestroyed = PlayerPrefs.GetInt("Ships Destroyed");
        EnemiesBuilt = PlayerPrefs.GetInt("Enemies Built");
        EnemiesDestroyed = PlayerPrefs.GetInt("Enemies Destroyed");
        DamageDone = PlayerPrefs.GetFloat("Damage Done");
        HealingDone = PlayerPrefs.GetFloat("Healing Done");
        SheildingDone = PlayerPrefs.GetFloat("Sheilding Done");

    }
    public void Quit() {
        // Saving first keeps this session's figures when the application closes.
        Save();
        Application.Quit();
    }
}
