// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Straight lines between the keys; before the first and after the last, their values.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1];
					Keyframe b = keys[i];
					return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
