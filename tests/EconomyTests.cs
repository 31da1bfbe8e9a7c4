/*
 * Checks the economy scripts by their effect on the teams' static resource counters, the Spawner
 * holder's children and the shown texts. Factory builds a selected Race 4 factory whose five build
 * options share one prefab; Display builds a hidden camera whose resource script gets its texts
 * and cap set by field name, so each test can set the static pool before activating it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Extractors, factories, the population cap and the teams' resource displays.
public class EconomyTests : GameTest
{
    [Fact]
    public void ExtractorsPayTheirTeamsPoolAndGrowEachCycle()
    {
        var mass = Add<S_Extracter>(Make("Team1"), e => { e.Mat = true; e.Rate = 1; });
        var energy = Add<S_Extracter>(Make("Team2"), e => { e.Gas = true; e.Rate = 1; });
        var idle = Add<S_Extracter>(Make("Team3"), e => { e.Mat = true; e.Gas = true; e.Rate = 1; });
        // One cycle in the first 0.2 s pays each extractor's Rate into its tag's pool and raises
        // Rate by 1; the Team3 one, with both flags, pays nowhere yet still grows to 2.
        Host.Run(0.2f);
        Assert.Equal(1, S_Team1Resources.MaterialsCount);
        Assert.Equal(1, S_Team1Resources.MatGen);
        Assert.Equal(1, S_Team2Resources.GasCount);
        Assert.Equal(1, S_Team2Resources.GasGen);
        Assert.Equal(0, S_Team1Resources.GasCount + S_Team2Resources.MaterialsCount);
        Assert.Contains("+Mass 1", Texts());
        Assert.Contains("+Energy 1", Texts());
        Assert.Equal(2, idle.Rate);

        // By 2.3 s a second cycle has paid 2 more, so mass is 1 + 2 = 3 and Rate is 3.
        Host.Run(2.1f);
        Assert.Equal(3, S_Team1Resources.MaterialsCount);
        Assert.Equal(3, mass.Rate);
        Assert.Equal(3, energy.Rate);
    }

    // A selected factory with its spawn point, population control and build options, beside the
    // Text and Spawner holders that the build methods use.
    static (S_NewFactoryKeys keys, S_ShipLife life) Factory(string tag, GameObject prefab, int cap = 50)
    {
        // Made only when missing, so two factories in one test share these holders.
        if (GameObject.FindWithTag("Text") == null) Make("Text");
        if (GameObject.FindWithTag("Spawner") == null) Make("Spawner");
        GameObject factory = Make(tag);
        var life = Add<S_ShipLife>(factory, s => { s.Building = true; s.Selected = true; s.Race = 4; s.ActiveMenuLeft = Make(); });
        Add<S_CrudePopulationControl>(factory, p => p.TeamPopCap = cap);
        // The build test expects the new ship at this child's position, 30 along x from the
        // factory.
        GameObject location = Make(x: 30, parent: factory);
        var keys = Add<S_NewFactoryKeys>(factory, k =>
        {
            k.FactoryLocation = location;
            k.BuildOption01 = k.BuildOption02 = k.BuildOption03 = k.BuildOption04 = k.BuildOption05 = prefab;
        });
        return (keys, life);
    }

    static GameObject Fighter()
    {
        GameObject fighter = Host.Prefab("Fighter");
        // The copy built from this prefab ends with RandomTeam false and the factory's team, race
        // and tag.
        Add<S_ShipLife>(fighter, s => s.RandomTeam = true);
        return fighter;
    }

    [Fact]
    public void SelectedFactoryBuildsOnItsKeyAndSpendsMassAndEnergy()
    {
        S_Team1Resources.MaterialsCount = S_Team1Resources.GasCount = 1000;
        var (keys, _) = Factory("Team1", Fighter());
        Host.Step(1 / 60f);
        // Alpha2 on the selected factory costs 100 mass and 100 energy and puts one clone under
        // the Spawner.
        Host.Press(KeyCode.Alpha2);
        Host.Step(1 / 60f);

        Assert.Equal(900, S_Team1Resources.MaterialsCount);
        Assert.Equal(900, S_Team1Resources.GasCount);
        Assert.Contains("-100Mass used", Texts());
        Transform spawner = GameObject.FindWithTag("Spawner").transform;
        S_ShipLife built = Assert.IsType<S_ShipLife>(spawner.GetChild(0).GetComponent<S_ShipLife>());
        Assert.Equal(1, spawner.childCount);
        Assert.Equal((1, 4, "Team1", false), (built.Team, built.Race, built.tag, built.RandomTeam));
        Near(keys.FactoryLocation.transform.position, built.transform.position);
    }

    [Fact]
    public void FactoryBuildsOnlyWithResourcesUnderTheCapAndFromItsTeamsPool()
    {
        S_Team1Resources.MaterialsCount = 50;
        S_Team1Resources.GasCount = 1000;
        // The Team1 factory has 50 mass, under the 100 cost, and the Team2 one a cap of 1; neither
        // builds on the key or the direct call, and no pool changes.
        var (poor, _) = Factory("Team1", Fighter());
        S_Team2Resources.MaterialsCount = S_Team2Resources.GasCount = 1000;
        var (capped, _) = Factory("Team2", Fighter(), 1);
        Host.Step(1 / 60f);
        Host.Press(KeyCode.Alpha1);
        Host.Step(1 / 60f);
        poor.Build03Speeder();
        Assert.Equal(50, S_Team1Resources.MaterialsCount);
        Assert.Equal(1000, S_Team1Resources.GasCount);
        Assert.Equal(1000, S_Team2Resources.MaterialsCount);
        Assert.Equal(0, GameObject.FindWithTag("Spawner").transform.childCount);

        // Raising the cap lets the same factory build, paying 100 of each from Team2's pool.
        capped.GetComponent<S_CrudePopulationControl>().TeamPopCap = 50;
        capped.Build04Dreadnaught();
        Assert.Equal(900, S_Team2Resources.MaterialsCount);
        Assert.Equal(900, S_Team2Resources.GasCount);
        Assert.Equal(1, GameObject.FindWithTag("Spawner").transform.childCount);
    }

    [Fact]
    public void SupportBuildDeselectsTheFactoryAndOrbitBuildsStayUnderIt()
    {
        S_Team1Resources.MaterialsCount = S_Team1Resources.GasCount = 1000;
        var (keys, life) = Factory("Team1", Fighter());
        // With the orbit flag, Build01 parents the clone to the factory beside its location child,
        // giving 2 children, and not to the Spawner.
        keys.BuildOption01Orbit = true;
        Host.Step(1 / 60f);
        keys.Build01Carrier();
        Assert.Equal(2, keys.transform.childCount);
        Assert.Equal("Fighter(Clone)", keys.transform.GetChild(1).name);

        life.Selected = true;
        Host.Step(1 / 60f);
        // Build05 goes under the Spawner and deselects the factory; the two builds together take
        // 200 mass.
        keys.Build05Support();
        Assert.False(life.Selected);
        Assert.Equal(0, keys.gameObject.layer);
        Assert.False(life.ActiveMenuLeft.activeSelf);
        Assert.Equal(1, GameObject.FindWithTag("Spawner").transform.childCount);
        Assert.Equal(800, S_Team1Resources.MaterialsCount);
    }

    [Fact]
    public void UnitOverTheCapIsRemovedAndItsCountersUndone()
    {
        // Two Team1 objects plus the unit make 3 against a cap of 2, so the unit is destroyed
        // within one frame and the built and destroyed counters both end at 0.
        Make("Team1");
        Make("Team1");
        GameObject unit = Make("Team1");
        Add<S_ShipLife>(unit);
        Add<S_CrudePopulationControl>(unit, p => p.TeamPopCap = 2);
        Host.Step(1 / 60f);
        Assert.True(unit == null);
        Assert.Contains("Max Units Reached", Texts());
        Assert.Equal(0, S_Team1Resources.ShipsBuilt);
        Assert.Equal(0, S_Team1Resources.ShipsDestroyed);

        GameObject counter = Make("Team1");
        var pop = Add<S_CrudePopulationControl>(counter, p => { p.Team = 1; p.TeamPopCap = 10; });
        Host.Step(1 / 60f);
        // Dropping this cap to 1 and checking again counts 3 (the two plain objects and itself)
        // and adds a second text, yet this object stays.
        pop.TeamPopCap = 1;
        pop.CheckPop();
        Host.Step(1 / 60f);
        Assert.Equal(3, pop.TeamPop);
        Assert.Equal(2, Texts().Length);
        Assert.True(counter != null);
    }

    static (GameObject camera, Text mass, Text energy, Text pop) Display<T>(bool player1, bool player2, System.Action<T> set = null)
        where T : MonoBehaviour, new()
    {
        // The tests set the static counts and only then activate this camera, and expect the pool
        // reset to 1000 by then.
        GameObject camera = Hidden();
        Add<S_Camera_Joysticks>(camera, c => { c.Player1 = player1; c.Player2 = player2; });
        Text mass = Add<Text>(Make()), energy = Add<Text>(Make()), pop = Add<Text>(Make());
        Add<T>(camera, r =>
        {
            SetField(r, "MaterialsText", mass); SetField(r, "GasText", energy); SetField(r, "TeamPop", pop);
            SetField(r, "PopulationCap", 2);
            set?.Invoke(r);
        });
        return (camera, mass, energy, pop);
    }

    [Fact]
    public void Team1ResourcesResetThePoolAndShowTheStatsAndPopulation()
    {
        Text matGen = Add<Text>(Make()), time = Add<Text>(Make());
        GameObject clock = Make();
        Add<S_TimerMatch>(clock, t => t.timerText = Add<Text>(Make()));
        var (camera, mass, energy, pop) = Display<S_Team1Resources>(true, false, r => { r.MatGenText = matGen; r.TotalTimeText = time; r.TimerScript = clock; });
        // Mass 5 is reset to 1000 while MatGen 7 is shown as it is; 1.1 s of the match timer reads
        // 00:01.
        S_Team1Resources.MaterialsCount = 5;
        S_Team1Resources.MatGen = 7;
        camera.SetActive(true);
        Make("Team1");
        Host.Run(1.1f);
        Assert.Equal("Mass:1000", mass.text);
        Assert.Equal("Energy:1000", energy.text);
        Assert.Equal("7", matGen.text);
        Assert.Equal("00:01", time.text);
        // One Team1 object against a cap of 2 shows 1/2 in white; the second reaches 2/2 and turns
        // red.
        Assert.Equal("MaxUnits:1/2", pop.text);
        Assert.Equal(Color.white, pop.color);

        Make("Team1");
        Host.Step(1 / 60f);
        Assert.Equal("MaxUnits:2/2", pop.text);
        Assert.Equal(Color.red, pop.color);
    }

    [Fact]
    public void Team1ResourcesBesideACameraOfNeitherPlayerCountTeam3()
    {
        // A rig of neither player counts Team3 objects, so the Team1 one is left out.
        var (camera, _, _, pop) = Display<S_Team1Resources>(false, false);
        camera.SetActive(true);
        Make("Team3");
        Make("Team1");
        Host.Step(1 / 60f);
        Assert.Equal("MaxUnits:1/2", pop.text);
    }

    [Fact]
    public void Team2ResourcesResetTheirPoolAndCountTeam2()
    {
        var (camera, mass, energy, pop) = Display<S_Team2Resources>(false, true);
        S_Team2Resources.GasCount = 5;
        camera.SetActive(true);
        Make("Team2");
        Make("Team1");
        Host.Step(1 / 60f);
        Assert.Equal("Mass:1000", mass.text);
        Assert.Equal("Energy:1000", energy.text);
        Assert.Equal("MaxUnits:1/2", pop.text);
        Assert.Equal(0, S_Team1Resources.MaterialsCount);
    }

    [Fact]
    public void EndScreenShowsItsCountsSetTo500WhenEnabled()
    {
        Text mat = Add<Text>(Make()), gas = Add<Text>(Make());
        // The 7 set here is replaced by 500 once the end screen has run a frame.
        S_Team1EndScreen.MaterialsCount = 7;
        Add<S_Team1EndScreen>(Make(), e => { e.MaterialsText = mat; e.GasText = gas; });
        Host.Step(1 / 60f);
        Assert.Equal("Mat:500", mat.text);
        Assert.Equal("Gas:500", gas.text);
    }
}
