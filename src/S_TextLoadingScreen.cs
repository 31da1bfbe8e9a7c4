/*
 * Shows one numbered tip on a screen, either a random hint or a step-by-step tutorial page, by
 * writing a string into the Text component on this same GameObject and toggling a matching
 * picture. The Tip field is the only shared state: RandomTip, the Previous/Next steppers and the
 * Tip1–Tip21 setters all write it, and SetTip turns it into text and image visibility. The
 * showTutorials field chooses the path. When it is false, Start picks a random hint from a pool of
 * ten. When it is true, Start leaves Tip at its Inspector value and the text is set only once
 * something calls SetTip.
 */
using UnityEngine;
using UnityEngine.UI;

public class S_TextLoadingScreen : MonoBehaviour
{

    /// <summary>
    /// Current tip number, read by SetTip and Start. It means two different things: after RandomTip
    /// it indexes the ten random hints (1–10), otherwise it indexes the tutorial pages (1–21). So
    /// the same number gives different text in each mode; for example, 4 is the mass/energy hint in
    /// random mode but the deselect page in tutorial mode.
    /// </summary>
    public int Tip;
    /// <summary>
    /// Mode switch. False lets RandomTip pick a hint, and true lets PeviousTip and NextTip step
    /// through tutorial pages. The Tip1–Tip21 setters ignore it.
    /// </summary>
    public bool showTutorials;
    /// <summary>
    /// Pictures for tutorial pages 1 to 20, one per page, while page 21 has none. Any of them may
    /// be left unassigned, because every access is null-checked.
    /// </summary>
    public GameObject image1;
    public GameObject image2;
    public GameObject image3;
    public GameObject image4;
    public GameObject image5;
    public GameObject image6;
    public GameObject image7;
    public GameObject image8;
    public GameObject image9;
    public GameObject image10;
    public GameObject image11;
    public GameObject image12;
    public GameObject image13;
    public GameObject image14;
    public GameObject image15;
    public GameObject image16;
    public GameObject image17;
    public GameObject image18;
    public GameObject image19;
    public GameObject image20;

    // Use this for initialization
    void Start () {
        // Runs before the image toggle below so that a freshly rolled Tip is used. In tutorial
        // mode the call does nothing and Tip keeps its Inspector value.
        RandomTip();

        // Start only touches image1, which is shown when Tip is 1 and hidden otherwise. Images 2
        // to 20 keep their scene active state until SetTip runs.
        if (Tip == 1)
        {
            if (image1 != null) { image1.SetActive(true); }
        }
        else { if (image1 != null) { image1.SetActive(false); } }

    }

