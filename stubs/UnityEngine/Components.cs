// Stand-in for Unity's engine: animation, rendering, particles, audio, camera and 2D physics hold state only; nothing is drawn and nothing is heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		internal readonly List<int> triggers = new List<int>();
		internal readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

		public static int StringToHash(string name) { return name.Aggregate(17, (hash, c) => hash * 31 + c); }

		public void SetTrigger(int id) { triggers.Add(id); }

		public void SetBool(int id, bool value) { bools[id] = value; }
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
		public Color color = new Color(1, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() { PlayClipAtPoint(clip, transform.position, volume); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine("Sound " + clip.name + " at volume " + volume.ToString(CultureInfo.InvariantCulture));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Find<Camera>().FirstOrDefault(); } }

		// Screen units are world units.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		// The box of a collider is its object's position plus or minus half its localScale.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			var hit = Engine.Find<BoxCollider2D>().FirstOrDefault(box => box.enabled
				&& Math.Abs(origin.x - box.transform.position.x) <= box.transform.localScale.x / 2
				&& Math.Abs(origin.y - box.transform.position.y) <= box.transform.localScale.y / 2);
			return new RaycastHit2D { collider = hit };
		}
	}
}
