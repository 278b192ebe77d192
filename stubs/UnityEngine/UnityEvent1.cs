// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine.Events
{
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		/// <summary>
		/// A call that takes no argument, as the editor can set on an event that passes one.
		/// </summary>
		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in calls.ToArray())
			{
				if (call is UnityAction<T0> withArgument)
					withArgument(arg0);
				else
					((UnityAction)call)();
			}
		}
	}
}
