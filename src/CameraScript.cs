using UnityEngine;

public class CameraScript : MonoBehaviour {
	/// <summary>
	/// Set while the camera turns at the start; the controls wait for it.
	/// </summary>
	public bool startingRotation;
}
