// Stand-in for the Unity engine's static services: Time, Screen, Application, Debug, PlayerPrefs,
// Input, GUI and Physics. Only the members the game scripts and the example call; GUI draws
// nothing and keeps the last OnGUI pass, Physics works on axis-aligned boxes.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get { return Host.Step * timeScale; } }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		// The scene changes at the end of the frame.
		public static void LoadLevel (int index)
		{
			Host.pendingLevel = index;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Kept in a text file, one key=value a line: PLAYERPREFS_FILE, else playerprefs.txt here.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath {
			get { return System.Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, string> Load ()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string> ();
			if (File.Exists (FilePath))
				foreach (string line in File.ReadAllLines (FilePath)) {
					int split = line.IndexOf ('=');
					if (split > 0)
						prefs [line.Substring (0, split)] = line.Substring (split + 1);
				}
			return prefs;
		}

		public static string GetString (string key)
		{
			string value;
			return Load ().TryGetValue (key, out value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			Dictionary<string, string> prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (FilePath, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static int GetInt (string key)
		{
			int value;
			return int.TryParse (GetString (key), out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// Fed by the host each frame. On a touch platform the first touch also drives mouse button 0.
	/// </summary>
	public static class Input
	{
		public static bool multiTouchEnabled;
		internal static Vector3 mouse, lastMouse;
		internal static bool mouseHeld, wasHeld;
		internal static List<Touch> fingers = new List<Touch> ();

		public static Touch[] touches { get { return fingers.ToArray (); } }
		public static int touchCount { get { return fingers.Count; } }

		public static Touch GetTouch (int index)
		{
			return fingers [index];
		}

		static bool Touching {
			get { return fingers.Count > 0 && Application.platform != RuntimePlatform.LinuxPlayer; }
		}

		public static Vector3 mousePosition {
			get { return Touching ? (Vector3)fingers [0].position : mouse; }
		}

		public static bool GetMouseButton (int button)
		{
			return Touching ? fingers [0].phase != TouchPhase.Ended && fingers [0].phase != TouchPhase.Canceled : mouseHeld;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return GetMouseButton (button) && !wasHeld;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return !GetMouseButton (button) && wasHeld;
		}

		// The mouse's move since the last frame, at the engine's default sensitivity of 0.1.
		public static float GetAxis (string axisName)
		{
			Vector3 move = mousePosition - lastMouse;
			return (axisName == "Mouse X" ? move.x : move.y) * 0.1f;
		}

		// Lifted fingers go; the others stay down, still, until the host moves them.
		internal static void EndFrame ()
		{
			wasHeld = GetMouseButton (0);
			lastMouse = mousePosition;
			fingers.RemoveAll (t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++)
				fingers [i] = new Touch { fingerId = fingers [i].fingerId, position = fingers [i].position, phase = TouchPhase.Stationary };
		}
	}

	/// <summary>
	/// Draws nothing: keeps what the last OnGUI pass drew, a line each, in drawn.
	/// </summary>
	public static class GUI
	{
		public static Color color = new Color (1f, 1f, 1f, 1f);
		public static List<string> drawn = new List<string> ();
		static Vector2 group;

		static void Keep (Rect position, string what)
		{
			position.x += group.x;
			position.y += group.y;
			drawn.Add (what + " " + position);
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			Keep (position, image.name);
		}

		public static void DrawTextureWithTexCoords (Rect position, Texture image, Rect texCoords)
		{
			Keep (position, image.name + " " + texCoords);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Keep (position, "\"" + text + "\"");
		}

		public static void BeginGroup (Rect position)
		{
			group = new Vector2 (position.x, position.y);
		}

		public static void EndGroup ()
		{
			group = new Vector2 (0f, 0f);
		}
	}

	/// <summary>
	/// Enabled box colliders of active scene objects, as axis-aligned boxes.
	/// </summary>
	public static class Physics
	{
		// Callers collect their hits before sending any message, so the scene stays as it is.
		static IEnumerable<BoxCollider> Colliders ()
		{
			foreach (GameObject go in Host.scene)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider && ((BoxCollider)c).enabled)
							yield return (BoxCollider)c;
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast (ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll (origin, direction, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits [0] : new RaycastHit ();
			return hits.Length > 0;
		}

		// Nearest first; a box that the ray starts inside is not hit.
		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (BoxCollider box in Colliders ()) {
				Vector3 min = box.transform.position + box.center - box.size / 2f;
				Vector3 max = min + box.size;
				bool inside = min.x < origin.x && origin.x < max.x && min.y < origin.y && origin.y < max.y && min.z < origin.z && origin.z < max.z;
				float near = 0f, far = maxDistance;
				if ((layerMask & (1 << box.gameObject.layer)) != 0 && !inside
					&& Slab (origin.x, d.x, min.x, max.x, ref near, ref far)
					&& Slab (origin.y, d.y, min.y, max.y, ref near, ref far)
					&& Slab (origin.z, d.z, min.z, max.z, ref near, ref far))
					hits.Add (new RaycastHit { distance = near, transform = box.transform });
			}
			return hits.OrderBy (h => h.distance).ToArray ();
		}

		static bool Slab (float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (System.Math.Abs (direction) < 1e-6f)
				return min <= origin && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = System.Math.Max (near, System.Math.Min (t1, t2));
			far = System.Math.Min (far, System.Math.Max (t1, t2));
			return near <= far;
		}

		static bool Overlap (BoxCollider a, Vector3 at, BoxCollider b)
		{
			Vector3 gap = at + a.center - b.transform.position - b.center;
			Vector3 reach = (a.size + b.size) / 2f - new Vector3 (1e-4f, 1e-4f, 1e-4f);
			return System.Math.Abs (gap.x) < reach.x && System.Math.Abs (gap.y) < reach.y && System.Math.Abs (gap.z) < reach.z;
		}

		/// <summary>
		/// A move into a solid box that the body did not already overlap is refused and both get
		/// OnCollisionEnter; entering a trigger box sends OnTriggerEnter to both.
		/// </summary>
		internal static void Move (Rigidbody body, Vector3 target)
		{
			BoxCollider own = body.GetComponent<BoxCollider> ();
			List<BoxCollider> solid = new List<BoxCollider> (), triggers = new List<BoxCollider> ();
			if (own != null && own.enabled)
				foreach (BoxCollider other in Colliders ())
					if (other.gameObject != body.gameObject && !Overlap (own, body.position, other) && Overlap (own, target, other))
						(other.isTrigger || own.isTrigger ? triggers : solid).Add (other);
			foreach (BoxCollider other in solid) {
				Host.SendAll (body.gameObject, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
				Host.SendAll (other.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
			}
			if (solid.Count > 0)
				return;
			body.position = target;
			foreach (BoxCollider other in triggers) {
				Host.SendAll (other.gameObject, "OnTriggerEnter", own);
				Host.SendAll (body.gameObject, "OnTriggerEnter", other);
			}
		}
	}
}
