/*
 * Gives each support station one fire cycle and checks what S_ShipLife then applies to ships in
 * its trigger: flags, stat changes and floating text, for same-team ships only.
 */
using UnityEngine;
using Xunit;

// Cloakers, healers and satellites: same-team solid ships in their trigger get an effect that
// S_ShipLife then carries out.
public class SupportTests : GameTest
{
    /// <summary>
    /// Builds a station on the given team tag with a trigger of size 30 and fireRate 1, so a 1.2 s
    /// run covers one cycle and ships at x=±10 sit inside.
    /// </summary>
    static void Station<T>(string tag) where T : MonoBehaviour, new()
    {
        GameObject g = Make(tag);
        Body(g, 30, trigger: true);
        Add<S_ShipLife>(g);
        Add<T>(g, s => SetField(s, "fireRate", 1f));
    }

    [Fact]
    public void CloakerCloaksItsTeamAndTheShipUncloaksLater()
    {
        Station<S_Cloaking>("Team1");
        S_ShipLife ship = Ship("Team1", 10), enemy = Ship("Team3", -10);
        Host.Run(1.2f);
        Assert.True(ship.cloaked);
        Assert.False(enemy.cloaked);
        Assert.Equal("!Cloaked!", ship.transform.GetChild(0).GetComponent<TextMesh>().text);

        // At x=500 the ship is out of the trigger, so the cloak lapses within 3 s.
        ship.transform.position = new Vector3(500, 0, 0);
        Host.Run(3);
        Assert.False(ship.cloaked);
        Assert.Contains("!Visible!", Texts());
    }

    [Fact]
    public void HealerStartsRegenerationThatHealsEachSecond()
    {
        Station<S_Healer>("Team1");
        S_ShipLife ship = Ship("Team1", 10, 0, s => s.Life = 50), enemy = Ship("Team3", -10, 0, s => s.Life = 50);
        Host.Run(1.2f);
        Assert.True(ship.RegenLife);
        // One tick of 100/15 lands in the first cycle, taking life from 50 to about 56.67, while
        // the enemy stays at 50.
        Assert.Equal(50 + 100 / 15f, ship.Life, 1e-3f);
        Assert.Contains("+RegenStart+", Texts());
        Assert.Equal(50, enemy.Life);

        Host.Run(1);
        Assert.Equal(50 + 200 / 15f, ship.Life, 1e-3f);
    }

    [Fact]
    public void SatelliteStartsAShieldBoostThatTicksEachHalfSecond()
    {
        Station<S_Satellite>("Team2");
        S_ShipLife ship = Ship("Team2", 10, 0, s => s.Shield = 50);
        Host.Run(1.2f);
        Assert.True(ship.BoostShield);
        Assert.Equal(50 + 100 / 30f, ship.Shield, 1e-3f);
        Assert.Contains("!Satellite!", Texts());

        Host.Run(0.5f);
        // The ticks shrink: 100/30 ≈ 3.33 first, then 100/45 ≈ 2.22 half a second later, about
        // 55.56 in all.
        Assert.Equal(50 + 100 / 30f + 100 / 45f, ship.Shield, 1e-3f);
    }
}
