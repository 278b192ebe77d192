// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>
		/// Calls the method of that name, private ones too, after the given seconds.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { target = this, methodName = methodName, time = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(pending => pending.target == this && pending.methodName == methodName);
		}
	}
}
