// Stand-in for the Unity engine (UnityEngine), not the engine: the components and assets the scripts set and read; nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>
		/// Ignores enabled, unlike Unity, whose main is the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(); } }
		public Vector3 WorldToViewportPoint (Vector3 position) {
			Vector3 d = position - transform.position;
			float z = Vector3.Dot(d, transform.rotation * Vector3.forward), h = 2 * z * (float) Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(0.5f + Vector3.Dot(d, transform.rotation * Vector3.right) * Screen.height / (h * Screen.width), 0.5f + Vector3.Dot(d, transform.rotation * Vector3.up) / h, z);
		}
	}

	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision { }

	public class Material {
		public Color color = Color.white;
		/// <summary>
		/// Ignores propertyName and always sets color, unlike Unity, which sets the named shader
		/// property.
		/// </summary>
		public void SetColor (string propertyName, Color color) { this.color = color; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer {
		public float startWidth, endWidth;
	}

	public class GUIText : Behaviour {
		public string text;
		public Material material = new Material();
	}

	public class ParticleEmitter : Component {
		public float minSize = 1, maxSize = 1;
		public Vector3 rndVelocity, worldVelocity;
		public bool emit = true;
	}

	public class ParticleAnimator : Component {
		public Vector3 force;
	}

	public class Animation : Behaviour {
		public string playing;
		public void Play (string animation) { playing = animation; }
	}

	public class AnimationClip : Object { }

	public class Texture : Object { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
