/*
 * Shows floating text that drifts up at scroll units per second while its alpha falls from 1 to 0
 * over duration seconds, then destroys itself. With the defaults it rises 0.25 in 2.5 seconds.
 */
using UnityEngine;

[System.Serializable]
public class DamageText : MonoBehaviour {

	public Color color;
	public float scroll;
	public float duration;
	public float alpha;
	
	public DamageText () {
		color = new Color(0.8f, 0.8f, 0.0f, 1f);
		scroll = 0.1f;
		duration = 2.5f;
	}
	
	public virtual void Start () {
		guiText.material.color = color;
		alpha = 1;
	}
	
	public virtual void Update () {
		if (alpha > 0)
		{
			Vector3 pos = transform.position;
			pos.y += scroll * Time.deltaTime;
			transform.position = pos;
			alpha -= Time.deltaTime / duration;
			Color c = guiText.material.color;
			c.a = alpha;
			guiText.material.color = c;
		}
		else
		{ 
			Destroy(gameObject);
		}
	}
}
