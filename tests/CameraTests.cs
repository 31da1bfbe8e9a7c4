/*
 * Drives the camera rig, the selection capsule and the mouse look with fed input: each test builds
 * objects, sets the scripts' fields, sets the pointer, axes, keys and buttons, steps the clock by
 * fixed amounts and checks position, yaw, radius or selection against numbers traced from those
 * steps. Rig gives every rig ±1000 bounds and a 100 to 900 zoom range, so tests differ only in
 * which player a rig answers to and the input fed.
 */
using UnityEngine;
using Xunit;

// The camera rig, the selection capsule and the mouse look.
public class CameraTests : GameTest
{
    static S_Camera_Joysticks Rig(GameObject g, bool player1, bool player2 = false) => Add<S_Camera_Joysticks>(g, c =>
    {
        c.Player1 = player1; c.Player2 = player2; c.TopDown = true; c._RotateSpeed = 1;
        c._MinX = c._MinZ = -1000; c._MaxX = c._MaxZ = 1000; c._ZoomMin = 100; c._ZoomMax = 900;
    });

    [Fact]
    public void CameraMovesWithItsPlayersAxesAndKeysAndPansAtTheEdgeWhileAButtonIsHeld()
    {
        GameObject one = Make(y: 500), two = Make(y: 500);
        Rig(one, true);
        Rig(two, false, true);
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.SetAxis("Horizontal_1", 1);
        // Horizontal_1 at 1 for 0.1 s moves only the Player1 rig, by 100 in x.
        Host.Step(0.1f);
        Near(new Vector3(100, 500, 0), one.transform.position);
        Near(new Vector3(0, 500, 0), two.transform.position);

        Host.SetAxis("Horizontal_1", 0);
        // W and the up arrow held for 0.1 s add 0.2 in z to each rig, far less than the axis move.
        Host.Press(KeyCode.W);
        Host.Press(KeyCode.UpArrow);
        Host.Step(0.1f);
        Near(new Vector3(100, 500, 0.2f), one.transform.position);
        Near(new Vector3(0, 500, 0.2f), two.transform.position);
        Host.Release(KeyCode.W);
        Host.Release(KeyCode.UpArrow);

        Host.SetMousePosition(new Vector3(10, 540, 0));
        Host.Step(0.1f);
        Near(new Vector3(100, 500, 0.2f), one.transform.position);
        // At x 10 the pointer pans nothing until mouse button 0 is held; then one 0.1 s step pans
        // 0.2 toward negative x.
        Host.PressMouse(0);
        Host.Step(0.1f);
        Near(new Vector3(99.8f, 500, 0.2f), one.transform.position);
    }

    [Fact]
    public void CameraUndoesAMoveThatLeavesTheBounds()
    {
        // Starting 0.1 inside the corner, each 0.2 key move or full-axis move would pass 1000, so
        // all three are undone and the rig ends where it began.
        GameObject cam = Make(x: 999.9f, y: 500, z: 999.9f);
        Rig(cam, true);
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.Press(KeyCode.D);
        Host.Step(0.1f);
        Host.Release(KeyCode.D);
        Host.Press(KeyCode.W);
        Host.Step(0.1f);
        Host.Release(KeyCode.W);
        Host.SetAxis("Horizontal_1", 1);
        Host.Step(0.1f);
        Near(new Vector3(999.9f, 500, 999.9f), cam.transform.position);
    }

    [Fact]
    public void CameraZoomsWithinItsRange()
    {
        GameObject cam = Make(y: 500), low = Make(y: 100);
        var rig = Rig(cam, true);
        Rig(low, true);
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.SetAxis("Mouse ScrollWheel", 1);
        Host.Step(0.1f);
        Assert.True(cam.transform.position.y < 500);
        Assert.Equal(100, low.transform.position.y);

        Host.SetAxis("Mouse ScrollWheel", 0);
        cam.transform.position = new Vector3(0, 500, 0);
        // The plus key drops 30 in 0.1 s (500 to 470), one ZoomIn call drops 300 (470 to 170), and
        // ZoomOut at the 900 ceiling leaves the height as it is.
        Host.Press(KeyCode.Plus);
        Host.Step(0.1f);
        Assert.Equal(470, cam.transform.position.y, 1e-3f);
        rig.ZoomIn();
        Assert.Equal(170, cam.transform.position.y, 1e-3f);
        cam.transform.position = new Vector3(0, 900, 0);
        rig.ZoomOut();
        Assert.Equal(900, cam.transform.position.y);
    }

    [Fact]
    public void CameraTurnsWithTheMiddleMouseTheAxesAndTheButtons()
    {
        GameObject cam = Make(y: 500);
        var rig = Rig(cam, true);
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.Step(0.1f);
        // With the middle button down, moving the pointer 100 pixels right of where the earlier
        // step saw it turns 10 degrees of yaw.
        Host.PressMouse(2);
        Host.SetMousePosition(new Vector3(1060, 540, 0));
        Host.Step(0.1f);
        Assert.Equal(10, Yaw(cam.transform), 1e-3f);

        Host.ReleaseMouse(2);
        // This axis at -1 for 0.1 s turns back 0.5 degrees; RotateRight and RotateLeft each turn 9
        // in one call and cancel out.
        Host.SetAxis("6th axis_1", -1);
        Host.Step(0.1f);
        Assert.Equal(9.5f, Yaw(cam.transform), 1e-3f);
        Host.SetAxis("6th axis_1", 0);
        rig.RotateRight();
        Assert.Equal(18.5f, Yaw(cam.transform), 1e-3f);
        rig.RotateLeft();
        Assert.Equal(9.5f, Yaw(cam.transform), 1e-3f);
    }

