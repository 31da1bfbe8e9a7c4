/*
 * Each test builds ships from S_ShipLife, adding S_ShipEngines and ten race models where needed,
 * then runs the Host loop with keys or the mouse. It checks selection, menus, timers, the static
 * team counters and movement. Engines builds the moving ships, and the mouse test relies on a
 * camera at z -100 and the mouse at screen centre, so the click lands on the ship at the origin.
 * Movement results come from fixed 0.1 s steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Ship life, engines, colour and scale.
public class ShipTests : GameTest
{
    [Fact]
    public void ClickSelectsAShipAndShowsItsTeamsMenuAndEDeselectsIt()
    {
        GameObject cam = Make("MainCamera", z: -100);
        Add<Camera>(cam);
        S_ShipLife ship = MenuShip("Team1"), other = MenuShip("Team2", 300);
        // At screen centre, the click ray from the camera at z -100 hits the ship at the origin,
        // not the one at x 300.
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.Step(1 / 60f);
        Assert.False(ship.Selected);

        Host.PressMouse(0);
        Host.Step(1 / 60f);
        Host.ReleaseMouse(0);
        Assert.True(ship.Selected);
        Assert.False(other.Selected);
        // Selection puts the ship on layer 2, shows the circle and the Team1 left menu, and adds
        // "Selected" text. Pressing E undoes all of this and puts the ship back on layer 0.
        Assert.Equal(2, ship.gameObject.layer);
        Assert.True(ship.ActiveCircle.activeSelf && ship.ActiveMenuLeft.activeSelf);
        Assert.False(ship.ActiveMenuRight.activeSelf);
        Assert.Contains("Selected", Texts());

        Host.Press("e");
        Host.Step(1 / 60f);
        Assert.False(ship.Selected);
        Assert.Equal(0, ship.gameObject.layer);
        Assert.False(ship.ActiveCircle.activeSelf || ship.ActiveMenuLeft.activeSelf);
    }

    [Fact]
    public void Team2ShipShowsTheRightMenuAndPDeselectsIt()
    {
        S_ShipLife ship = MenuShip("Team2", 0, 0, s => s.Selected = true);
        Host.Step(1 / 60f);
        // A selected Team2 ship shows the right menu, and pressing P deselects it.
        Assert.True(ship.ActiveMenuRight.activeSelf);
        Assert.False(ship.ActiveMenuLeft.activeSelf);
        Host.Press("p");
        Host.Step(1 / 60f);
        Assert.False(ship.Selected);
        Assert.False(ship.ActiveMenuRight.activeSelf);
    }

    [Fact]
    public void StartSetsTeamRaceEffectsCirclesAndBuiltCounters()
    {
        S_ShipLife enemy = MenuShip("Team3", 0, 0, s => s.Race = 9);
        S_ShipLife mother = Ship("Team2", 0, 0, s => s.Race = 5);
        GameObject childGo = Make(parent: mother.gameObject);
        var child = Add<S_ShipLife>(childGo);
        S_ShipLife random = Ship("Untagged", 0, 0, s => s.RandomTeam = true);
        S_ShipLife glowing = Ship("Team1", 0, 0, s => s.Race = 7);
        Host.Step(1 / 60f);

        // The Team3 ship gets team 3, armor 52.5 and a red circle.
        Assert.Equal(3, enemy.Team);
        Assert.Equal(52.5f, enemy.Armor);
        Assert.True(enemy.ActiveCircle.activeSelf);
        Assert.Equal(Color.red, enemy.ActiveCircle.GetComponent<SpriteRenderer>().color);
        // A child with no setup of its own takes its parent's team, race and tag.
        Assert.Equal((2, 5, "Team2"), (child.Team, child.Race, child.tag));
        Assert.InRange(random.Team, 3, 4);
        Assert.Equal("Team" + random.Team, random.tag);
        // The race 7 ship gains one child object.
        Assert.Equal(1, glowing.transform.childCount);
        Assert.Equal(1, S_Team1Resources.ShipsBuilt);
        Assert.Equal(random.Team == 3 || random.Team == 4 ? 2 : 1, S_Team1Resources.EnemiesBuilt);

        for (int race = 1; race <= 10; race++)
        {
            // The methods Race1 to Race10 each set Race to their number.
            typeof(S_ShipLife).GetMethod("Race" + race).Invoke(glowing, null);
            Assert.Equal(race, glowing.Race);
        }
    }

    [Fact]
    public void TimersUnfreezeUncloakAndBurnOverTime()
    {
        S_ShipLife ship = Ship("Team3", 0, 0, s => { s.unfreezeTimer = 1.5f; s.cloaked = true; s.unCloakTimer = 1.5f; s.Life = 90; s.StartBurning = true; });
        GameObject muzzle = Make(parent: ship.gameObject);
        var weapon = Add<S_Bomber>(ship.gameObject, b => { b.projectile_position = muzzle; b.enabled = false; });
        var engines = Add<S_ShipEngines>(ship.gameObject, e => { e.modelAnimators = new GameObject[0]; e.enabled = false; });
        // After 0.4 s the weapon and engines are still off and the ship is still cloaked. By 0.6 s
        // both are back on, the cloak is off and "!Visible!" text has appeared.
        Host.Run(0.4f);
        Assert.False(weapon.enabled || engines.enabled);
        Assert.True(ship.cloaked);

        Host.Run(0.2f);
        Assert.True(weapon.enabled && engines.enabled);
        Assert.False(ship.cloaked);
        Assert.Contains("!Visible!", Texts());

        Host.Run(0.5f);
        // Burning takes 90 to 84, and the damage is added to DamageDone. After a new ignition, 84
        // drops to 78.4. Each loss is one fifteenth of the life at the time.
        Assert.Equal(84, ship.Life, 1e-3f);
        Assert.Equal(90 - ship.Life, S_Team1Resources.DamageDone, 1e-3f);
        Assert.Contains("-Burning-", Texts());

        // One ignition burns once; a later one burns once more.
        Host.Run(2);
        Assert.Equal(84, ship.Life, 1e-3f);
        ship.StartBurning = true;
        Host.Run(3);
        Assert.Equal(78.4f, ship.Life, 1e-3f);
    }

    [Fact]
    public void DeleteRemovesASelectedUnitButNotABuildingAndDeathCounts()
    {
        GameObject effect = Host.Prefab("Boom");
        effect.tag = "Finish";
        Make("Effects");
        S_ShipLife unit = Ship("Team1", 0, 0, s => { s.Selected = true; s.DeathEffect = effect; });
        S_ShipLife building = Ship("Team1", 50, 0, s => { s.Selected = true; s.Building = true; });
        S_ShipLife enemy = Ship("Team3", 100, 0, s => s.DeathEffect = effect);
        Host.Step(1 / 60f);
        // Delete is pressed and released before the step, yet the step still removes the selected
        // unit. The building, although selected, stays.
        Host.Press(KeyCode.Delete);
        Host.Release(KeyCode.Delete);
        enemy.Life = 0;
        Host.Step(1 / 60f);

        Assert.True(unit == null);
        Assert.True(building != null);
        Assert.True(enemy == null);
        // The enemy at zero life is destroyed too. Each death adds 1 to its counter, and both
        // effects end up under the Effects object.
        Assert.Equal(1, S_Team1Resources.ShipsDestroyed);
        Assert.Equal(1, S_Team1Resources.EnemiesDestroyed);
        Assert.Equal(2, GameObject.FindWithTag("Effects").transform.childCount);
    }

    // A ship with engines and a model for each race, facing +z.
    static (S_ShipEngines engines, S_ShipLife life, GameObject[] models) Engines(string tag, float x = 0, System.Action<S_ShipLife> set = null)
    {
        // The ten models are hidden children of the ship, each with an Animator. The race model is
        // switched on by the engines.
        S_ShipLife life = Ship(tag, x, 0, set);
        GameObject[] models = Enumerable.Range(0, 10).Select(i => Hidden(life.gameObject)).ToArray();
        foreach (GameObject model in models) Add<Animator>(model);
        var engines = Add<S_ShipEngines>(life.gameObject, e => e.modelAnimators = models);
        return (engines, life, models);
    }

    [Fact]
    public void SelectedShipHeadsForTheSelectorAtCruiseSpeedWithItsRaceModelOn()
    {
        GameObject marker = Make("Player", z: 1000);
        var (engines, _, models) = Engines("Team1", 0, s => s.Selected = true);
        Host.Step(0.1f);
        // The Player-tagged object becomes endMarker and the race 1 model is shown. The ship has
        // not moved on the first frame.
        Assert.Same(marker.transform, engines.endMarker);
        Assert.True(models[0].activeSelf);
        Assert.False(models[1].activeSelf);
        Assert.Equal(0, engines.transform.position.z, 1e-4f);

        Host.Press(KeyCode.Q);
        Host.Step(0.1f);
        Host.Release(KeyCode.Q);
        Host.Run(1, 0.1f);
        // After pressing Q and 1.1 s of 0.1 s steps, the ship ends at z 22.
        Near(new Vector3(0, 0, 22), engines.transform.position, 1e-3f);
    }

    [Fact]
    public void ShipTurnsToItsPointStopsNearItWarpsFarAwayAndChasesEnemiesInRange()
    {
        var (near, _, _) = Engines("Team1");
        var (far, _, models) = Engines("Team1", 100);
        var (chaser, _, _) = Engines("Team1", 200);
        var (turner, _, _) = Engines("Team1", -200);
        Body(chaser.gameObject, 100, trigger: true);
        Ship("Team3", 200, 80);
        Host.Step(0.1f);
        near.movePosition = new Vector3(0, 0, 40);
        far.movePosition = new Vector3(100, 0, 5000);
        turner.movePosition = new Vector3(800, 0, 0);
        Host.Step(0.1f);

        // A point 40 ahead is close enough that the ship stays put. A point 5000 ahead moves the
        // ship 102 in one 0.1 s frame and sets the Animator's Warp bool.
        Near(Vector3.zero, near.transform.position);
        Near(new Vector3(100, 0, 102), far.transform.position, 1e-2f);
        Assert.True(models[0].GetComponent<Animator>().GetBool("Warp"));
        // The chaser's 100-radius trigger reaches the enemy at z 80, and it moves to z 20.
        Near(new Vector3(200, 0, 20), chaser.transform.position, 1e-2f);
        // With its point straight to the side, the turner's yaw is between 30 and 40 degrees after
        // one frame.
        Assert.InRange(Yaw(turner.transform), 30, 40);
    }

    [Fact]
    public void ShipOfAnotherTagPicksATeamTarget()
    {
        Make("Team1", z: 1000);
        var (ship, _, _) = Engines("Untagged");
        Host.Run(1);
        // An untagged ship heads for the Team1 object at z 1000 and moves more than 50 in 1 s.
        Assert.True(ship.transform.position.z > 50);
    }

    [Fact]
    public void Race10TeleportsHomeOnXOrWhenLowAtMostEvery20Seconds()
    {
        var (engines, life, _) = Engines("Team1", 0, s => s.Race = 10);
        Host.Step(0.1f);
        life.Life = 20;
        engines.transform.position = new Vector3(500, 0, 0);
        Host.Step(0.1f);
        // At life 20, a race 10 ship at x 500 is sent back to the origin and "!Teleport!" text
        // appears.
        Near(Vector3.zero, engines.transform.position);
        Assert.Contains("!Teleport!", Texts());

        engines.transform.position = new Vector3(500, 0, 0);
        Host.Run(1, 0.1f);
        // Low life does not send it back again within the next second, but pressing X does so at
        // once.
        Assert.True(engines.transform.position.x > 400);
        Host.Press(KeyCode.X);
        Host.Step(0.1f);
        Near(Vector3.zero, engines.transform.position);
    }

    [Fact]
    public void ShipColorWaitsForARaceAndTakesItsMaterial()
    {
        Material[] materials = Materials(4);
        S_ShipLife ship = Ship("Untagged", 0, 0, s => s.Race = 0);
        var renderer = Add<MeshRenderer>(ship.gameObject);
        Add<S_ShipColor>(ship.gameObject, c => c.myMaterials = materials);
        Host.Run(0.1f);
        // At race 0 the renderer gets no material. Once Race is set to 3, it gets materials[2].
        Assert.Null(renderer.sharedMaterial);
        ship.Race = 3;
        Host.Step(1 / 60f);
        Assert.Same(materials[2], renderer.sharedMaterial);
    }

    [Fact]
    public void RandomScaleScalesTheObjectAndMaxLifeByOneFactor()
    {
        // The object is kept inactive until both components are set up, and activation then
        // applies the scale.
        GameObject g = Hidden();
        g.transform.localScale = new Vector3(2, 4, 6);
        var life = Add<S_ShipLife>(g);
        var scale = Add<S_RandomizeScale>(g, s => { s.minScale = 0.5f; s.maxScale = 1.5f; });
        g.SetActive(true);

        // The factor lies between 0.5 and 1.5. It scales (2, 4, 6) on each axis, and MaxLife
        // becomes 100 × factor.
        float factor = scale.growthRange;
        Assert.InRange(factor, 0.5f, 1.5f);
        Near(new Vector3(2 * factor, 4 * factor, 6 * factor), g.transform.localScale);
        Assert.Equal(100 * factor, life.MaxLife, 1e-3f);
    }
}
