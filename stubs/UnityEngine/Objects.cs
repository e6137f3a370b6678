// Stand-in for the engine's objects (UnityEngine is a host that is not rebuilt here): only the
// members that src/, example/ and tests/ call. The scene is the list of objects made so far.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string name;

		public static implicit operator bool (Object o){ return o is not null; }

		public static Object[] FindObjectsOfType (Type type){
			List<Object> found = new List<Object>();
			foreach (GameObject g in scene)
				found.AddRange(g.components.FindAll(type.IsInstanceOfType));
			return found.ToArray();
		}

		public static Object FindObjectOfType (Type type){
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name){
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		// Runs a MonoBehaviour's Awake as it is added, as the engine does.
		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			// GetMethod with a name finds only public methods, so a private Awake is not run here,
			// unlike Unity, which calls it whatever its access.
			if (component is MonoBehaviour)
				component.GetType().GetMethod("Awake")?.Invoke(component, null);
			return component;
		}

		public Component GetComponent (Type type){
			return components.Find(type.IsInstanceOfType);
		}

		public Component GetComponentInChildren (Type type){
			Component found = GetComponent(type);
			foreach (Transform child in transform.children)
				found ??= child.gameObject.GetComponentInChildren(type);
			return found;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

		public Component GetComponent (Type type){
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class AudioListener : Behaviour {
	}

	public class Rigidbody : Component {
		public bool freezeRotation;
	}

	// Positions and rotations are world values; parent only links the hierarchy.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		internal readonly List<Transform> children = new List<Transform>();
		private Transform m_parent;

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public Transform parent {
			get { return m_parent; }
			// Unlike Unity, this setter does not remove the transform from its old parent's
			// children, and a null parent throws here.
			set { m_parent = value; value.children.Add(this); }
		}

		public void LookAt (Transform target){
			Vector3 d = target.position - position;
			float yaw = MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			float pitch = MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			// Unlike Unity's Camera.main, which takes only an enabled camera tagged MainCamera,
			// this finds a tagged camera even while it is disabled.
			get { return (Camera)Array.Find(FindObjectsOfType(typeof(Camera)), c => ((Camera)c).gameObject.tag == "MainCamera"); }
		}

		// Perspective projection onto a Screen.width x Screen.height screen, origin bottom left, z the depth.
		public Vector3 WorldToScreenPoint (Vector3 point){
			Quaternion r = transform.rotation;
			Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * (point - transform.position);
			float focal = Screen.height / 2f / MathF.Tan(fieldOfView / 2 * Mathf.Deg2Rad);
			return new Vector3(Screen.width / 2f + local.x * focal / local.z, Screen.height / 2f + local.y * focal / local.z, local.z);
		}
	}

	// An axis-aligned box of the given size around its object's position.
	public class Collider : Component {
		public Vector3 size;

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}
	}

	public class CharacterController : Collider {
	}

	public class Texture2D : Object {
		public readonly int width, height;
		public Texture2D (int width, int height){ this.width = width; this.height = height; }
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type){ }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName){ }
	}
}
