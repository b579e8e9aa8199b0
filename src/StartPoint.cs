using UnityEngine;

/// <summary>Where a level places the robot.</summary>
public class StartPoint : MonoBehaviour {
  public virtual Transform GetRobotTransform(Transform currentRobot) {
    return transform;
  }
}
