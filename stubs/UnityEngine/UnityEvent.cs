// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine.Events
{
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}
}
