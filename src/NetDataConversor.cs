using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Turns the show data into the bytes of a show file and back.
/// </summary>
public class NetDataConversor {

	public static byte[] ObjToBytes(object obj)
	{
		BinaryFormatter formatter = new BinaryFormatter ();
		using (MemoryStream stream = new MemoryStream ()) {
			formatter.Serialize (stream, obj);
			return stream.ToArray ();
		}
	}

	/// <summary>
	/// Throws when the bytes do not decode, as for a damaged file.
	/// </summary>
	public static object BytesToObj(byte[] bytes)
	{
		BinaryFormatter formatter = new BinaryFormatter ();
		using (MemoryStream stream = new MemoryStream (bytes)) {
			return formatter.Deserialize (stream);
		}
	}
}
