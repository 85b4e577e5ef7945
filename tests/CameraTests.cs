/*
 * Checks sound, camera, background, look-at, movement and spawning behaviours, some in a full Game
 * and some on bare objects after Engine.Reset, advanced one Engine.Step at a time. Engine, Input,
 * Time.timeScale and AudioManager.instance are static state that tests reset or overwrite, which
 * is why the assembly attribute below turns off parallel test runs. Checks on three floats at once
 * go through the Tolerance comparer, and single floats use xUnit's precision argument.
 */
using System;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Jobs C1-C9: sound, camera, backgrounds and the 3D helpers, in scenes built with example/'s builders.
/// </summary>
public class CameraTests
{
    [Fact]
    public void C8_ElevatorTurnsAtItsBounds()
    {
        // Starts from an empty scene so only the elevator moves; it begins at y = 1, midway
        // between its bounds.
        Engine.Reset();
        var elevator = Game.Obj("Elevator", null, 0, 1).AddComponent<SimpleElevator>();
        elevator.minY = 0;
        elevator.maxY = 2;
        elevator.speed = 2;
        elevator.on = true;
        // Records the height after each of 200 steps; at speed 2 and 0.02 s a step that is 8 units
        // of travel, several trips between 0 and 2.
        var heights = Enumerable.Range(0, 200).Select(i =>
        {
            Engine.Step();
            return elevator.transform.position.y;
        }).ToList();
        // 1.04 = 1 + 2 × 0.02, so one Engine.Step advances 0.02 s and the elevator sets off
        // upward.
        Assert.Equal(1.04f, heights[0], 3);
        // The elevator may pass a bound by up to one step (0.04) before it turns, hence the 0.05
        // margins here and below.
        Assert.InRange(heights.Max(), 2f, 2.05f);
        Assert.InRange(heights.Min(), -0.05f, 0f);
        // The last two heights differ, so it is still moving after its turns rather than stuck at
        // a bound.
        Assert.True(heights[199] != heights[198]);
    }

    [Fact]
    public void C1_SoundsPlayStopAndStayUnique()
    {
        var game = new Game();
        game.Frame();
        // The game scene's music source is found as a child of the audio object.
        var source = game.Audio.transform.Find(AudioName.GameScene1BGM).GetComponent<AudioSource>();
        Assert.Equal((true, 0.5f, true, "Wandering_2"), (source.isPlaying, source.volume, source.loop, source.clip.name));
        AudioManager.StopSound("Wandering_2");
        Assert.False(source.isPlaying);
        var log = new StringWriter();
        var error = Console.Error;
        // Console.Error is captured to read the complaint about an unknown name, and it is put
        // back before any assertion can fail.
        Console.SetError(log);
        AudioManager.PlaySound("nope");
        Console.SetError(error);
        Assert.Contains("nope", log.ToString());
        // An unknown name does not start the stopped music again.
        Assert.False(source.isPlaying);

        // Second part: two AudioManager objects in a fresh scene, of which only the first may
        // survive as the singleton.
        Engine.Reset();
        var town = Game.Obj("AudioManager").AddComponent<AudioManager>();
        // Only the first manager gets a sound, a clip named AudioName.TownBGM, which PlayBGMInTown
        // must then play.
        town.sounds = new() { new AudioManager.Sound { audioClip = new AudioClip { name = AudioName.TownBGM } } };
        var second = Game.Obj("AudioManager").AddComponent<AudioManager>();
        Game.Obj("Town").AddComponent<PlayBGMInTown>();
        Engine.Step();
        // The manager that was given the sound is the one whose child source plays.
        Assert.True(town.transform.Find("3 -  Arctic Piano").GetComponent<AudioSource>().isPlaying);
        // (bool)second is Unity's object test, false here because the duplicate manager has been
        // destroyed.
        Assert.Equal((town, false), (AudioManager.instance, (bool)second));
    }

