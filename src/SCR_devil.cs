/*
 * Walks an enemy over the ground toward the object set by setTarget. Within reach, it ends the
 * game if that object is the level controller's well; otherwise it hits the target's
 * CharacterScript every attackDelay seconds. startUp calls AddDevil, and kill calls RemoveDevil
 * and Destroy at most once, guarded by dead.
 */
using UnityEngine;

[System.Serializable]
public class SCR_devil : MonoBehaviour {
	
	public float moveSpeed;
	public float reach;
	public int attackPower;
	public float attackDelay;
	
	GameObject target;
	bool moving;
	float attackCounter;
	bool dead;
	
	public SCR_devil () {
		moveSpeed = 1.5f;
		reach = 1f;
		attackPower = 2;
		attackDelay = 1f;
	}
	
	public virtual void startUp (float sc) {
		transform.localScale = new Vector3(sc, sc, sc);
		GetLevelController().AddDevil();
	}
	
	public virtual void setTarget (GameObject newTarget, bool move) {
		target = newTarget;
		moving = move;
	}
	
	public virtual void Update () {
		if (!moving)
			return;
		Vector3 toTarget = target.transform.position - transform.position;
		toTarget.y = 0;
		if (toTarget.magnitude > reach)
		{
			//walk to the target
			transform.rotation = Quaternion.LookRotation(toTarget);
			transform.position = transform.position + toTarget.normalized * moveSpeed * Time.deltaTime;
		}
		else if (target == GetLevelController().wellObj)
		{
			//poison the well
			moving = false;
			GetLevelController().GameEnd();
		}
		else
		{
			//attack the character
			attackCounter += Time.deltaTime;
			// With attackDelay 1 and 0.02 s frames, the counter reaches 1 around the 50th frame,
			// deals attackPower and resets to zero, dropping any excess.
			if (attackCounter >= attackDelay)
			{
				attackCounter = 0;
				((CharacterScript) target.GetComponent(typeof(CharacterScript))).hit(attackPower, transform.position);
			}
		}
	}
	
	public virtual void kill () {
		if (!dead)
		{
			dead = true;
			GetLevelController().RemoveDevil();
			Destroy(gameObject);
		}
	}
	
	LevelController GetLevelController () {
		return (LevelController) GameObject.Find("LevelController").GetComponent(typeof(LevelController));
	}
}
