// The start: plays Unity's part for one small scene. It builds the objects the scene holds, sets their
// Inspector fields, runs about five seconds of 60 fps frames with key 2 pressed once, and prints what
// the game's own scripts computed.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Make(string tag, Vector3 position)
    {
        var g = new GameObject { tag = tag };
        g.transform.position = position;
        return g;
    }

    static void Main()
    {
        Host.Reset();

        // Camera rig for player 1, with the team's pool and stats beside it.
        GameObject camera = Make("MainCamera", new Vector3(0, 500, -500));
        camera.AddComponent<Camera>();
        var rig = camera.AddComponent<S_Camera_Joysticks>();
        rig.Player1 = true;
        rig._MinX = rig._MinZ = -5000;
        rig._MaxX = rig._MaxZ = 5000;
        rig._ZoomMin = 100;
        rig._ZoomMax = 2000;
        camera.AddComponent<S_Team1Resources>();

        // Holders that collect floating texts, effects and built ships.
        Make("Text", Vector3.zero);
        Make("Effects", Vector3.zero);
        GameObject spawner = Make("Spawner", Vector3.zero);

        GameObject clock = Make("Untagged", Vector3.zero);
        var timer = clock.AddComponent<S_TimerMatch>();
        timer.timerText = clock.AddComponent<Text>();

        // A fighter prefab for the factory's second build option.
        GameObject fighter = Host.Prefab("Fighter");
        fighter.AddComponent<SphereCollider>().radius = 5;
        fighter.AddComponent<S_ShipLife>();

        // A selected Team1 factory with its spawn point.
        GameObject factory = Make("Team1", new Vector3(200, 0, 0));
        var factoryLife = factory.AddComponent<S_ShipLife>();
        factoryLife.Building = true;
        factoryLife.Selected = true;
        factory.AddComponent<S_CrudePopulationControl>();
        GameObject location = Make("Untagged", new Vector3(200, 0, 60));
        location.transform.parent = factory.transform;
        var keys = factory.AddComponent<S_NewFactoryKeys>();
        keys.FactoryLocation = location;
        keys.BuildOption02 = fighter;

        // A Team1 mass extractor.
        GameObject extractor = Make("Team1", new Vector3(-200, 0, 0));
        var mass = extractor.AddComponent<S_Extracter>();
        mass.Mat = true;
        mass.Rate = 1;

        // A Team3 enemy ship and a Team1 bullet flying at it.
        GameObject enemy = Make("Team3", new Vector3(0, 0, 1000));
        enemy.AddComponent<SphereCollider>().radius = 10;
        var enemyLife = enemy.AddComponent<S_ShipLife>();
        GameObject bullet = Make("Team1", new Vector3(0, 0, 800));
        bullet.AddComponent<SphereCollider>().isTrigger = true;
        var shot = bullet.AddComponent<S_Bullet>();
        shot.speed = 100;
        shot.Team = 1;

        for (int frame = 0; frame < 300; frame++)
        {
            if (frame == 60) Host.Press(KeyCode.Alpha2);
            if (frame == 61) Host.Release(KeyCode.Alpha2);
            Host.Step(1 / 60f);
        }

        Console.WriteLine("Mass: " + S_Team1Resources.MaterialsCount);
        Console.WriteLine("Energy: " + S_Team1Resources.GasCount);
        Console.WriteLine("Ships built: " + S_Team1Resources.ShipsBuilt);
        Console.WriteLine("Fighters under Spawner: " + spawner.transform.childCount);
        Console.WriteLine("Enemy shield: " + enemyLife.Shield + ", life: " + enemyLife.Life);
        Console.WriteLine("Match time: " + timer.timerText.text);
    }
}
