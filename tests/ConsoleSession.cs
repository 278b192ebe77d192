using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The console as the example host builds it, on a data folder of its own, sending to a DMX
/// receiver on loopback.
/// </summary>
public class ConsoleSession : IDisposable
{
	public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "console-test-" + Guid.NewGuid().ToString("N"));

	readonly UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
	readonly ConcurrentQueue<string> received = new ConcurrentQueue<string>();
	CommandHost host;

	public ConsoleSession()
	{
		Directory.CreateDirectory(DataFolder);
		// Room for a whole cue of 512 orders even while the thread below is kept waiting.
		receiver.Client.ReceiveBufferSize = 1 << 22;
		new Thread(Receive) { IsBackground = true }.Start();
		Restart();
	}

	/// <summary>
	/// A new start of the program on the same data folder.
	/// </summary>
	public void Restart()
	{
		host = new CommandHost(SceneBuilder.Build(DataFolder, "127.0.0.1", ((IPEndPoint)receiver.Client.LocalEndPoint).Port));
	}

	public string Run(params string[] commands)
	{
		StringBuilder output = new StringBuilder();
		foreach (string command in commands)
			output.Append(host.Run(command));
		return output.ToString();
	}

	public GameObject Find(string path)
	{
		return host.Find(path);
	}

	public void NewShow(string name)
	{
		Run("Shows NewShow", "set Shows/NewName/Name " + name, "Shows OkButton");
	}

	/// <summary>
	/// The orders that reached the DMX receiver since the last call.
	/// </summary>
	public List<string> Orders()
	{
		Thread.Sleep(100);
		List<string> orders = new List<string>();
		string order;
		while (received.TryDequeue(out order))
			orders.Add(order);
		return orders;
	}

	/// <summary>
	/// The show as its file holds it.
	/// </summary>
	public Struct_DataToSave ShowFile(string name, string folder = "")
	{
		return (Struct_DataToSave)NetDataConversor.BytesToObj(File.ReadAllBytes(Path.Combine(DataFolder, folder, name + ".foca")));
	}

	void Receive()
	{
		try
		{
			while (true)
			{
				IPEndPoint sender = null;
				received.Enqueue(Encoding.ASCII.GetString(receiver.Receive(ref sender)));
			}
		}
		catch (ObjectDisposedException)
		{
		}
		catch (SocketException)
		{
		}
		catch (NullReferenceException)
		{
			// Disposed before Receive was entered again: the client is gone.
		}
	}

	public void Dispose()
	{
		receiver.Dispose();
		Directory.Delete(DataFolder, true);
	}
}
