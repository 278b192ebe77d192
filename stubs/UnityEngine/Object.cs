// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;
using System.Collections.Generic;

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
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject gameObject = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			ObjectCopier.Copy(gameObject, copies);
			return (T)copies[original];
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
