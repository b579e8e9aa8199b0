using UnityEngine;

/// <summary>
/// The 3D preview of the current robot on the ROBOTS tab. The menu shows and hides it; the preview
/// itself is engine rendering.
/// </summary>
public class RobotPreview : MonoBehaviour {
}
