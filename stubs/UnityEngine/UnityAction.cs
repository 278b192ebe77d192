// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);
}
