/*
 * Moves a spell projectile in a straight line, growing it to full size, until it hits something or
 * 4.5 s pass. action 0 is flight; kill switches to action 1, hides the mesh and stops the particle
 * or trail effect, and the object is destroyed one second later so the effect can finish. startUp
 * must be called once after spawning to set speed, size and effect.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerProjectile : MonoBehaviour
{
	public int type;

	private Vector3 speed;

	private float scale;

	private float scaleDefault;

	private float scaleSpeed;

	private Transform effect;

	private int action;

	private float actionCounter;

	private int attackPower;

	/// <summary>
	/// For type 0, sc scales speed, size and the particle spray: with sc 1 it moves 10.5 units per
	/// second, about 47 units over its 4.5 s life, and reaches its full size of 0.65 in about 0.1
	/// s. Type 1 only finds its trail child and keeps moveSpeed at 0.
	/// </summary>
	public virtual void startUp(float sc, Vector3 moveDir, Quaternion rot, int ap)
	{
		transform.rotation = rot;
		attackPower = ap;
		float moveSpeed = 0f;
		if (type == 0)
		{
			scaleDefault = 0.65f;
			scaleSpeed = 9.5f;
			moveSpeed = 10.5f;
			effect = transform.Find("meteorSpray");
			ParticleEmitter emitter = (ParticleEmitter)effect.GetComponent(typeof(ParticleEmitter));
			emitter.minSize = emitter.minSize * sc;
			emitter.maxSize = emitter.maxSize * sc;
			emitter.rndVelocity = emitter.rndVelocity * sc;
			emitter.worldVelocity = moveDir * sc * 3.5f;
		}
		if (type == 1)
		{
			effect = GetComponentsInChildren(typeof(SCR_attackTrail))[0].transform;
		}
		speed = moveDir * moveSpeed * sc;
		scaleDefault *= sc;
		updateScale();
	}

	public virtual void Update()
	{
		actionCounter += Time.deltaTime;
		if (action == 0)
		{
			updateScale();
			transform.position = transform.position + Time.deltaTime * speed;
			if (type == 0)
			{
				transform.Rotate(Vector3.forward * Time.deltaTime * 650f);
			}
			if (actionCounter >= 4.5f)
			{
				kill();
			}
		}
		if (action == 1 && actionCounter >= 1f)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// scale rises from 0 to 1 at scaleSpeed per second and is clamped at 1, after which the
	/// transform is left alone.
	/// </summary>
	private void updateScale()
	{
		if (scale < 1f)
		{
			scale += Time.deltaTime * scaleSpeed;
			if (scale >= 1f)
			{
				scale = 1f;
			}
			float size = scaleDefault * scale;
			transform.localScale = new Vector3(size, size, size);
		}
	}

	public virtual void kill()
	{
		// The guard makes repeated kills, such as several trigger hits in one frame, do nothing.
		if (action == 0)
		{
			action = 1;
			actionCounter = 0f;
			renderer.enabled = false;
			if (type == 0)
			{
				((ParticleEmitter)effect.GetComponent(typeof(ParticleEmitter))).emit = false;
			}
			if (type == 1)
			{
				((SCR_attackTrail)effect.GetComponent(typeof(SCR_attackTrail))).kill();
			}
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		// Only a flying projectile can kill a devil; the named roots below just end the
		// projectile.
		if (action == 0 && col.gameObject.transform.root.GetComponent(typeof(SCR_devil)))
		{
			((SCR_devil)col.gameObject.transform.root.GetComponent(typeof(SCR_devil))).kill();
			kill();
		}
		if (col.gameObject.transform.root.name == "Buildings")
		{
			kill();
		}
		if (col.gameObject.transform.root.name == "Well")
		{
			kill();
		}
		if (col.gameObject.transform.root.name == "OBJ_Cornugon(Clone)")
		{
			kill();
		}
		if (col.gameObject.transform.root.name == "OBJ_LegionDevil(Clone)")
		{
			kill();
		}
		if (col.gameObject.transform.root.name == "OBJ_Spinagon(Clone)")
		{
			kill();
		}
		if (col.gameObject.transform.root.name == "OBJ_Imp(Clone)")
		{
			kill();
		}
	}
}