    [Fact]
    public void C2_CameraEasesAfterTheTargetAboveItsFloor()
    {
        var game = new Game();
        // Three frames let the camera settle at its start, (11, 15, −10).
        game.Frame("-", 3);
        var camera = game.Camera.transform;
        Assert.Equal(new Vector3(11, 15, -10), camera.position);
        game.Player.transform.position = new Vector3(40, 0);
        game.Frame();
        // One frame moves the camera 3 % of the way to a target 3 units ahead of the right-facing
        // player at x = 40: 11 + 0.03 × (43 − 11) = 11.96, while y stays 15 though the player is
        // at 0.
        Assert.Equal(new Vector3(11 + 0.03f * (43 - 11), 15, -10), camera.position);
        // Facing left (scale x −1) at (40, 30) moves the target to (37, 33, −10): 3 behind in x
        // and 3 up in y, now above 15.
        game.Player.transform.localScale = new Vector3(-1, 1, 1);
        game.Player.transform.position = new Vector3(40, 30);
        game.Frame();
        // The first frame after the move isn't checked; the second must be one 3 % ease from
        // wherever the first left the camera.
        var from = camera.position;
        game.Frame();
        Assert.InRange((from + 0.03f * (new Vector3(37, 33, -10) - from) - camera.position).magnitude, 0f, 0.001f);
    }

    [Fact]
    public void C3_BackgroundsScrollWithUnscaledTime()
    {
        var game = new Game();
        // Reads the horizontal _MainTex offset of the renderer with exactly that name; Single
        // throws if none or several match.
        Vector2 Offset(string name) => UnityEngine.Object.FindObjectsOfType<Renderer>().Single(r => r.name == name).material.GetTextureOffset("_MainTex");
        game.Frame();
        // Time stays frozen for the rest of the test, so any movement comes from unscaled time or
        // input.
        Time.timeScale = 0;
        game.Frame("-", 49);
        // After 50 frames the sky layers have scrolled anyway, Cloud in the opposite direction to
        // Background and Cloud1.
        Assert.Equal((0.015f, -0.01f, 0.01f), (Offset("Background").x, Offset("Cloud").x, Offset("Cloud1").x), new Tolerance());
        // Without input the grass layers stay where they are.
        Assert.Equal((0f, 0f), (Offset("Grass").x, Offset("Grass2").x));
        // Fifty frames of A move Grass 0.01 and Grass2 half as far; 100 frames of D then give
        // exactly the negatives, so the offset follows the key held.
        game.Frame("A", 50);
        // The third element is a padding 0 so that the three-float comparer can be used again.
        Assert.Equal((0.01f, 0.005f, 0f), (Offset("Grass").x, Offset("Grass2").x, 0f), new Tolerance());
        game.Frame("D", 100);
        Assert.Equal((-0.01f, -0.005f, 0f), (Offset("Grass").x, Offset("Grass2").x, 0f), new Tolerance());
        // The Grass2 component's object follows the player's x at a fixed height of 18.
        var grass = UnityEngine.Object.FindObjectsOfType<GameScene1BackgroundGrass2>()[0].transform.position;
        Assert.Equal((game.Player.transform.position.x, 18f), (grass.x, grass.y));
    }

    /// <summary>
    /// Compares float triples by the sum of their absolute differences, which must stay under 1e-4;
    /// (0.015, −0.01, 0.01) against (0.01501, −0.01, 0.01) differs by 0.00001 and passes.
    /// GetHashCode returns 0 for every triple, so the outcome rests on Equals alone.
    /// </summary>
    class Tolerance : System.Collections.Generic.IEqualityComparer<(float, float, float)>
    {
        public bool Equals((float, float, float) a, (float, float, float) b) => Math.Abs(a.Item1 - b.Item1) + Math.Abs(a.Item2 - b.Item2) + Math.Abs(a.Item3 - b.Item3) < 1e-4;
        public int GetHashCode((float, float, float) a) => 0;
    }

