// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Attach(new RectTransform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		/// <summary>
		/// True only while this object and all its parents are active.
		/// </summary>
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (activeInHierarchy)
				Engine.Awaken(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T item)
					found.Add(item);
			}
			return found.ToArray();
		}

		/// <summary>
		/// On an object active in the hierarchy, Awake runs at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (activeInHierarchy)
				Engine.Awaken(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>
		/// Finds an active object with the tag, or null.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject gameObject in Engine.objects)
			{
				if (!gameObject.destroyed && gameObject.tag == tag && gameObject.activeInHierarchy)
					return gameObject;
			}
			return null;
		}
	}
}
