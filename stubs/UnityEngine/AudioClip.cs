// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// A clip that holds no sound: the stand-in plays nothing.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}
}
