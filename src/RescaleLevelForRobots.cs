using UnityEngine;
using System.Linq;

//GameObject that sits in the level, suggesting how big the level camera zoom should be
public class RescaleLevelForRobots : MonoBehaviour
{
	const float scale = 2f; //larger than normal = 2, smaller than normal = 0.5f
	const float thresholdSize = .4f;

	static string[] resizeFor = {
		"Tetrix OmniBot",
		"TETRIX Mantis",
		"TETRIX Ranger",
		"VEX Clawbot",
		"MATRIX Rover"
	};

	void Awake()
	{
		// Only the robots named in resizeFor cause a resize. The names must match RobotInfo names
		// exactly, including case.
		if(resizeFor.Contains(RobotInfo.current.name))
			Resize();
	}

	void Resize()
	{
		Debug.Log("Rescaling level");

		// Only direct children are changed. Each camera's orthographic size is doubled. Every
		// other child has its world position and local scale doubled, so a child at (1, 0, 3)
		// moves to (2, 0, 6).
		foreach(Transform child in transform)
		{
			//If the gameobject has a camera, use the camera's functions to set the correct zoom
			if(child.camera)
				child.camera.orthographicSize *= scale;
			else
			{
				//Other objects need their scale and position to be remapped
				child.position *= scale;
				child.localScale *= scale;
			}
		}
	}
}
