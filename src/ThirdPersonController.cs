/*
 * Moves the object on the ground plane by the Horizontal and Vertical axes at walkSpeed per second
 * while isControllable, which killCharacter clears and wakeCharacter sets.
 */
using UnityEngine;

[System.Serializable]
public class ThirdPersonController : MonoBehaviour {
	
	public float walkSpeed;
	bool isControllable;
	
	public ThirdPersonController () {
		walkSpeed = 4f;
		isControllable = true;
	}
	
	public virtual void Update () {
		// The axes are not normalized: both at 1 give about 5.7 units per second with walkSpeed 4.
		Vector3 movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * walkSpeed * Time.deltaTime;
		if (isControllable && movement.magnitude > 0)
		{
			//face where the character goes, so that spells fly that way
			transform.rotation = Quaternion.LookRotation(movement);
			transform.position = transform.position + movement;
		}
	}
	
	public virtual void killCharacter () {
		isControllable = false;
	}
	
	public virtual void wakeCharacter () {
		isControllable = true;
	}
}
