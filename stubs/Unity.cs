// Stands in for the Unity engine: a GameObject with its components, coroutines that a static frame step
// resumes in game time, Screen and Application, which keep what was set or asked.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		private readonly List<MonoBehaviour> components = new();

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
	}

	public class MonoBehaviour
	{
		private static readonly List<(float at, IEnumerator routine)> routines = new();

		/// <summary>
		/// Kept on MonoBehaviour rather than Unity's Time, and it advances only through Step.
		/// </summary>
		public static float time;

		public GameObject gameObject { get; internal set; }

		public void StartCoroutine(IEnumerator routine) => Resume(routine);

		public static void Step(float delta)
		{
			time += delta;
			foreach ((float at, IEnumerator routine) waiting in routines.ToArray())
			{
				if (waiting.at <= time)
				{
					routines.Remove(waiting);
					Resume(waiting.routine);
				}
			}
		}

		private static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add((time + (wait == null ? 0f : wait.seconds), routine));
			}
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) => this.seconds = seconds;

		public readonly float seconds;
	}

	public enum ScreenOrientation
	{
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
	}

	public static class Application
	{
		public static string openedURL;
		public static bool quit;

		/// <summary>
		/// These only record the URL and set quit. Unity opens the URL and ends the player, while
		/// here the program keeps running.
		/// </summary>
		public static void OpenURL(string url) => openedURL = url;

		public static void Quit() => quit = true;
	}
}
