using System.Linq;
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
        Engine.Reset();
        var elevator = Game.Obj("Elevator", null, 0, 1).AddComponent<SimpleElevator>();
        elevator.minY = 0;
        elevator.maxY = 2;
        elevator.speed = 2;
        var heights = Enumerable.Range(0, 200).Select(i =>
        {
            Engine.Step();
            return elevator.transform.position.y;
        }).ToList();
        Assert.Equal(1.04f, heights[0], 3);
        Assert.InRange(heights.Max(), 2f, 2.05f);
        Assert.InRange(heights.Min(), -0.05f, 0f);
        Assert.True(heights[199] != heights[198]);
    }
}