    /// <summary>
    /// Redraws the tutorial page for the current Tip. It sets every image, not just the new one, so
    /// the page left behind is hidden whichever direction the player moved. For 21, and for any
    /// value outside 1–20, all images end hidden. For a Tip outside 1–21 no string matches, so the
    /// text stays as it was.
    /// </summary>
    public void SetTip () {
        if (Tip == 1)
        {
            if (image1 != null) {image1.SetActive(true);}
        }
        else { if (image1 != null) { image1.SetActive(false);} }

        if (Tip == 2)
        {
            if (image2 != null) { image2.SetActive(true); }
        }
        else { if (image2 != null) { image2.SetActive(false); } }

        if (Tip == 3)
        {
            if (image3 != null) { image3.SetActive(true); }
        }
        else { if (image3 != null) { image3.SetActive(false); } }

        if (Tip == 4)
        {
            if (image4 != null) { image4.SetActive(true); }
        }
        else { if (image4 != null) { image4.SetActive(false); } }

        if (Tip == 5)
        {
            if (image5 != null) { image5.SetActive(true); }
        }
        else { if (image5 != null) { image5.SetActive(false); } }

        if (Tip == 6)
        {
            if (image6 != null) { image6.SetActive(true); }
        }
        else { if (image6 != null) { image6.SetActive(false); } }

        if (Tip == 7)
        {
            if (image7 != null) { image7.SetActive(true); }
        }
        else { if (image7 != null) { image7.SetActive(false); } }

        if (Tip == 8)
        {
            if (image8 != null) { image8.SetActive(true); }
        }
        else { if (image8 != null) { image8.SetActive(false); } }

        if (Tip == 9)
        {
            if (image9 != null) { image9.SetActive(true); }
        }
        else { if (image9 != null) { image9.SetActive(false); } }

        if (Tip == 10)
        {
            if (image10 != null) { image10.SetActive(true); }
        }
        else { if (image10 != null) { image10.SetActive(false); } }

        if (Tip == 11)
        {
            if (image11 != null) { image11.SetActive(true); }
        }
        else { if (image11 != null) { image11.SetActive(false); } }

        if (Tip == 12)
        {
            if (image12 != null) { image12.SetActive(true); }
        }
        else { if (image12 != null) { image12.SetActive(false); } }

        if (Tip == 13)
        {
            if (image13 != null) { image13.SetActive(true); }
        }
        else { if (image13 != null) { image13.SetActive(false); } }

        if (Tip == 14)
        {
            if (image14 != null) { image14.SetActive(true); }
        }
        else { if (image14 != null) { image14.SetActive(false); } }

        if (Tip == 15)
        {
            if (image15 != null) { image15.SetActive(true); }
        }
        else { if (image15 != null) { image15.SetActive(false); } }

        if (Tip == 16)
        {
            if (image16 != null) { image16.SetActive(true); }
        }
        else { if (image16 != null) { image16.SetActive(false); } }

        if (Tip == 17)
        {
            if (image17 != null) { image17.SetActive(true); }
        }
        else { if (image17 != null) { image17.SetActive(false); } }

        if (Tip == 18)
        {
            if (image18 != null) { image18.SetActive(true); }
        }
        else { if (image18 != null) { image18.SetActive(false); } }

        if (Tip == 19)
        {
            if (image19 != null) { image19.SetActive(true); }
        }
        else { if (image19 != null) { image19.SetActive(false); } }

        if (Tip == 20)
        {
            if (image20 != null) { image20.SetActive(true); }
        }
        else { if (image20 != null) { image20.SetActive(false); } }


        // At most one of these conditions is true, since each compares Tip with a different
        // number. Every line looks up the UI Text component on this GameObject again, so that
        // component must be present.
        if (Tip == 1) { GetComponent<Text>().text = "1- controls: you can see the default layout for controllers. you may also use the mouse/keyboard keys to achieve the same control."; }
        if (Tip == 2) { GetComponent<Text>().text = "2- stats: your player stats are loaded when you start the game. Every time you start a battle, your battle number increases by 1. When you restart the game or quit a battle from the menu, your stats are added to your running totals."; }
        if (Tip == 3) { GetComponent<Text>().text = "3- Selecting: These three ships will start your local empire. hold Left mouse or (LB on controller) to select your units. you will see a green outline around them and all actions available to them will be shown with the menu buttons that appear."; }
        if (Tip == 4) { GetComponent<Text>().text = "4- dismiss: hold right mouse or (RB on controller) to deselect your units.be careful not to dismiss your units early. if you dismiss them, actions will not be visible with the menu."; }
        if (Tip == 5) { GetComponent<Text>().text = "5- Moving: Now its time to move around the battlefield. you can use the (WASD keys/ edge pans with the mouse/ use the left stick on controller) to start moving your view in any direction"; }
        if (Tip == 6) { GetComponent<Text>().text = "6- camera: you can also rotate the camera by using the middle mouse button/right stick on controller. another tip is to zoom in and out with the mouse wheel. moving to new locations can be key to victory."; }
        if (Tip == 7) { GetComponent<Text>().text = "7- Terraforming: changing planets is very important to your survival. pilot your ships very close to the planet to start Terraforming. PLanets will start as magma, and be be changed into ten different planet-wide biomes."; }
        if (Tip == 8) { GetComponent<Text>().text = "8- terraforming: You will see your terraformer ship will begin to attack once it is within range of the planet.  THese biomes are said to mimic the home planets of each race when they were formed in the galaxy."; }
        if (Tip == 9) { GetComponent<Text>().text = "9- terraforming heals planets: you will continue to terraform until the planet reaches maximum health. Once the planet terraforming is complete, you will see the terraformer stop. You will then be allowed to deploy factories."; }
        if (Tip == 10) { GetComponent<Text>().text = "10- factories and factories: If you are too far from a planet, or the planet is not the right type, you will not be able to deploy factories."; }
        if (Tip == 11) { GetComponent<Text>().text = "11- terraforming range: WHen your factory is close enough to a planet it will say ready. Press the (T key/ A button on controller) to deploy your selected factory."; }
        if (Tip == 12) { GetComponent<Text>().text = "12- deploying: After deploying your factory, it will not move and will remain in orbit around the planet. It can now build ships and more advanced factories!"; }
        if (Tip == 13) { GetComponent<Text>().text = "13- buidling ships: With your factory selected, you will see the available actions in the menu. Press the buttons (A,B,X on controller) to create ships."; }
        if (Tip == 14) { GetComponent<Text>().text = "14- building factories: you can also create more factories. once you have a large amount or resources, press the button (Y) to create a factory ship from a selected factory."; }
        if (Tip == 15) { GetComponent<Text>().text = "15- resources: Each time you deploy a factory, you are given one resource generator of the same type. you must defend these, and they grow stronger with time." ; }
        if (Tip == 16) { GetComponent<Text>().text = "16- utility ships: these ships have a range of defensive technology.satellites buff shields perfect for defense. level 2 utility factories can creat cloaking as well as starstations." ; }
        if (Tip == 17) { GetComponent<Text>().text = "17- fighting: (hold middle mouse/ hold right stick down) to send your ships fighting! friendly ships will be outlined in green. enemy ships are in red. Build defensive ships, and create higher levels of factories!"; }
        if (Tip == 18) { GetComponent<Text>().text = "18- three weapon types: combat ships have 3 types of weapons, and you can tell which type by the icon next to their health bar. (Metal) weapons destroy sonic ships. (Sonic) weapons destroy heat ships. (heat) weapons destroy metal ships."; }
        if (Tip == 19) { GetComponent<Text>().text = "19- Level types: level 1 ships are weak, level 2 ships are stronger, and level 3 ships are the ultimate! build more factories to build next level units."; }
        if (Tip == 20) { GetComponent<Text>().text = "20- tips: explore the system. track your enemies to their base! build more advanced factories! Remember, (hold middle mouse/ hold right stick down) to send your ships fighting!"; }
        // The last page, 21, has text but no image, so reaching it leaves all twenty pictures
        // hidden.
        if (Tip == 21) { GetComponent<Text>().text = "21- that's it! you can always bring up these tips from the main menu in game."; }


    }

