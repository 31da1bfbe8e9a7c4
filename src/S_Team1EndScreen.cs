using UnityEngine;
using UnityEngine.UI;

/* Team1 End Screen Resources */
/* Stores resource counts and updates their UI */


public class S_Team1EndScreen : MonoBehaviour {

   //Canvas / UI / Stats
    public static int MaterialsCount = 1000; //How much mats we have
    /// <summary>
    /// Static, so every instance shares this value. The 1000 here is replaced by 500 as soon as any
    /// instance is enabled.
    /// </summary>
    public static int GasCount = 1000; //How much gas we have
    public Text MaterialsText; //text for materials
    public Text GasText; //text for gas

    /// <summary>
    /// Each enable sets both static counts back to 500. This wipes values that another instance may
    /// have set.
    /// </summary>
    private void OnEnable()
    {
        MaterialsCount = 500; //How much mats we have
        GasCount = 500; //How much gas we have
    }
    /// <summary>
    /// The text is rewritten every frame, so changes made elsewhere to the statics appear without
    /// any event.
    /// </summary>
    private void Update()
    {
        if (MaterialsText != null)
        {
            MaterialsText.text = "Mat:" + MaterialsCount.ToString() + "";
        }
        if (GasText != null)
        {
            GasText.text = "Gas:" + GasCount.ToString() + "";
        }
    }
}