    [Fact]
    public void C4_MagnetsWeighTargetsByDistance()
    {
        // A bare scene: a player, a target group, and a magnet controller with two magnet
        // children, at x = 2 and x = 9.
        Engine.Reset();
        var player = Game.Obj("Player");
        var group = Game.Obj("TargetGroup").AddComponent<CinemachineTargetGroup>();
        var controller = Game.Obj("Magnets").AddComponent<CameraMagnetTargetController>();
        controller.targetGroup = group;
        var near = Game.Obj("Near", controller.transform, 2, 0).AddComponent<CameraMagnetProperty>();
        near.ProximityVisualization = Game.Obj("Marker", near.transform).transform;
        var far = Game.Obj("Far", controller.transform, 9, 0);
        far.AddComponent<CameraMagnetProperty>();
        // All three targets start at weight 1, so the step alone decides the weights.
        group.m_Targets = new[] { player, near.gameObject, far }.Select(g => new CinemachineTargetGroup.Target { target = g.transform, weight = 1 }).ToArray();
        Engine.Step();
        // After one step the near magnet's marker is scaled to 10 in x and y; the far magnet has
        // no marker.
        Assert.Equal(new Vector3(10, 10, 1), near.ProximityVisualization.localScale);
        // The player keeps weight 1, the magnet at x = 2 rises to 3 and the one at x = 9 drops to
        // 0.
        Assert.Equal((1f, 3f, 0f), (group.m_Targets[0].weight, group.m_Targets[1].weight, group.m_Targets[2].weight), new Tolerance());
    }

    [Fact]
    public void C5_LockCameraYAtFinalizeOnly()
    {
        Engine.Reset();
        // The virtual camera sits at (1, 2), and the lock holds y at 7.
        var camera = Game.Obj("VirtualCamera", null, 1, 2);
        var vcam = camera.AddComponent<CinemachineVirtualCameraBase>();
        var lockY = camera.AddComponent<CustomLockCameraY>();
        lockY.m_YPosition = 7;
        Engine.Step();
        // A full step keeps x and z but replaces y with 7 in the camera's state.
        Assert.Equal(new Vector3(1, 7, 0), vcam.State.RawPosition);
        var state = new CameraState { RawPosition = new Vector3(1, 2, 3) };
        // Calling the extension directly for the Body stage must leave the state untouched, as the
        // lock acts at only one stage.
        lockY.InvokePostPipelineStageCallback(vcam, CinemachineCore.Stage.Body, ref state, 0.02f);
        Assert.Equal(new Vector3(1, 2, 3), state.RawPosition);
    }

    [Fact]
    public void C6_LookersTurnTowardTheirTargets()
    {
        Engine.Reset();
        var boss = Game.Obj("Boss").AddComponent<BossLookAt>();
        boss.m_LookAt = Game.Obj("Target", null, 1, 5).transform;
        // The target ends at (1, 5, 1): one unit off in x and in z, five up.
        boss.m_LookAt.position = new Vector3(1, 5, 1);
        var look = Game.Obj("Head").AddComponent<PlayerLookAt>();
        Input.axes["Mouse X"] = 2;
        Input.axes["Mouse Y"] = 1;
        var aim = Game.Obj("Gun").AddComponent<PointAtAimTarget>();
        var idle = Game.Obj("Idle").AddComponent<PointAtAimTarget>();
        aim.AimTarget = Game.Obj("Aim", null, 5, 0).transform;
        idle.AimTarget = Game.Obj("Close", null, 0.05f, 0).transform;
        Engine.Step();
        // Only yaw turns: 45° faces the diagonal (1, 1) in x–z, and the 5 units of height add no
        // pitch.
        Assert.Equal(new Vector3(0, 45, 0), boss.transform.rotation.eulerAngles);
        // Mouse X of 2 adds 10° of yaw and Mouse Y of 1 tilts pitch by −5°, which Unity shows as
        // 355°: five degrees per axis unit, with y inverted.
        Assert.Equal(new Vector3(355, 10, 0), look.transform.rotation.eulerAngles);
        // The gun aiming 5 units to the right points along +x; the idle one, whose target is only
        // 0.05 away, keeps its default forward.
        Assert.Equal(Vector3.right, aim.transform.forward);
        Assert.Equal(Vector3.forward, idle.transform.forward);
    }

