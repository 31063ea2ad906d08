// Stand-in for the Unity engine's object model: Object, GameObject, the components the scripts
// use and their messages. Only the members the game scripts, the example and the tests call;
// nothing is rendered or played, drawing and sound only keep what was asked.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Instantiate (original, position, rotation);
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			Host.Destroy ((GameObject)obj, t);
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal bool inScene;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Host.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Host.Wake (this);
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (activeInHierarchy)
				Host.Wake (c);
			return c;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.scene.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : null;
		}

		// The object itself first, then its children depth first.
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (Component c in gameObject.components)
				if (c is T)
					found.Add ((T)c);
			foreach (Transform child in transform.children)
				found.AddRange (child.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Host.Send (this, methodName, null));
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Position only: a child's world position is its parent's plus localPosition; rotation is
	/// kept per object and only turns the object itself.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = world;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation (value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition (Vector3 target)
		{
			Physics.Move (this, target);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject[] found = GameObject.FindGameObjectsWithTag ("MainCamera");
				return found.Length > 0 ? found [0].GetComponent<Camera> () : null;
			}
		}

		// Orthographic: orthographicSize world units from the screen's middle to its top edge.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			return transform.position + transform.rotation * new Vector3 ((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			return new Ray (ScreenToWorldPoint (new Vector3 (position.x, position.y, 0f)), transform.forward);
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			played.Add (clip);
		}
	}

	public class Animation : Behaviour
	{
		public string playing;

		public bool Play (string animation)
		{
			playing = animation;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying;

		public void Play (bool withChildren)
		{
			isPlaying = true;
		}
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;

		public GUIStyle ()
		{
		}

		public GUIStyle (GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle (string styleName)
		{
			return System.Array.Find (customStyles, s => s.name == styleName);
		}
	}

	[System.AttributeUsage (System.AttributeTargets.Class)]
	public class RequireComponent : System.Attribute
	{
		public RequireComponent (System.Type requiredComponent)
		{
		}
	}
}
