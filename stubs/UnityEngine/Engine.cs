// Stand-in for the Unity engine's player loop. Not a Unity class: the host and the tests call it
// to run frames, as the engine itself would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string methodName;
			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Runs one frame of the given length: Start where it is due, Update on every enabled
		/// behaviour active in the hierarchy, the delayed calls that fall due, then the destroys.
		/// </summary>
		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;

			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.destroyed || !gameObject.activeInHierarchy)
					continue;
				foreach (Component component in gameObject.components.ToArray())
				{
					if (component is MonoBehaviour behaviour && behaviour.enabled)
						running.Add(behaviour);
				}
			}
			foreach (MonoBehaviour behaviour in running)
			{
				if (!behaviour.started && IsRunning(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in running)
			{
				if (behaviour.started && IsRunning(behaviour))
					Call(behaviour, "Update");
			}

			List<PendingInvoke> due = invokes.FindAll(pending => pending.time <= Time.time);
			due.Sort((a, b) => a.time.CompareTo(b.time));
			foreach (PendingInvoke pending in due)
			{
				invokes.Remove(pending);
				if (!pending.target.destroyed)
					Call(pending.target, pending.methodName);
			}

			FlushDestroys();
		}

		/// <summary>
		/// Drops every object, delayed call and the clock, so a new scene starts clean.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects)
				gameObject.destroyed = true;
			objects.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			Time.time = 0;
		}

		static bool IsRunning(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Awake on every component of the object and its active children that has not had it.
		/// </summary>
		internal static void Awaken(GameObject gameObject)
		{
			foreach (Component component in gameObject.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && !behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
					Awaken(child.gameObject);
			}
		}

		static void Call(MonoBehaviour behaviour, string methodName)
		{
			Type type = behaviour.GetType();
			MethodInfo method;
			if (!methods.TryGetValue((type, methodName), out method))
			{
				method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[(type, methodName)] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		static void FlushDestroys()
		{
			List<Object> destroying = new List<Object>(pendingDestroy);
			pendingDestroy.Clear();
			foreach (Object obj in destroying)
			{
				if (obj is GameObject gameObject)
				{
					gameObject.transform.Link(null);
					MarkDestroyed(gameObject);
				}
				else if (obj is Component component && !component.destroyed)
				{
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
			}
			objects.RemoveAll(gameObject => gameObject.destroyed);
		}

		static void MarkDestroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			foreach (Transform child in gameObject.transform.children)
				MarkDestroyed(child.gameObject);
		}
	}
}
