/*
 * Each frame places this object above and behind target at a fixed world-space offset, without
 * changing rotation.
 */
using UnityEngine;

[System.Serializable]
public class AlternateCameraScript : MonoBehaviour {

	public Transform target;
	public float distanceUp;
	public float distanceBack;
	
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		transform.position = new Vector3(target.position.x, (target.position.y + distanceUp), (target.position.z - distanceBack));
	}
}
