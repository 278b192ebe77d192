// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string objectName;

		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies the object with its children and components. References that point inside the
		/// copied object point to the copy's own parts.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			return ObjectCopier.Copy(original, null);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject gameObject)
			{
				return (T)(Object)ObjectCopier.Copy(gameObject, null);
			}
			Component component = (Component)(Object)original;
			System.Collections.Generic.Dictionary<Object, Object> copies = new System.Collections.Generic.Dictionary<Object, Object>();
			ObjectCopier.Copy(component.gameObject, copies);
			return (T)copies[component];
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.pendingDestroy.Add(obj);
		}
	}
}
