using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the console: builds the scene, then runs one command from each line of standard input.
/// Settings: --data FOLDER (the show files) and --dmx ADDRESS:PORT (the DMX interface).
/// </summary>
public class Program
{
	public static void Main(string[] args)
	{
		string dataFolder = "data";
		string dmx = "127.0.0.1:9050";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data")
				dataFolder = args[i + 1];
			else if (args[i] == "--dmx")
				dmx = args[i + 1];
		}
		int colon = dmx.LastIndexOf(':');

		GameObject root = SceneBuilder.Build(Path.GetFullPath(dataFolder), dmx.Substring(0, colon), int.Parse(dmx.Substring(colon + 1)));
		CommandHost host = new CommandHost(root);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(host.Run(line));
		}
	}
}
