/*
 * Builds small object trees with the stub engine and checks two of the project's components
 * through the world positions, rotations and scales that the stub Transform computes.
 * RescaleLevelForRobots is added to a level root once RobotInfo.current is set, and
 * GetRobotTransform places a robot whose marker child may or may not match the start point's
 * markerName.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelComponentTests {
  /// <summary>
  /// Allows 1e-4 in the summed absolute differences, because a 90° turn built from sine and cosine
  /// leaves tiny float errors that an exact Equals would reject.
  /// </summary>
  private static void Near(Vector3 expected, Vector3 actual) {
    Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) < 1e-4, expected + " != " + actual);
  }

  private static Camera Level(string robot, out Transform table) {
    // Set before the component is added, because the stub's AddComponent runs Awake at once and
    // the tests read the results straight after, with no further call.
    RobotInfo.current = RobotInfo.List.Lookup(robot);
    var level = new GameObject("Level");
    var camera = new GameObject("Camera").AddComponent<Camera>();
    camera.transform.parent = level.transform;
    table = new GameObject("Table").transform;
    table.parent = level.transform;
    table.localPosition = new Vector3(1, 0, 3);
    level.AddComponent<RescaleLevelForRobots>();
    return camera;
  }

  [Fact]
  public void LevelZoomsOutForARobotThatItNames() {
    var camera = Level("VEX Clawbot", out var table);
    Assert.Equal(10, camera.orthographicSize);
    // The named robot doubles each figure: size 5 becomes 10, table (1, 0, 3) becomes (2, 0, 6)
    // and scale 1 becomes 2.
    Assert.Equal(new Vector3(2, 0, 6), table.position);
    Assert.Equal(new Vector3(2, 2, 2), table.localScale);
  }

  [Fact]
  public void LevelStaysForOtherRobots() {
    var camera = Level("LEGO REMBot", out var table);
    Assert.Equal(5, camera.orthographicSize);
    Assert.Equal(new Vector3(1, 0, 3), table.position);
    Assert.Equal(Vector3.one, table.localScale);
  }

  /// <summary>
  /// The parent sits at (10, 0, 5), turned 90° about y, which sends forward (0, 0, 1) to (1, 0, 0).
  /// The marker's 0.5 forward offset therefore becomes +0.5 in x, and 10 − 0.5 gives the expected
  /// 9.5. The child's local (3, 0, 3) appears in neither expected position.
  /// </summary>
  private static StartPoint StartPoint(out Transform robot, string markerName) {
    var startPoints = new GameObject("StartPoints").transform;
    startPoints.position = new Vector3(10, 0, 5);
    startPoints.rotation = Quaternion.Euler(0, 90, 0);
    var startPoint = new GameObject("StartPoint").AddComponent<SPchild_robotmarker>();
    startPoint.transform.parent = startPoints;
    startPoint.transform.localPosition = new Vector3(3, 0, 3);
    startPoint.markerName = markerName;
    robot = new GameObject("Robot").transform;
    var marker = new GameObject("Marker").transform;
    marker.parent = robot;
    marker.localPosition = new Vector3(0, 0.2f, 0.5f);
    return startPoint;
  }

  [Fact]
  public void StartPointPutsTheRobotsMarkerOnItsParent() {
    var placed = StartPoint(out var robot, "Marker").GetRobotTransform(robot);
    // The robot stands half a metre behind its marker, turned with the parent.
    Near(new Vector3(9.5f, 0, 5), placed.position);
    Near(new Vector3(1, 0, 0), placed.rotation * new Vector3(0, 0, 1));
  }

  [Fact]
  public void StartPointWithoutTheMarkerFallsBackToItsParent() {
    var placed = StartPoint(out var robot, "Nose").GetRobotTransform(robot);
    Near(new Vector3(10, 0, 5), placed.position);
    Near(new Vector3(1, 0, 0), placed.rotation * new Vector3(0, 0, 1));
  }
}
