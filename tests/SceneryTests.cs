/*
 * Checks the wheel controller, the random material and skybox pickers, the cylinders that join
 * points, and the cache in MaterialFactory. Each test builds objects, runs the Host loop and reads
 * back physics, renderer or material state. The wheel test compares a renderer's own material with
 * its sharedMaterial to show that per-frame values go only to the renderer's copy.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

// The wheel, materials, skybox, connecting cylinders and the post-processing material cache.
public class SceneryTests : GameTest
{
    [Fact]
    public void WheelSpinsWithTheArrowsAndShowsTheClampedMotionAmount()
    {
        GameObject wheel = Make();
        var body = Add<Rigidbody>(wheel);
        var shown = Add<MeshRenderer>(Make(), r => r.material = new Material(Shader.Find("Standard")));
        Add<ExampleWheelController>(wheel, w => { w.acceleration = 60; w.motionVectorRenderer = shown; });
        var bare = Add<Rigidbody>(Make());
        Add<ExampleWheelController>(bare.gameObject, w => w.acceleration = 60);
        int id = Shader.PropertyToID("_MotionAmount");

        Host.Press(KeyCode.UpArrow);
        for (int i = 0; i < 10; i++) Host.Step(1 / 60f);
        // Ten frames with acceleration 60 make 60 × 10/60 = 10, so the angular velocity about x is
        // -10. The motion amount is 0.1 on the renderer's copy, while the shared material stays at
        // 0. The wheel with no renderer spins all the same.
        Assert.Equal(-10, body.angularVelocity.x, 1e-3f);
        Assert.Equal(0.1f, shown.material.GetFloat(id), 1e-4f);
        Assert.Equal(0, shown.sharedMaterial.GetFloat(id));
        Assert.Equal(-10, bare.angularVelocity.x, 1e-3f);

        Host.Run(2);
        // After two more seconds the spin is -100 and the motion amount is held at 0.25. Down
        // arrow then drives the amount to the opposite end, -0.25.
        Assert.Equal(-100, body.angularVelocity.x, 1e-3f);
        Assert.Equal(0.25f, shown.material.GetFloat(id));

        Host.Release(KeyCode.UpArrow);
        Host.Press(KeyCode.DownArrow);
        Host.Run(4);
        Assert.Equal(-0.25f, shown.material.GetFloat(id));
    }

    [Fact]
    public void RandomMaterialAndSkyboxPickOneOfTheirs()
    {
        Material[] materials = Materials(3);
        var renderer = Add<MeshRenderer>(Make());
        Add<S_RandomMaterial>(renderer.gameObject, r => r.myMaterials = materials);
        Material sky = Materials(1)[0];
        RenderSettings.skybox = sky;
        Add<S_RandomSkybox>(Make());
        Host.Step(1 / 60f);
        Assert.Contains(renderer.sharedMaterial, materials);
        // With no list, the skybox picker leaves the current skybox alone. Once it is given a
        // list, it picks from that list.
        Assert.Same(sky, RenderSettings.skybox);

        Add<S_RandomSkybox>(Make(), s => s.myMaterials = materials);
        Host.Step(1 / 60f);
        Assert.Contains(RenderSettings.skybox, materials);
    }

    [Fact]
    public void CylindersRunFromEachPointToTheMainPoint()
    {
        GameObject holder = Make(), main = Make(), point = Make(x: 10);
        var mesh = new Mesh();
        Material line = Materials(1)[0];
        Add<S_ConnectPointsWithCylinder>(holder, c =>
        {
            c.mainPoint = main;
            c.points = new[] { point, null };
            c.cylinderMesh = mesh;
            c.lineMat = line;
        });
        Host.Step(1 / 60f);

        // There is one child per entry, including the null entry, and that child keeps a y scale
        // of 1.
        Assert.Equal(2, holder.transform.childCount);
        Transform ring = holder.transform.GetChild(0);
        Assert.Same(mesh, ring.GetChild(0).GetComponent<MeshFilter>().mesh);
        Assert.Same(line, ring.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial);
        Near(point.transform.position, ring.position);
        // For a distance of 10 the y scale is 5, and for 20 it is 10, half the distance in each
        // case. The up axis points from the point towards mainPoint, and both are updated on the
        // next frame after the point moves.
        Assert.Equal(5, ring.localScale.y, 1e-4f);
        Near(new Vector3(-1, 0, 0), ring.rotation * Vector3.up);
        Assert.Equal(1, holder.transform.GetChild(1).localScale.y);

        point.transform.position = new Vector3(0, 0, 20);
        Host.Step(1 / 60f);
        Near(point.transform.position, ring.position);
        Assert.Equal(10, ring.localScale.y, 1e-4f);
        Near(new Vector3(0, 0, -1), ring.rotation * Vector3.up);
    }

    [Fact]
    public void MaterialFactoryCachesOneMaterialPerShaderAndDisposesThem()
    {
        var factory = new MaterialFactory();
        Material color = factory.Get("Unlit/Color");
        // Get returns the same material for the same shader name, named "PostFX - " plus the last
        // part of the path and marked DontSave. An unknown shader throws on every call.
        Assert.Same(color, factory.Get("Unlit/Color"));
        Assert.Equal("PostFX - Color", color.name);
        Assert.Equal(HideFlags.DontSave, color.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Missing"));

        // Dispose destroys the cached materials, so after a step the old one compares as null and
        // Get builds a new one.
        factory.Dispose();
        Host.Step(1 / 60f);
        Assert.True(color == null);
        Assert.NotSame(color, factory.Get("Unlit/Color"));
    }
}
