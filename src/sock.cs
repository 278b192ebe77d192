using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Sends levels to the wifi DMX interface: one plain ASCII datagram per order, over an unconnected
/// UDP socket, so a missing interface does not stop the console.
/// </summary>
public class sock : MonoBehaviour {

	public static sock instance;

	// The interface's IP address and UDP port, set in the scene.
	public string ip;
	public int port;

	Socket socket;

	void Awake ()
	{
		instance = this;
		socket = new Socket (AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
	}

	/// <summary>
	/// One channel, counted from 1, at a level from 0 to 255.
	/// </summary>
	public void enviarwifiDMX (int channel, int level)
	{
		Enviar ("ch " + channel + " " + level);
	}

	/// <summary>
	/// The interface's blackout: every channel to 0.
	/// </summary>
	public void Wifipanico ()
	{
		Enviar ("blackout");
	}

	/// <summary>
	/// The interface's full: every channel to 255.
	/// </summary>
	public void Wififull ()
	{
		Enviar ("full");
	}

	void Enviar (string order)
	{
		socket.SendTo (Encoding.ASCII.GetBytes (order), new IPEndPoint (IPAddress.Parse (ip), port));
	}
}
