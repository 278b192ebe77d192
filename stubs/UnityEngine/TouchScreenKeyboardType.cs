// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		ASCIICapable
	}
}