    [Fact]
    public void C7_WalkersMoveByKeysAndAxes()
    {
        Engine.Reset();
        var walker = Game.Obj("Walker").AddComponent<PlayerMovement>();
        // At yaw 90, local forward is world +x and local left is world +z.
        walker.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.keys.Add(KeyCode.W);
        Input.keys.Add(KeyCode.A);
        Input.axes["Mouse X"] = 1;
        Engine.Step();
        // In one step W moves 0.2 along +x and A moves 0.2 along +z.
        Assert.Equal(new Vector3(0.2f, 0, 0.2f), walker.transform.position);
        // Mouse X of 1 adds 5° of yaw: 90 + 5 = 95.
        Assert.Equal(95f, walker.transform.rotation.eulerAngles.y, 3);

        Engine.Reset();
        Game.Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
        // The planet's centre is at (0, −10) with radius 5, and the rover starts 6 from that
        // centre.
        var sphere = Game.Obj("Planet", null, 0, -10).AddComponent<SphereCollider>();
        sphere.radius = 5;
        var rover = Game.Obj("Rover", null, 0, -4).AddComponent<PlayerMoveOnSphere>();
        rover.Sphere = sphere;
        Input.axes["Horizontal"] = 1;
        for (int i = 0; i < 20; i++)
        {
            Engine.Step();
            // After every step the rover is held 5.5 from the centre, half a unit above the
            // surface, though it started at 6.
            Assert.Equal(5.5f, (rover.transform.position - sphere.transform.position).magnitude, 3);
        }
        // Holding Horizontal at 1 for 20 steps carries it round toward +x.
        Assert.True(rover.transform.position.x > 0.5f);
        // Its up vector stays on the outward normal of the sphere.
        Assert.Equal((rover.transform.position - sphere.transform.position).normalized, rover.transform.up);
    }

    [Fact]
    public void C9_SpawnsAmountSiblingsInTheDiscOnce()
    {
        Engine.Reset();
        var parent = Game.Obj("Forest").transform;
        // The spawner is a child of Forest at x = 10, and its clones are looked for among Forest's
        // children.
        var spawner = Game.Obj("Spawner", parent, 10, 0).AddComponent<SpawnInCircle>();
        spawner.Prefab = Game.Prefab("Tree");
        spawner.Radius = 3;
        spawner.Amount = 10;
        spawner.DoIt = true;
        Engine.Step();
        // Two steps run with DoIt set; ten trees and a cleared DoIt show the spawning ran only
        // once.
        Engine.Step();
        Assert.False(spawner.DoIt);
        var trees = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(t => t.name == "Tree(Clone)").ToList();
        Assert.Equal(10, trees.Count);
        // Each tree lies within radius 3 of the spawner.
        Assert.All(trees, t => Assert.InRange((t.position - spawner.transform.position).magnitude, 0f, 3f));
        // Angles spread over the circle, not only along the 360 rays of whole radians.
        double Ray(Transform t)
        {
            var offset = t.position - spawner.transform.position;
            // IEEERemainder folds each angle difference into [−π, π], so the distance to ray k
            // counts wrap-around; Atan2 takes z then x because the disc lies in the x–z plane.
            return Enumerable.Range(0, 360).Min(k => Math.Abs(Math.IEEERemainder(Math.Atan2(offset.z, offset.x) - k, 2 * Math.PI)));
        }
        Assert.Contains(trees, t => Ray(t) > 0.001);
    }
}
