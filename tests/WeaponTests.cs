/*
 * Builds bullets, bombers, terraform rays and stars beside ships and planets, steps the host clock
 * and checks the resulting damage, healing, movement and lifetime. Bullet, Ray, Bomber, Shot and
 * Planet each assemble one piece from a tagged object, a body and its behaviour. Pieces within one
 * test sit hundreds of units apart so they cannot reach each other.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Bullets, bombers, terraform rays and stars.
public class WeaponTests : GameTest
{
    /// <summary>
    /// Team is assigned before the optional action, which then sets weapon flags or speed.
    /// </summary>
    static S_Bullet Bullet(string tag, float x, float z, int team, System.Action<S_Bullet> set = null)
    {
        GameObject g = Make(tag, x, 0, z);
        Body(g, 1, trigger: true);
        return Add<S_Bullet>(g, b => { b.Team = team; set?.Invoke(b); });
    }

    [Fact]
    public void BulletHitsAnEnemyShieldAndCountsTeam1Damage()
    {
        GameObject text = Make("Text");
        S_ShipLife enemy = Ship("Team3");
        // At z=-1.5 the bullet already overlaps the enemy at the origin, so one 1/60 s step makes
        // the hit.
        S_Bullet bullet = Bullet("Team1", 0, -1.5f, 1);
        Host.Step(1 / 60f);

        Assert.Equal(75, enemy.Shield);
        Assert.Equal(100, enemy.Life);
        Assert.Equal(25, S_Team1Resources.DamageDone);
        Assert.Equal("-25", text.transform.GetChild(0).GetComponent<TextMesh>().text);
        // Unity's overloaded == reports a destroyed object as null, which is how these tests check
        // removal.
        Assert.True(bullet == null);
    }

    [Fact]
    public void BulletFliesForwardAndIsGoneAfterSixSeconds()
    {
        S_Bullet bullet = Bullet("Team1", 0, 0, 1, b => b.speed = 10);
        // Turning 90° about y points forward along +x, so at speed 10 the bullet reaches x=10 in
        // one second.
        bullet.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Run(1);
        Near(new Vector3(10, 0, 0), bullet.transform.position, 1e-2f);
        // The bullet is still alive at 5.9 s and gone by 6.1 s.
        Host.Run(4.9f);
        Assert.True(bullet != null);
        Host.Run(0.2f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void BulletTakesLifeByWeaponAndArmourOnceTheShieldIsDown()
    {
        S_ShipLife Bare(float x, System.Action<S_ShipLife> armour) =>
            Ship("Team3", x, 0, s => { s.Shield = 0; s.Armor = 20; armour(s); });
        // All three start with no shield and Armor 20: sonic armour against a metal bullet drops
        // to 30 (a 70 hit), metal against metal to 98 (a 2 hit), and a heat bullet takes a
        // metal-armoured ship from 90 to 14.
        S_ShipLife strong = Bare(0, s => s.SonicArmor = true), weak = Bare(100, s => s.MetalArmor = true);
        S_ShipLife burning = Bare(200, s => { s.MetalArmor = true; s.Life = 90; });
        Bullet("Untagged", 0, -1.5f, 1, b => b.MetalWeapon = true);
        Bullet("Untagged", 100, -1.5f, 1, b => b.MetalWeapon = true);
        Bullet("Untagged", 200, -1.5f, 1, b => b.HeatWeapon = true);
        Host.Step(1 / 60f);

        Assert.Equal(30, strong.Life, 1e-4f);
        Assert.Equal(98, weak.Life, 1e-4f);
        Assert.Equal(14, burning.Life, 1e-4f);
        Assert.Contains("-70", Texts());
        Assert.Contains("-2", Texts());
    }

    [Fact]
    public void BulletSparesItsOwnTeamUntaggedShipsAndTriggers()
    {
        S_ShipLife own = Ship("Team1");
        S_ShipLife untagged = Ship("Untagged", 100);
        // A Team3 object whose body is a trigger shows that trigger bodies are not hit, just like
        // own-team and untagged ships.
        GameObject ghost = Make("Team3", 200);
        Body(ghost, 1, trigger: true);
        var ghostLife = Add<S_ShipLife>(ghost);
        S_Bullet[] bullets = { Bullet("Team1", 0, -1.5f, 1), Bullet("Team1", 100, -1.5f, 1), Bullet("Team1", 200, -1.5f, 1) };
        Host.Step(1 / 60f);

        Assert.Equal(100, own.Shield);
        Assert.Equal(100, untagged.Shield);
        Assert.Equal(100, ghostLife.Shield);
        Assert.All(bullets, b => Assert.True(b != null));
    }

    [Fact]
    public void WeaponDestroyerRemovesEnemyShotsThatLackIt()
    {
        Bullet("Team1", 0, 0, 1, b => b.DestroyOtherWeapons = true);
        S_Bullet enemy = Bullet("Team3", 1.5f, 0, 3);
        S_Bullet armoured = Bullet("Team3", -1.5f, 0, 3, b => b.DestroyOtherWeapons = true);
        S_Bullet friendly = Bullet("Team1", 0, 1.5f, 1);
        Host.Step(1 / 60f);

        Assert.True(enemy == null);
        Assert.True(armoured != null);
        Assert.True(friendly != null);
    }

    // A bomber of team 2 with its range trigger and muzzle, firing fire_type.
    static (S_Bomber bomber, S_ShipLife life) Bomber(GameObject shot, float x = 0, bool findPlanet = false)
    {
        // The trigger of size 100 is the firing range, and the muzzle child at the same x is where
        // shots leave.
        GameObject g = Make("Team2", x);
        Body(g, 100, trigger: true);
        var life = Add<S_ShipLife>(g, s => s.Race = 3);
        GameObject muzzle = Make(x: x, parent: g);
        var bomber = Add<S_Bomber>(g, b => { b.fire_type = shot; b.projectile_position = muzzle; b.fireRate = 1; b.findPlanet = findPlanet; });
        return (bomber, life);
    }

    static GameObject Shot<T>() where T : MonoBehaviour, new()
    {
        // Copies of this 'Finish'-tagged prefab are what Tagged counts as fired shots.
        GameObject shot = Host.Prefab("Shot");
        shot.tag = "Finish";
        Body(shot, 1, trigger: true);
        Add<T>(shot);
        return shot;
    }

    [Fact]
    public void BomberFiresAtAnEnemyShipInRangeEachCycleAndStays()
    {
        var (bomber, _) = Bomber(Shot<S_Bullet>());
        GameObject enemy = Ship("Team3", 0, 50).gameObject;
        // This Team2 ship at x=30 is also in range but is never the target: the one shot carries
        // team 2 and aims along +z at the enemy at z=50.
        Ship("Team2", 30);
        Host.Run(1.2f);

        GameObject first = Assert.Single(Tagged("Finish"));
        Assert.Equal(2, first.GetComponent<S_Bullet>().Team);
        Vector3 aim = first.transform.rotation * Vector3.forward;
        Near(new Vector3(0, 0, 1), aim, 0.05f);
        Assert.True(enemy != null);

        Host.Run(1);
        Assert.Equal(2, Tagged("Finish").Length);
        Assert.True(bomber != null);
    }

    [Fact]
    public void BomberLeavesItsOwnTeamAlone()
    {
        Bomber(Shot<S_Bullet>());
        Ship("Team2", 0, 50);
        Host.Run(1.5f);
        Assert.Empty(Tagged("Finish"));
    }

    [Fact]
    public void TerraformerShootsOtherRacesAndDamagedPlanetsOfItsOwnRace()
    {
        GameObject ray = Shot<S_TerraRay>();
        // Each bomber sees only the planet 50 units ahead of it: race 1 at full health draws fire,
        // race 3 at full health does not, and race 3 at 50 does.
        Bomber(ray, 0, true);
        Bomber(ray, 1000, true);
        Bomber(ray, 2000, true);
        Planet(100, 1, 0, 50);
        Planet(100, 3, 1000, 50);
        Planet(50, 3, 2000, 50);
        Host.Run(1.2f);

        GameObject[] rays = Tagged("Finish");
        Assert.Equal(new[] { 0f, 2000f }, rays.Select(r => r.transform.position.x).OrderBy(x => x));
        Assert.All(rays, r => Assert.Equal(3, r.GetComponent<S_TerraRay>().Race));
        Assert.All(rays, r => Assert.Equal(2, r.GetComponent<S_TerraRay>().Team));
    }

    static GOL_PlanetLifeShader Planet(float health, int race = 2, float x = 0, float z = 0)
    {
        GameObject p = Make("Planet", x, 0, z);
        Body(p, 5);
        return Add<GOL_PlanetLifeShader>(p, g => { g.randomMaterial = false; g.blendMaterial = false; g.Race = race; g.currentHealth = health; });
    }

    static S_TerraRay Ray(int race, float damage, int team = 0)
    {
        // The ray starts at z=-5, already overlapping a Planet at the origin.
        GameObject g = Make(z: -5);
        Body(g, 1, trigger: true);
        return Add<S_TerraRay>(g, r => { r.Race = race; r.Damage = damage; r.Team = team; });
    }

    [Fact]
    public void TerraRayDamagesOtherRacesAndHealsAndClaimsItsOwn()
    {
        GOL_PlanetLifeShader planet = Planet(50);
        var station = Add<S_ShipLife>(planet.gameObject);
        S_TerraRay hit = Ray(3, 5);
        Host.Step(1 / 60f);
        // A race 3 ray on the race 2 planet does 5 damage, taking it from 50 to 45.01, and is
        // destroyed.
        Assert.Equal(45.01f, planet.currentHealth, 1e-4f);
        Assert.Contains("-5", Texts());
        Assert.True(hit == null);

        // A same-race ray heals by 5, to 50.02, and hands the planet's life component to its team
        // 4.
        Ray(2, 5, 4);
        Host.Step(1 / 60f);
        Assert.Equal(50.02f, planet.currentHealth, 1e-4f);
        Assert.Equal(4, station.Team);
        Assert.Contains("+5", Texts());
    }

    [Fact]
    public void TerraRayLeavesAPlanetAtOnePercentOfItsMax()
    {
        GOL_PlanetLifeShader planet = Planet(0.5f);
        Ray(3, 5);
        Host.Step(1 / 60f);
        // At 0.5 health the 5-point hit changes nothing.
        Assert.Equal(0.5f, planet.currentHealth);
    }

    [Fact]
    public void TerraRayFliesGrowsItsDamageAndIsGoneAfterSixSeconds()
    {
        S_TerraRay ray = Ray(1, 0.01f);
        for (int i = 0; i < 10; i++) Host.Step(0.1f);
        // Ten 0.1 s steps raise Damage from 0.01 to 6.01 and carry the ray 5 units to the origin.
        Assert.Equal(6.01f, ray.Damage, 1e-4f);
        Near(new Vector3(0, 0, 0), ray.transform.position, 1e-3f);
        Host.Run(5.1f, 0.1f);
        Assert.True(ray == null);
    }

    [Fact]
    public void StarBurnsShieldThenLifeEveryInterval()
    {
        GameObject star = Make();
        Body(star, 50, trigger: true);
        Add<S_ShipLife>(star);
        Add<S_StarDamage>(star, s => { s.Damage = 10; s.Team = 1; });
        S_ShipLife ship = Ship("Team3", 20);
        Host.Run(0.4f);
        // A 10-damage star takes 9.5 off the shield within 0.4 s.
        Assert.Equal(90.5f, ship.Shield, 1e-4f);
        Assert.Contains("-9.5", Texts());

        ship.Shield = 0;
        // With the shield at 0, the next 9.5 comes off life.
        Host.Run(0.35f);
        Assert.Equal(90.5f, ship.Life, 1e-4f);
        Assert.Equal(0, ship.Shield);
    }

    [Fact]
    public void GravitatingStarPullsOtherTeamsAndLifelessStarsGoUnlessInAMenu()
    {
        GameObject star = Make();
        Body(star, 50, trigger: true);
        Add<S_ShipLife>(star);
        Add<S_StarDamage>(star, s => { s.Damage = 0; s.gravitate = true; s.speed = 0.5f; });
        S_ShipLife enemy = Ship("Team3", 20), own = Ship("Team1", -20);
        GameObject menu = Make("Menu");
        // This star has no life component; it survives while the 'Menu' object exists and is gone
        // 0.1 s after that object is destroyed.
        GameObject bare = Make(x: 500);
        Add<S_StarDamage>(bare);
        Host.Run(0.4f);
        // The pull takes the Team3 ship from x=20 to 10 in 0.4 s, while the Team1 ship stays put.
        Assert.Equal(10, enemy.transform.position.x, 1e-4f);
        Assert.Equal(-20, own.transform.position.x);
        Assert.True(bare != null);

        Object.Destroy(menu);
        Host.Run(0.1f);
        Assert.True(bare == null);
    }
}
