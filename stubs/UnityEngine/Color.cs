// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }

		/// <summary>
		/// Compares each channel exactly in this stub, unlike Unity, whose == also counts colours
		/// within a tiny distance of each other as equal.
		/// </summary>
		public static bool operator ==(Color lhs, Color rhs) { return lhs.r == rhs.r && lhs.g == rhs.g && lhs.b == rhs.b && lhs.a == rhs.a; }
		public static bool operator !=(Color lhs, Color rhs) { return !(lhs == rhs); }
		public override bool Equals(object other) { return other is Color color && this == color; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	}
}