    /// <summary>
    /// Steps back one tutorial page, but only in tutorial mode. At page 1 Tip stays 1 and the same
    /// page is redrawn.
    /// </summary>
    public void PeviousTip() {
        if (showTutorials)
        {
            // This is only a lower-bound check, so a Tip of 0 or below is not raised. SetTip then
            // hides every image and leaves the text as it was.
            if (Tip > 1) { Tip--; }
            SetTip();
        }
    }

    /// <summary>
    /// Steps forward one page in tutorial mode and stops at 21: from 20 it goes to 21, and from 21
    /// it stays at 21 and just redraws. A Tip below 1 rises by one per call, so 0 reaches page 1
    /// after one call.
    /// </summary>
    public void NextTip()
    {
        if (showTutorials)
        {
            if (Tip < 21) { Tip++; }
            SetTip();
        }
    }

    /// <summary>
    /// Rolls a random hint, but only when tutorials are off. It writes Tip and the text directly
    /// without calling SetTip, so it shows or hides no image itself.
    /// </summary>
    public void RandomTip()
    {
        if (!showTutorials)
        {           
            // Random.Range with int arguments excludes the upper bound, so this yields 1 to 10,
            // matching the ten hints below.
            Tip = Random.Range(1, 11);
            if (Tip == 1) { GetComponent<Text>().text = "Fire ships can do burn damage, but are easily destroyed by sonic ships."; }
            if (Tip == 2) { GetComponent<Text>().text = "sonic ships deal extra damage to fire ships and fire fast, but are destroyed by metal weapons easily."; }
            if (Tip == 3) { GetComponent<Text>().text = "Even though metal ships shoot do great damage to sonic ships, they are melted away by fire ships."; }
            if (Tip == 4) { GetComponent<Text>().text = "combat units use the resource mass, while support units use the resource energy."; }
            if (Tip == 5) { GetComponent<Text>().text = "bring up the pause menu to slow time and look at battle stats."; }
            if (Tip == 6) { GetComponent<Text>().text = "once you shoot a planet with a terraform ray, it will be okay to build there! "; }
            if (Tip == 7) { GetComponent<Text>().text = "if you start to get killed by bigger ships, build the next level factory from the factory build menu!"; }
            if (Tip == 8) { GetComponent<Text>().text = "build the third combat factory to create the ultimate units!"; }
            if (Tip == 9) { GetComponent<Text>().text = "build the utility factories to build defensive units like the satellite and starstation!"; }
            if (Tip == 10) { GetComponent<Text>().text = "Press the button to unpack the ship near the planet when it says ready."; }
        }
    }

    /// <summary>
    /// These setters jump straight to a page and redraw it. Unlike PeviousTip and NextTip they do
    /// not check showTutorials, so they change the page in either mode. Being public and
    /// parameterless, they can be wired to a UI Button's OnClick in the Inspector.
    /// </summary>
    public void Tip1() { Tip = 1; SetTip(); }
    public void Tip2() { Tip = 2; SetTip(); }
    public void Tip3() { Tip = 3; SetTip(); }
    public void Tip4() { Tip = 4; SetTip(); }
    public void Tip5() { Tip = 5; SetTip(); }
    public void Tip6() { Tip = 6; SetTip(); }
    public void Tip7() { Tip = 7; SetTip(); }
    public void Tip8() { Tip = 8; SetTip(); }
    public void Tip9() { Tip = 9; SetTip(); }
    public void Tip10() { Tip = 10; SetTip(); }
    public void Tip11() { Tip = 11; SetTip(); }
    public void Tip12() { Tip = 12; SetTip(); }
    public void Tip13() { Tip = 13; SetTip(); }
    public void Tip14() { Tip = 14; SetTip(); }
    public void Tip15() { Tip = 15; SetTip(); }
    public void Tip16() { Tip = 16; SetTip(); }
    public void Tip17() { Tip = 17; SetTip(); }
    public void Tip18() { Tip = 18; SetTip(); }
    public void Tip19() { Tip = 19; SetTip(); }
    public void Tip20() { Tip = 20; SetTip(); }
    public void Tip21() { Tip = 21; SetTip(); }

}
