/*
 * Each test sets up planets, rocks, Life holders, black holes or orbits with tags and colliders,
 * runs the Host loop, and checks materials, parenting, positions and destruction. Assert.Same on
 * sharedMaterial checks which asset a renderer was given. Reading renderer.material returns the
 * renderer's own copy, so colour blends can be checked on that copy while the assigned asset stays
 * unchanged. Timings are checked at both ends, as with the black hole that is still resting after
 * 1.5 s and ready after 1.8 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Planets, rocks, life holders, black holes and orbits.
public class PlanetTests : GameTest
{
    /// <summary>
    /// Builds a new opaque Standard material of the given colour, used as the two ends of a health
    /// blend.
    /// </summary>
    static Material Colored(float r, float g, float b) => new Material(Shader.Find("Standard")) { color = new Color(r, g, b, 1) };

    [Fact]
    public void PlanetPicksARaceRegrowsAndBlendsItsMaterialByHealth()
    {
        Material[] races = Materials(5);
        GameObject plain = Make("Planet");
        var plainRenderer = Add<MeshRenderer>(plain);
        // This planet has blending off and simply takes one race material. The second planet
        // blends between full and empty according to its health.
        var plainLife = Add<GOL_PlanetLifeShader>(plain, p => { p.myMaterials = races; p.blendMaterial = false; });
        Material full = Colored(1, 0, 0), empty = Colored(0, 0, 1);
        GameObject blended = Make("Planet");
        var renderer = Add<MeshRenderer>(blended);
        var life = Add<GOL_PlanetLifeShader>(blended, p => { p.myMaterials = races; p.material1 = full; p.material2 = empty; p.currentHealth = 50; });
        Host.Step(1 / 60f);

        Assert.InRange(plainLife.Race, 1, 5);
        Assert.Same(races[plainLife.Race - 1], plainRenderer.sharedMaterial);
        // A health of 50 grows to 50.01 in one frame.
        Assert.Equal(50.01f, life.currentHealth, 1e-4f);
        Assert.Same(full, renderer.sharedMaterial);
        // With health at 0.5001 of the maximum, red 0.5001 and blue 0.4999 are the blend of full
        // red and empty blue. This is written into the renderer's own copy: sharedMaterial is
        // still full, and full's blue stays 0.
        Assert.Equal(0.5001f, renderer.material.color.r, 1e-4f);
        Assert.Equal(0.4999f, renderer.material.color.b, 1e-4f);
        Assert.Equal(0, full.color.b);
    }

    [Fact]
    public void PlanetAtOnePercentTakesANewRaceAndRestartsAtTenPercent()
    {
        Material[] races = Materials(5);
        GameObject planet = Make("Planet");
        var renderer = Add<MeshRenderer>(planet);
        // The S_ShipLife starts at race 0, so the asserts below can show that the planet copies
        // its new race to it.
        var station = Add<S_ShipLife>(planet, s => s.Race = 0);
        var life = Add<GOL_PlanetLifeShader>(planet, p =>
        {
            p.myMaterials = races; p.material1 = races[0]; p.material2 = races[1]; p.randomMaterial = false; p.currentHealth = 1;
        });
        // One frame at health 1 sets health to 10 and picks a race from 1 to 5. It copies that
        // race to the S_ShipLife and uses races[race-1] for both material1 and the renderer.
        Host.Step(1 / 60f);

        Assert.Equal(10, life.currentHealth);
        Assert.InRange(life.Race, 1, 5);
        Assert.Equal(life.Race, station.Race);
        Assert.Same(races[life.Race - 1], life.material1);
        Assert.Same(races[life.Race - 1], renderer.sharedMaterial);
    }

    [Fact]
    public void LooseRockAttachesToWhatEntersAndStopsItsLifespan()
    {
        GameObject rock = Make();
        Body(rock, 1, trigger: true);
        Add<GOL_RocksChasePlayer>(rock);
        var span = Add<GOL_Lifespan>(rock, l => l.lifespan = 0.5f);
        // The rock's trigger has radius 1 and the ship's body has radius 1 at x 1.5, so the two
        // overlap on the first frame.
        GameObject ship = Make("Player", x: 1.5f);
        Body(ship);
        GameObject alone = Make(x: 100);
        Add<GOL_Lifespan>(alone, l => l.lifespan = 0.5f);
        Host.Step(1 / 60f);

        Assert.Same(ship.transform, rock.transform.parent);
        Near(ship.transform.position, rock.transform.position);
        // After the rock attaches to the ship, its lifespan is disabled. The lone object with the
        // same 0.5 s lifespan is destroyed within the next second, but the rock is not.
        Assert.False(span.enabled);

        // A second Player overlaps the rock, but the rock stays on the first ship.
        GameObject other = Make("Player", x: 1.5f, z: 1);
        Body(other);
        Host.Run(1);
        Assert.Same(ship.transform, rock.transform.parent);
        Assert.True(rock != null);
        Assert.True(alone == null);
    }

    [Fact]
    public void LifeRegainsHealthAndShieldAndShowsThem()
    {
        GameObject canvas = Hidden(), healthBar = Make(), shieldBar = Make(), healthText = Make(), shieldText = Make();
        Slider healthSlider = Add<Slider>(healthBar), shieldSlider = Add<Slider>(shieldBar);
        TextMesh healthShown = Add<TextMesh>(healthText), shieldShown = Add<TextMesh>(shieldText);
        var life = Add<Life>(Make(), l =>
        {
            l.team = 2; l.health = 50; l.cur_health = 20; l.shield = 50; l.cur_shield = 40;
            l.healthCanvas = canvas; l.healthSlider = healthBar; l.shieldSlider = shieldBar;
            l.health_text = healthText; l.shield_text = shieldText;
        });
        // Over 1.05 s health goes from 20 to 30 and shield from 40 to 41. The sliders show
        // percentages: 30 of 50 is 60 and 41 of 50 is 82.
        Host.Run(1.05f);

        Assert.Equal(30, life.cur_health);
        Assert.Equal(41, life.cur_shield);
        Assert.Equal(60, healthSlider.value, 1e-4f);
        Assert.Equal(82, shieldSlider.value, 1e-4f);
        Assert.True(canvas.activeSelf);
        Assert.Equal("Health: 30", healthShown.text);
        Assert.Equal("Shield: 41", shieldShown.text);

        // Two more seconds bring both values to their maximum of 50 and no higher.
        Host.Run(2);
        Assert.Equal(50, life.cur_health);
        Assert.Equal(50, life.cur_shield);
    }

    [Fact]
    public void LifeAtZeroDetachesItsChildLivesSpawnsOneDeathEffectAndIsDestroyed()
    {
        GameObject effect = Host.Prefab("Death");
        // The effect is tagged Finish so that the objects it spawns can be counted with Tagged.
        effect.tag = "Finish";
        GameObject holder = Make();
        var life = Add<Life>(holder, l => { l.DeathEffect = effect; l.regenHealth = false; l.regenShield = false; });
        GameObject child = Make(x: 5, parent: holder);
        Add<Life>(child, l => { l.regenHealth = false; l.regenShield = false; });
        // This frame runs both Start methods before health is set to zero.
        Host.Step(1 / 60f);

        life.cur_health = 0;
        // Two frames: one in which the holder dies, and one in which the pending Destroy has taken
        // effect. The child Life survives, unparented, and exactly one object tagged Finish is
        // left.
        Host.Step(1 / 60f);
        Host.Step(1 / 60f);
        Assert.True(holder == null);
        Assert.True(child != null);
        Assert.Null(child.transform.parent);
        Assert.Single(Tagged("Finish"));
    }

    [Fact]
    public void LifeTagsRespawnTeamsRandomizesTeamsAndShowsTheMenuBelow300()
    {
        GameObject enemy = Make("Respawn"), player = Make("Respawn");
        Add<Life>(enemy, l => l.team = 600);
        Add<Life>(player, l => l.team = 400);
        var random = Add<Life>(Make(), l => l.randomizeTeam = true);
        GameObject menu = Make(), ownMenu = Make();
        Add<Life>(Make(), l => { l.team = 2; l.health = 1000; l.cur_health = 200; l.showMenuOnLowHealth = true; l.Menu_Panel = menu; });
        Add<Life>(Make(), l => { l.team = 1; l.health = 1000; l.cur_health = 200; l.showMenuOnLowHealth = true; l.Menu_Panel = ownMenu; });
        Host.Step(1 / 60f);

        // Team 600 gets the Enemy tag on layer 8, and team 400 gets Player on layer 0. A
        // randomized team falls between 3 and 999.
        Assert.Equal("Enemy", enemy.tag);
        Assert.Equal(8, enemy.layer);
        Assert.Equal("Player", player.tag);
        Assert.Equal(0, player.layer);
        Assert.InRange(random.team, 3, 999);
        // Both holders are at 200 of 1000 health. The team 2 menu is shown, but the team 1 menu is
        // not.
        Assert.True(menu.activeSelf);
        Assert.False(ownMenu.activeSelf);
    }

    [Fact]
    public void BlackHoleSendsShipsAndPlanetsToTheNearestOtherAndRestsTheFarEnd()
    {
        GameObject near = Make("Blackhole");
        // The holes sit at x 0, 1000 and -3000, each with a trigger of radius 10. The ship at x
        // 500 and the planet at -500 start outside all of them.
        Body(near, 10, trigger: true);
        Add<S_Blackhole>(near);
        GameObject far = Make("Blackhole", x: 1000);
        Body(far, 10, trigger: true);
        var farHole = Add<S_Blackhole>(far);
        GameObject farther = Make("Blackhole", x: -3000);
        Body(farther, 10, trigger: true);
        Add<S_Blackhole>(farther);
        GameObject ship = Make("Player", x: 500);
        Body(ship);
        GameObject anchor = Make(x: -500);
        GameObject planet = Make("Planet", x: -500, parent: anchor);
        Body(planet);
        Host.Run(0.2f);

        ship.transform.position = Vector3.zero;
        // Entering the hole at 0 sends the ship to x 1000, the nearest other hole; -3000 is
        // farther away. The far hole is still not ready after 1.5 s and is ready 0.3 s later,
        // while the ship stays where it landed.
        Host.Step(1 / 60f);
        Near(far.transform.position, ship.transform.position);
        Assert.False(farHole.ready);
        Host.Run(1.5f);
        Assert.False(farHole.ready);
        Host.Run(0.3f);
        Assert.True(farHole.ready);
        Near(far.transform.position, ship.transform.position);

        planet.transform.position = Vector3.zero;
        Host.Run(0.1f);
        Near(far.transform.position, planet.transform.position);
        // A planet sent through the hole lands at the far hole and loses its anchor parent.
        Assert.Null(planet.transform.parent);

        // With no other black hole left, one that is entered has nowhere to send it.
        Object.Destroy(far);
        Object.Destroy(farther);
        Host.Run(0.1f);
        GameObject enemy = Make("Enemy");
        Body(enemy);
        Host.Step(1 / 60f);
        // Once both other holes are destroyed, an enemy entering the remaining hole stays at the
        // origin.
        Near(Vector3.zero, enemy.transform.position);
    }

    [Fact]
    public void PlanetStartsAtARandomYawOutsideTheAvoidZone()
    {
        GameObject anchor = Make();
        GameObject planet = Make(parent: anchor);
        Add<S_PlanetLife>(planet, p => { p.AvoidRadius = 100; p.SpawnRange = 10; });
        Host.Step(1 / 60f);

        Vector3 heading = anchor.transform.rotation * Vector3.forward;
        // The anchor's heading is flat, and the planet's local facing equals that heading.
        Assert.Equal(0, heading.y, 1e-5f);
        Near(heading, planet.transform.localRotation * Vector3.forward);
        Vector3 offset = planet.transform.localPosition;
        // The planet's local x and z each lie between 100 and 110, that is, AvoidRadius 100 plus
        // up to SpawnRange 10.
        Assert.InRange(offset.x, 100, 110);
        Assert.InRange(offset.z, 100, 110);
        Near(anchor.transform.rotation * offset, planet.transform.position, 1e-2f);
    }

    [Fact]
    public void OrbitDrawsAClosedCircleAndGoesWithEitherPlanet()
    {
        GameObject sun = Make(), moon = Make(x: 30, z: 40);
        GameObject orbit = Make();
        Add<S_DrawPlanetOrbit>(orbit, o => { o.ParentPlanet = sun; o.MoonPlanet = moon; o.numSegments = 8; o.lineWidth = 4; });
        GameObject otherSun = Make(), otherOrbit = Make();
        Add<S_DrawPlanetOrbit>(otherOrbit, o => { o.ParentPlanet = otherSun; o.MoonPlanet = Make(x: 10); });
        Host.Step(1 / 60f);

        LineRenderer line = orbit.GetComponent<LineRenderer>();
        // The moon sits at (30, 0, 40), 50 from the sun. Eight segments give nine points: point 0
        // is at (50, 0, 0), point 2, a quarter turn on, is at (0, 0, 50), and point 8 lands on
        // point 0 to close the circle.
        Assert.Equal(9, line.positionCount);
        Assert.Equal(4, line.startWidth);
        Assert.Equal(4, line.endWidth);
        Assert.False(line.useWorldSpace);
        Near(new Vector3(50, 0, 0), line.GetPosition(0));
        Near(new Vector3(0, 0, 50), line.GetPosition(2));
        Near(line.GetPosition(0), line.GetPosition(8));

        // Destroying either the moon or the sun destroys the orbit object within two frames.
        Object.Destroy(moon);
        Object.Destroy(otherSun);
        Host.Step(1 / 60f);
        Host.Step(1 / 60f);
        Assert.True(orbit == null);
        Assert.True(otherOrbit == null);
    }
}
