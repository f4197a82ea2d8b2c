// Stand-in for the Unity engine (not Unity): colliders, a sphere raycast, audio, camera, GUI elements and IMGUI,
// as far as src/ uses them. No physics simulation: wheel rpm, triggers and collisions come from the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A sphere of the given radius about its transform.</summary>
	public class Collider : Component { public float radius = 1; }

	public class WheelCollider : Collider { public float rpm, motorTorque, brakeTorque, steerAngle; }

	public class Collision { public Transform transform; }

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		/// <summary>The nearest collider that the ray meets within distance, leaving out those it starts in.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = default;
			foreach (var c in Engine.Objects.SelectMany(o => o.components.OfType<Collider>()))
			{
				var v = c.transform.position - origin;
				float along = Vector3.Dot(v, direction), r2 = c.radius * c.radius, inside = r2 - (Vector3.Dot(v, v) - along * along);
				if (Vector3.Dot(v, v) <= r2 || inside < 0) continue;
				float at = along - System.MathF.Sqrt(inside);
				if (at >= 0 && at <= distance) { distance = at; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class Rigidbody : Component { public Vector3 centerOfMass; }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public AudioClip clip;
		public bool loop;
		public void Play() => Engine.Log("play " + clip?.name + (loop ? " (looping)" : ""));
		/// <summary>Nothing is playing here to stop.</summary>
		public void Stop() { }
		public void PlayOneShot(AudioClip sound) => Engine.Log("sound " + sound?.name);
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Texture2D : Object { }

	/// <summary>A screen image: transform x,y place it as a fraction of the screen, pixelInset offsets and sizes it.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		/// <summary>In pixels from the bottom-left.</summary>
		public Rect GetScreenRect() => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		public bool HitTest(Vector2 screenPoint) => GetScreenRect().Contains(screenPoint);
	}

	public class GUIText : Behaviour { public string text; }

	public class GUIStyle
	{
		public int fontSize;
		public static GUIStyle none => new GUIStyle();
	}

	/// <summary>IMGUI: records what each frame draws (rects from the top-left); a press that begins in a button clicks it.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static void Label(Rect r, string text, GUIStyle style) => drawn.Add($"label \"{text}\" {r}");
		public static void DrawTexture(Rect r, Texture2D image) => drawn.Add($"texture [{image?.name}] {r}");
		public static bool Button(Rect r, string text) => Pressed(r, $"button \"{text}\" {r}");
		public static bool Button(Rect r, Texture2D image) => Pressed(r, $"button [{image?.name}] {r}");
		public static bool Button(Rect r, Texture2D image, GUIStyle style) => Button(r, image);
		static bool Pressed(Rect r, string what)
		{
			drawn.Add(what);
			return Input.touches.Exists(t => t.phase == TouchPhase.Began && r.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}
	}
}
