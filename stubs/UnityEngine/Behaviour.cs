// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
