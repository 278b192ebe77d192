// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		/// <summary>
		/// An object that becomes active in the hierarchy through its new parent is awoken.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			bool wasActive = gameObject.activeInHierarchy;
			Link(newParent);
			if (!wasActive && gameObject.activeInHierarchy)
				Engine.Awaken(gameObject);
		}

		internal void Link(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}
}
