/*
 * Destroys its own game object on its first collision; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class BulletBehaviour : MonoBehaviour {
	

	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnCollisionEnter (Collision collision) {
		Destroy(gameObject);
	}
}
