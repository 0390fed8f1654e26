/*
 * Tints a trail renderer attached to a target, fading it in, optionally ending it after a set
 * time, then fading it out and destroying it. kill only flips the state, and Update does the fade.
 */
using System;
using UnityEngine;

[Serializable]
public class SCR_attackTrail : MonoBehaviour
{
	private float alpha;

	private int action;

	private float lifeSpan;

	private float lifeCounter;

	private Color trailColour;

	public virtual void startUp(Transform target, Vector3 offset, Color colour, float width, float duration)
	{
		trailColour = colour;
		lifeSpan = duration;
		((TrailRenderer)GetComponent(typeof(TrailRenderer))).startWidth = width;
		((TrailRenderer)GetComponent(typeof(TrailRenderer))).endWidth = width;
		transform.parent = target.transform;
		transform.localPosition = offset;
		displayColour();
	}

	public virtual void Update()
	{
		if (action == 0)
		{
			if (alpha < 1f)
			{
				alpha += Time.deltaTime * 11f;
				if (alpha >= 1f)
				{
					alpha = 1f;
				}
			}
			// A lifeSpan of 0 or less never expires, so the trail then lasts until kill.
			if (lifeSpan > 0f)
			{
				lifeCounter += Time.deltaTime;
				if (lifeCounter >= lifeSpan)
				{
					kill();
				}
			}
		}
		displayColour();
		if (action == 1 && alpha >= 0f)
		{
			// Fading out at 5.5 per second takes about 0.18 s from full alpha, against about 0.09
			// s to fade in at 11.
			alpha -= Time.deltaTime * 5.5f;
			if (alpha <= 0f)
			{
				alpha = 0f;
				Destroy(gameObject);
			}
		}
	}

	private void displayColour()
	{
		// The shader tint gets half the alpha, so a fully faded-in trail is 50% opaque.
		renderer.material.SetColor("_TintColor", new Color(trailColour.r, trailColour.g, trailColour.b, alpha * 0.5f));
	}

	public virtual void kill()
	{
		action = 1;
	}
}
