// Stand-in for the Unity engine: cameras, sphere colliders and rays, audio and the animator.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox,
		Color
	}

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags;
		public float fieldOfView = 60;

		/// <summary>For the viewport centre: a ray from the camera along its forward direction.</summary>
		public Ray ViewportPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation.forward);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	/// <summary>A sphere around its object's position.</summary>
	public class Collider : Behaviour
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public static class Physics
	{
		/// <summary>The nearest collider whose sphere the ray enters within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Engine.All<Collider>())
			{
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot(oc, ray.direction);
				float disc = b * b - (Vector3.Dot(oc, oc) - c.radius * c.radius);
				float t = disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
				if (t >= 0 && t <= maxDistance && t < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
			}
			return hitInfo.collider != null;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public float pitch = 1, volume = 1, time;

		public void Play() { Set(true, time, "plays " + clip.name + " from " + time); }
		public void Pause() { Set(false, time, "paused at " + time); }
		public void Stop() { Set(false, 0, "stopped"); }
		void OnDisable() { Stop(); }

		void Set(bool playing, float at, string message)
		{
			isPlaying = playing;
			time = at;
			Debug.Log(name + " " + message);
		}

		internal void Advance(float deltaTime)
		{
			if (!isPlaying)
				return;
			time += deltaTime * pitch;
			if (time >= clip.length && loop)
				time -= clip.length;
			else if (time >= clip.length)
				Stop();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName)
		{
			Debug.Log(name + " plays " + stateName);
		}
	}
}