    [Fact]
    public void ThirdAxisJumpsAboveATeamObjectAndNothingMovesWhilePaused()
    {
        GameObject cam = Make(y: 500);
        var rig = Rig(cam, true);
        // From a Team1 object at (50, 0, 60) the jump lands at (50, 1000, -40): over its x, at
        // height 1000 and 100 back in z.
        Make("Team1", 50, 0, 60);
        Host.SetMousePosition(new Vector3(960, 540, 0));
        Host.SetAxis("3rd_axis_1", 1);
        Host.Step(0.1f);
        Near(new Vector3(50, 1000, -40), cam.transform.position);

        Host.SetAxis("3rd_axis_1", 0);
        // With a Paused object present, no axis input, turn or zoom changes the rig.
        Make("Paused");
        Host.SetAxis("Horizontal_1", 1);
        Host.Step(0.1f);
        rig.RotateRight();
        rig.ZoomIn();
        Near(new Vector3(50, 1000, -40), cam.transform.position);
        Assert.Equal(0, Yaw(cam.transform), 1e-3f);
    }

    // A Player1 camera with the selection capsule in front of it, as the scene holds them.
    static (GameObject selector, CapsuleCollider capsule) Selector()
    {
        GameObject cam = Make("MainCamera", z: -100);
        Add<Camera>(cam);
        Add<S_Camera_Joysticks>(cam, c => { c.Player1 = true; c._MinZ = -1000; c._MaxZ = 1000; });
        GameObject selector = Make("Player", parent: cam);
        var capsule = Add<CapsuleCollider>(selector, c => c.isTrigger = true);
        Add<S_PlayerCameraSelector>(selector, s => { s.Team = 1; s.SinglePlayer = true; s.offset = 100; });
        Host.SetMousePosition(new Vector3(960, 540, 0));
        return (selector, capsule);
    }

    [Fact]
    public void SelectorFollowsTheMouseGrowsWhileHeldAndSelectsOwnAndUnclaimedShips()
    {
        var (selector, capsule) = Selector();
        S_ShipLife own = MenuShip("Team1", 20), enemy = MenuShip("Team3", 0, 20);
        S_ShipLife free = Ship("Untagged", -20);
        Host.Step(1 / 60f);
        Near(Vector3.zero, selector.transform.position);
        Assert.Equal(50, capsule.radius);
        Assert.False(own.Selected);

        Host.Press(KeyCode.Q);
        // One 1/60 s frame with Q held grows the radius from 50 to 59.5 and selects the overlapped
        // ships.
        Host.Step(1 / 60f);
        Assert.Equal(59.5f, capsule.radius, 1e-4f);
        Assert.True(own.Selected);
        Assert.Equal(2, own.gameObject.layer);
        Assert.True(own.ActiveCircle.activeSelf && own.ActiveMenuLeft.activeSelf);
        Assert.Contains("Selected", Texts());
        // The untagged ship is claimed for team 1 and retagged, while the Team3 ship stays
        // unselected.
        Assert.True(free.Selected);
        Assert.Equal(1, free.Team);
        Assert.Equal("Team1", free.tag);
        Assert.False(enemy.Selected);

        Host.Release(KeyCode.Q);
        Host.Step(1 / 60f);
        Assert.Equal(50, capsule.radius);
    }

    [Fact]
    public void SelectedBuildingThatLeavesTheSelectorIsDeselected()
    {
        Selector();
        S_ShipLife building = MenuShip("Team1", 20, 0, s => s.Building = true), ship = MenuShip("Team1", -20);
        Host.Press(KeyCode.Q);
        Host.Step(1 / 60f);
        Host.Release(KeyCode.Q);
        Host.Step(1 / 60f);
        Assert.True(building.Selected && ship.Selected);

        // Moved 500 away, outside the capsule, only the building is deselected, back on layer 0
        // with its circle and menus hidden.
        building.transform.position = new Vector3(500, 0, 0);
        ship.transform.position = new Vector3(-500, 0, 0);
        Host.Step(1 / 60f);
        Assert.False(building.Selected);
        Assert.Equal(0, building.gameObject.layer);
        Assert.False(building.ActiveCircle.activeSelf || building.ActiveMenuLeft.activeSelf || building.ActiveMenuRight.activeSelf);
        Assert.True(ship.Selected);
    }

    [Fact]
    public void MouseLookTurnsOnlyWhileTheMiddleButtonIsHeld()
    {
        GameObject look = Make();
        Add<S_Mouse>(look);
        // Mouse X alone turns nothing; held with the middle button, 1 for 0.1 s gives -2 degrees
        // of yaw.
        Host.SetAxis("Mouse X", 1);
        Host.Step(0.1f);
        Assert.Equal(0, Yaw(look.transform), 1e-4f);
        Host.PressMouse(2);
        Host.Step(0.1f);
        Assert.Equal(-2, Yaw(look.transform), 1e-3f);
        Host.SetAxis("Mouse X", 0);
        Host.SetAxis("Mouse Y", 1);
        Host.Step(0.1f);
        Assert.True((look.transform.rotation * Vector3.forward).y < -0.03f);
    }
}
