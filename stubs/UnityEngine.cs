// A stand-in for the Unity engine, which can't run here: only the UnityEngine members
// that the scripts in src/ call, plus what a host needs to build a scene and drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static readonly Vector2 zero;
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z)); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	// Held as Euler angles in degrees, turned in the order z, x, y.
	public struct Quaternion
	{
		internal Vector3 euler;
		public static readonly Quaternion identity;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return "(" + x + ", " + y + ", " + width + ", " + height + ")"; }
	}

	// Only the 2D part that GUI uses: x' = m00 x + m01 y + m03, y' = m10 x + m11 y + m13.
	public struct Matrix4x4
	{
		float m00, m01, m03, m10, m11, m13;
		public static readonly Matrix4x4 identity = new Matrix4x4 { m00 = 1, m11 = 1 };
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			double angle = q.euler.z * Math.PI / 180;
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
			return new Matrix4x4 { m00 = cos * s.x, m01 = -sin * s.y, m03 = pos.x, m10 = sin * s.x, m11 = cos * s.y, m13 = pos.y };
		}
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4 { m00 = a.m00 * b.m00 + a.m01 * b.m10, m01 = a.m00 * b.m01 + a.m01 * b.m11, m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03,
				m10 = a.m10 * b.m00 + a.m11 * b.m10, m11 = a.m10 * b.m01 + a.m11 * b.m11, m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13 };
		}
		public Matrix4x4 inverse
		{
			get
			{
				float det = m00 * m11 - m01 * m10;
				return new Matrix4x4 { m00 = m11 / det, m01 = -m01 / det, m03 = (m01 * m13 - m11 * m03) / det, m10 = -m10 / det, m11 = m00 / det, m13 = (m10 * m03 - m00 * m13) / det };
			}
		}
		public Vector3 MultiplyPoint(Vector3 p) { return new Vector3(m00 * p.x + m01 * p.y + m03, m10 * p.x + m11 * p.y + m13, p.z); }
	}

	public class Object
	{
		public string name;

		// A clone in the scene with the original's tag and its own copies of the original's components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original, clone = new GameObject(from.name + "(Clone)", from.tag);
			foreach (Component c in from.components)
				if (!(c is Transform))
					clone.Add((Component)c.MemberwiseClone());
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		// The objects in the scene; a prefab is made with inScene false and stays out of it.
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name, string tag = "Untagged", bool inScene = true)
		{
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			if (inScene)
				scene.Add(this);
		}

		public Rigidbody rigidbody { get { return components.OfType<Rigidbody>().FirstOrDefault(); } }
		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
		internal Component Add(Component c) { c.gameObject = this; components.Add(c); return c; }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public static GameObject FindGameObjectWithTag(string tag) { return scene.Find(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.FindAll(g => g.tag == tag).ToArray(); }

		// Calls the named method, public or not, on each component that has it; each OnGUI starts
		// from an identity GUI.matrix, as in Unity.
		public void SendMessage(string message)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				if (m == null)
					continue;
				if (message == "OnGUI")
					GUI.matrix = Matrix4x4.identity;
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.components.OfType<Renderer>().FirstOrDefault(); } }
	}

	public class MonoBehaviour : Component { }
	public class Animator : Component { }

	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		public Quaternion rotation { get { return new Quaternion { euler = eulerAngles }; } set { eulerAngles = value.euler; } }
		public Vector3 forward
		{
			get
			{
				double yaw = eulerAngles.y * Math.PI / 180, pitch = eulerAngles.x * Math.PI / 180;
				return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
			}
		}
		public void Rotate(float x, float y, float z) { eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360); }
	}

	public class Rigidbody : Component
	{
		public Vector3 force;	// all that AddForce was given, for the host
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offset = new Dictionary<string, Vector2>(), scale = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string property, Vector2 value) { offset[property] = value; }
		public void SetTextureScale(string property, Vector2 value) { scale[property] = value; }
		public Vector2 GetTextureOffset(string property) { return offset[property]; }
		public Vector2 GetTextureScale(string property) { return scale[property]; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public string name;
	}

	public enum KeyCode { Escape }

	// The host fills down and up with the keys that went down or up in this frame.
	public static class Input
	{
		public static readonly List<KeyCode> down = new List<KeyCode>(), up = new List<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	// Screen and Time are set by the host.
	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	// What GUI drew: the Texture or the GUIStyle, its rect, and the GUI.matrix in force.
	public record Drawn(object what, Rect rect, Matrix4x4 matrix);

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Vector3? click;	// the host's click in this frame, in screen pixels
		public static readonly List<Drawn> drawn = new List<Drawn>();

		public static void DrawTexture(Rect rect, Texture image) { drawn.Add(new Drawn(image, rect, matrix)); }

		public static bool Button(Rect rect, string text, GUIStyle style)
		{
			drawn.Add(new Drawn(style, rect, matrix));
			return click.HasValue && rect.Contains(matrix.inverse.MultiplyPoint(click.Value));
		}
	}

	public static class GUIUtility
	{
		// Turns GUI.matrix by angle degrees about pivot, clockwise on screen for a positive angle.
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			Vector3 one = new Vector3(1, 1, 1);
			GUI.matrix = GUI.matrix * Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), new Quaternion { euler = new Vector3(0, 0, angle) }, one)
				* Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, one);
		}
	}
}
