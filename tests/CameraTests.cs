/*
 * Checks the camera scripts while time runs. It covers the rig easing onto the player, the level's
 * overview intro that hands back control, the Z key cycling zoom levels, the overview camera and
 * target chosen by checkpoint, and pinch zoom. Most tests open scene 2 through Level and advance
 * time with Host.Run before asserting positions and orthographic sizes.
 */
using StandIn;
using UnityEngine;
using UnityStandardAssets._2D;
using UnityStandardAssets.Cameras;
using Xunit;

public class CameraTests : GameTest
{
    /// <summary>
    /// Compares x and y to two decimal places and ignores z.
    /// </summary>
    static void Near(float x, float y, Vector3 at)
    {
        Assert.Equal(x, at.x, 2);
        Assert.Equal(y, at.y, 2);
    }

    static OverviewCamera Level()
    {
        Open(2);
        return GameObject.Find("OverviewCamera").GetComponent<OverviewCamera>();
    }

    [Fact]
    public void TheRigClosesOnThePlayer()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(10, 5, 0);
        AutoCam rig = Add<AutoCam>();
        rig.transform.position = new Vector3(0, 0, -10);
        Host.Frame();
        // After one frame the rig has covered 6% of the gap to (10, 5): 0.6 of 10 and 0.3 of 5.
        Near(0.6f, 0.3f, rig.transform.position);
        Host.Run(4);
        Near(10, 5, rig.transform.position);
        Assert.Equal(-10f, rig.transform.position.z);
    }

    [Fact]
    public void TheIntroHandsBackControlThenZCyclesTheViews()
    {
        OverviewCamera view = Level();
        Transform player = GameObject.FindWithTag("Player").transform;
        Assert.False(player.GetComponent<PlatformerCharacter2D>().allowPlayerControls);
        Near(12, 0, view.cameraRig.transform.position);
        Host.Press(KeyCode.Z);
        Host.Run(1.5f);
        // Midway through the intro the size is between 8 and 9; by 3 s the rig rests at (6, 4)
        // with size 12, and control returns by 6 s.
        Assert.InRange(view.camera1.orthographicSize, 8, 9);
        Host.Run(1.5f);
        Near(6, 4, view.cameraRig.transform.position);
        Assert.Equal(12f, view.camera1.orthographicSize);
        Assert.False(view.view2);
        Host.Run(3);
        Assert.True(player.GetComponent<PlatformerCharacter2D>().allowPlayerControls);
        Assert.True(view.cameraRig.GetComponent<AutoCam>().enabled);
        Assert.NotNull(GameObject.Find("StarCanvas"));

        player.position = new Vector3(-2, 1, 0);
        // Each press of Z steps through the size and share pairs (15, 0.1), (12, 1) and (5, 0).
        // The target sits at the player plus share × (8, 3), on the line from (−2, 1) to the
        // overview point (6, 4); for example it is at (−1.2, 1.3) for a share of 0.1.
        float[] sizes = { 15, 12, 5 };
        float[] shares = { 0.1f, 1, 0 };
        for (int i = 0; i < 3; i++)
        {
            Host.Press(KeyCode.Z);
            Host.Frame();
            Assert.Equal(sizes[i], view.camera1.orthographicSize);
            Assert.Equal(shares[i], view.AlternateTargetScript.percentOverview);
            Near(-2 + 8 * shares[i], 1 + 3 * shares[i], view.AlternateTargetScript.transform.position);
        }
    }

    [Fact]
    public void TheRigFollowsTheCheckpointsAlternateTargetUntilSwitched()
    {
        OverviewCamera view = Level();
        Host.Run(6);
        // Checkpoint 2 is set before the changer is built, and with limits {1, 5} the test expects
        // the second camera and target B at (20, 10) to be chosen.
        SpawnPlayer.spawnPlayerInstance.checkpointNumber = 2;
        ChangeOverviewCamera change = null;
        Host.Build(() =>
        {
            change = Add<ChangeOverviewCamera>();
            change.AutoCamScript = view.cameraRig.GetComponent<AutoCam>();
            change.OverviewCameraScript = view;
            change.maxCPPerCamera = new[] { 1, 5 };
            change.overviewCameras = new[] { Add<Camera>(), Add<Camera>() };
            change.alternateTargets = new[] { new GameObject("A"), new GameObject("B") };
            foreach (GameObject target in change.alternateTargets)
            {
                target.AddComponent<AlternateCameraTarget>().percentOverview = 1;
                target.transform.position = new Vector3(target.name == "A" ? -20 : 20, 10, 0);
            }
        });
        Camera[] cameras = change.overviewCameras;
        Host.Run(4);
        Near(20, 10, view.cameraRig.transform.position);
        Assert.Same(cameras[1], view.camera2);
        Assert.False(cameras[0].enabled || cameras[1].enabled);

        // Turning cameras[1] on first shows that SwitchCamera(0) also turns the other camera off.
        cameras[1].enabled = true;
        change.SwitchCamera(0);
        Assert.True(cameras[0].enabled && !cameras[1].enabled);
        Assert.Same(change.alternateTargets[0].GetComponent<AlternateCameraTarget>(), view.AlternateTargetScript);
        Host.Run(4);
        Near(-20, 10, view.cameraRig.transform.position);
    }

    [Fact]
    public void APinchZoomsWithinTheNormalAndOverviewSizes()
    {
        OverviewCamera view = Level();
        Host.Run(6);
        view.camera2.orthographicSize = 40;
        // Each row holds the second finger's old x, its new x, the expected size and the expected
        // share. The first finger stays at the origin, so the gap is that x. Closing from 350 to
        // 100 zooms out to 30, a wide spread clamps at 2.5 with share 0, a full pinch clamps at
        // camera2's 40 with share 1, and the last row, over UI, changes nothing.
        float[,] pinches = { { 350, 100, 30, 0.5f }, { 0, 2000, 2.5f, 0 }, { 2000, 0, 40, 1 }, { 0, 2000, 40, 1 } };
        for (int i = 0; i < 4; i++)
        {
            Host.PointerOverUI = i == 3;
            Vector2 to = new Vector2(pinches[i, 1], 0);
            // deltaPosition is the new position minus the old one, so the touch reads as having
            // moved from the row's first x.
            Host.Touches(new Touch(), new Touch { position = to, deltaPosition = to - new Vector2(pinches[i, 0], 0) });
            Host.Frame();
            Assert.Equal(pinches[i, 2], view.camera1.orthographicSize, 3);
            Assert.Equal(pinches[i, 3], view.AlternateTargetScript.percentOverview, 3);
        }
    }
}
