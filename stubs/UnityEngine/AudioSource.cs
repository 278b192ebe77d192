// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		/// <summary>
		/// Plays nothing: there is no sound device.
		/// </summary>
		public void Play()
		{
		}
	}
}
