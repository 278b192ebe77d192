// Stand-in for the wifi DMX interface that sock talks to: not the device. It listens on this
// machine's UDP port given on its command line, keeps the 512 channel levels and prints a line for
// each change. Orders, one a datagram: "ch <channel 1-512> <level>", "blackout", "full".
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

public class Program
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 9050;
		int[] levels = new int[512];
		UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
		Console.WriteLine("DMX node listening on UDP port " + port);
		while (true)
		{
			IPEndPoint sender = null;
			string order = Encoding.ASCII.GetString(udp.Receive(ref sender));
			string[] words = order.Split(' ');
			int channel, level;
			if (words.Length == 3 && words[0] == "ch" && int.TryParse(words[1], out channel) && int.TryParse(words[2], out level) && channel >= 1 && channel <= 512)
			{
				if (levels[channel - 1] != level)
				{
					levels[channel - 1] = level;
					Console.WriteLine("ch " + channel + " = " + level);
				}
			}
			else if (order == "blackout" || order == "full")
			{
				Array.Fill(levels, order == "full" ? 255 : 0);
				Console.WriteLine("all = " + levels[0]);
			}
			else
			{
				Console.WriteLine("unknown order: " + order);
			}
		}
	}
}
