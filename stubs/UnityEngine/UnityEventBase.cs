// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> calls = new List<Delegate>();

		/// <summary>
		/// A copy for a copied object: a listener on a part that was copied calls the copy's part.
		/// </summary>
		internal UnityEventBase CopyWith(Func<object, object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate call in calls)
			{
				object target = map(call.Target);
				copy.calls.Add(target == call.Target ? call : Delegate.CreateDelegate(call.GetType(), target, call.Method));
			}
			return copy;
		}
	}
}
