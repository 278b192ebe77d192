// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[field: NonSerialized]
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}
}
