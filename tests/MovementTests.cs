/*
 * Checks the player rigs' movement and camera handling by feeding axes, keys and mouse input
 * through the host and running frames. Movement builds testmovement with its cameras and HUD, Rig
 * builds the older playercameraswitch, and both read the Buildmanager in bm for mouse sensitivity,
 * resume and Gameover. Each assert pins a rate or an offset, so a change to speeds or camera
 * placement shows here.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class MovementTests : Scene
{
    [Fact]
    public void AxesMoveThePlayerAtWalkspeedAndTheMouseTurnsBodyAndCameraBySensitivity()
    {
        GameObject p = Player(Color.blue);
        testmovement m = Movement(p);
        Host.Step();
        Host.Axis("Vertical", 1);
        Host.Run(1f);
        // One second with Vertical at 1 carries the player 8 units along z, matching the velocity
        // of 8 that the Rigidbody is expected to hold.
        Assert.Equal(8f, p.transform.position.z, 1);
        Assert.Equal(new Vector3(0, 0, 8), p.GetComponent<Rigidbody>().velocity);
        Host.Axis("Vertical", 0);
        bm.mouseSensitivity = 3;
        Host.Axis("Mouse X", 1);
        Host.Run(0.1f);
        // With sensitivity 3 and Mouse X at 1, 0.1 s turns both body and camera 15 degrees about
        // y, and the cursor is locked.
        Assert.Equal(15f, p.transform.rotation.eulerAngles.y, 1);
        Assert.Equal(15f, Camera.main.transform.rotation.eulerAngles.y, 1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void LeftShiftRunsWhileTheRunBarLastsThenItRecharges()
    {
        testmovement m = Movement(Player(Color.blue));
        Host.Key(KeyCode.LeftShift, true);
        Host.Run(1f);
        Assert.Equal(600f, m.walkspeed);
        // One second of running leaves the bar at 0.8 and walkspeed raised from 400 to 600; at 0.2
        // a second the bar is empty after five seconds, so by 5.1 s run is 1 and walkspeed is back
        // at 400.
        Assert.Equal(0.8f, m.RunBar.fillAmount, 1);
        Host.Run(4.1f);
        Assert.Equal(1, m.run);
        Assert.Equal(400f, m.walkspeed);
        Host.Key(KeyCode.LeftShift, false);
        // Six seconds without shift are expected to clear run and leave runtimer between 0.5 and
        // 1.5.
        Host.Run(6f);
        Assert.Equal(0, m.run);
        Assert.InRange(m.runtimer, 0.5f, 1.5f);
    }

    [Fact]
    public void MenuKeysMapCameraAndLegsAndNoMovingWhileAMenuIsOpenOrTheGameIsOver()
    {
        GameObject p = Player(Color.blue);
        testmovement m = Movement(p);
        Host.Step();
        // With B held the build menu opens and the cursor unlocks; the final check that the player
        // is still at its blue start (1, 0, 0) covers this half second of Vertical too.
        Host.Key(KeyCode.B, true);
        Host.Step();
        Host.Axis("Vertical", 1);
        Host.Run(0.5f);
        Assert.True(m.BuildUI.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Host.Key(KeyCode.B, false);
        Host.Key(KeyCode.Escape, true);
        Host.Key(KeyCode.M, true);
        Host.Key(KeyCode.A, true);
        // Escape, M and A in 0.04 s: the escape menu is up, Cameraforplayer is off and the main
        // camera is at (0, 52, -5), which is mapcam's (0, 50, 0) raised by cameraHeight 2 and
        // pulled back by cameraDistance 5.
        Host.Run(0.04f);
        Assert.True(m.escUI.activeSelf);
        Assert.False(m.Cameraforplayer);
        Assert.Equal(new Vector3(0, 52, -5), Camera.main.transform.position);
        Assert.False(m.suitUI.activeSelf);
        Host.Run(4.96f);
        // After 5 s with A still held, the legs face 270 degrees.
        Assert.Equal(270f, m.legsRotate.rotation.eulerAngles.y, 0);
        m.BuildUI.SetActive(false);
        m.escUI.SetActive(false);
        // With both menus closed and onoff called, setting Gameover to 1 must still keep the
        // player at (1, 0, 0).
        m.onoff();
        bm.Gameover = 1;
        Host.Run(0.5f);
        Assert.Equal(new Vector3(1, 0, 0), p.transform.position);
    }

    [Fact]
    public void OlderRigMovesAndTurnsWithItsOwnKeys()
    {
        GameObject p = Player(Color.blue);
        playercameraswitch rig = Rig(p);
        rig.BuildUI = Off("build");
        rig.mapcam = Obj("mapcam", at: new Vector3(0, 50, 0)).transform;
        Host.Step();
        Host.Axis("Horizontal", 1);
        Host.Axis("Mouse X", 1);
        Host.Key(KeyCode.LeftShift, true);
        Host.Step();
        // In one frame the older rig reports walkspeed 500 with shift and turns 15 degrees for
        // Mouse X 1; without shift it drops to 300.
        Assert.Equal(500f, rig.walkspeed);
        Assert.Equal(15f, p.transform.rotation.eulerAngles.y, 1);
        Host.Key(KeyCode.LeftShift, false);
        Host.Key(KeyCode.B, true);
        Host.Key(KeyCode.M, true);
        Host.Run(0.04f);
        Assert.Equal(300f, rig.walkspeed);
        Assert.True(rig.BuildUI.activeSelf);
        // Its map view sits at (0, 55, -6) from mapcam (0, 50, 0), offsets of its own, and
        // Horizontal 1 gives a speed of 6.
        Assert.Equal(new Vector3(0, 55, -6), Camera.main.transform.position);
        Assert.Equal(6f, rig.GetComponent<Rigidbody>().velocity.magnitude, 1);
        // no physics step while the game is paused: the key is still read
        Time.timeScale = 0f;
        Host.Key(KeyCode.B, false);
        Host.Step();
        // B is released and pressed again at timeScale 0, and the build menu closes, so the toggle
        // runs on key presses alone.
        Host.Key(KeyCode.B, true);
        Host.Step();
        Assert.False(rig.BuildUI.activeSelf);
    }

    [Fact]
    public void CamLookCountsBPressesIntoResume()
    {
        GameObject cam = Obj("cam", parent: Player(Color.blue).transform);
        cam.AddComponent<CamLook>();
        // Each fresh press of B flips bm.resume between 1 and 0; the key is released in between so
        // that the second press counts as new.
        Host.SetLocalPlayer(cam);
        Host.Key(KeyCode.B, true);
        Host.Step();
        Assert.Equal(1, bm.resume);
        Host.Key(KeyCode.B, false);
        Host.Step();
        Host.Key(KeyCode.B, true);
        Host.Step();
        Assert.Equal(0, bm.resume);
    }

    [Fact]
    public void MapCameraPansZoomsWithinItsBoundsStopsOnEscapeAndTurnsOffOnU()
    {
        cameracontroller c = Obj("mapcam", at: new Vector3(0, 20, 0)).AddComponent<cameracontroller>();
        Host.Key(KeyCode.W, true);
        Host.Run(1f);
        // W moves the map camera 30 units a second along z.
        Assert.Equal(30f, c.transform.position.z, 3);
        Host.Key(KeyCode.W, false);
        Host.MousePosition(new Vector3(0, 540, 0));
        Host.Axis("Mouse ScrollWheel", 1);
        // With the mouse at (0, 540) and the wheel at 1, half a second zooms to within 0.01 of
        // (-15, 10, 30): height drops from 20 to 10 and x shifts by 15.
        Host.Run(0.5f);
        Vector3 at = c.transform.position;
        Assert.True(Vector3.Distance(new Vector3(-15, 10, 30), at) < 0.01f);
        Host.Key(KeyCode.Escape, true);
        // Holding Escape freezes the camera where it was.
        Host.Run(0.5f);
        Assert.Equal(at, c.transform.position);
        Host.Key(KeyCode.Escape, false);
        Host.Step();
        // A fresh Escape press together with U turns the controller off.
        Host.Key(KeyCode.Escape, true);
        Host.Key(KeyCode.U, true);
        Host.Step();
        Assert.False(c.enabled);
    }
}
