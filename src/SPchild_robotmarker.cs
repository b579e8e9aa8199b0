/*
 * Positions this start point at its parent's pose, offset by the vector from the robot's named
 * marker to the robot's origin (flattened to robot height) and turned by the inverse of the
 * marker's rotation. With no such marker it resets to the parent's origin, and it returns its own
 * transform.
 */
using UnityEngine;

public class SPchild_robotmarker : StartPoint 
{
	public string markerName;

	public override Transform GetRobotTransform(Transform currentRobot)
	{
		Transform markerTransform = currentRobot.Find(markerName);

		if (markerTransform != null)
		{
			Vector3 markerPosAtRobotHeight = markerTransform.position;
			markerPosAtRobotHeight.y = currentRobot.position.y;
			transform.position = transform.parent.rotation * (currentRobot.position - markerPosAtRobotHeight) + transform.parent.position; 
			transform.rotation = transform.parent.rotation * Quaternion.Inverse(markerTransform.rotation) * currentRobot.rotation;
		}
		else
		{
			Debug.Log("Could not find robot position reference marker");
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}

		return transform;
	}
}
