// Stand-in for ThirdPersonCamera of Unity's Standard Assets, on the character: while enabled, it keeps the main camera behind and above the character, looking at it.
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour {
	public float distance = 7, height = 3;

	/// <summary>
	/// This stub puts the camera in place at once each frame; Standard Assets eases it there with
	/// smoothing lags.
	/// </summary>
	public virtual void LateUpdate () {
		Transform camera = Camera.main.transform;
		camera.position = transform.position - transform.forward * distance + Vector3.up * height;
		camera.rotation = Quaternion.LookRotation(transform.position - camera.position);
	}
}
