// The board job's sockets: the lobby socket's client left during a pending receive, which must not end the
// program.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;
using Xunit;

public class BoardJobTests : EngineTest
{
	static string Text(string name)
	{
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no " + name + "\n" + HostRun.Screen());
		return go.GetComponent<UILabel>().text;
	}

	static GameServer.Room Room()
	{
		lock (GameServer.Account.Gate) return GameServer.Room.All.LastOrDefault(r => r.Seats.Any(s => !s.Computer));
	}

	// The lobby socket's client closed while its receive is pending (leaving a game, logging out): the receive's
	// end comes on a pool thread, where an exception would end this process.
	[Fact]
	public void TheLobbySocketLeftDuringAReceive_EndsItsConnectionOnly()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		UnityHelper.Network.SocketClient client = new UnityHelper.Network.SocketClient();
		client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		using (TcpClient server = listener.AcceptTcpClient())
		{
			Assert.True(client.Connected);
			client.Disconnect();
			Thread.Sleep(300);
			Assert.False(client.Connected);
		}
		listener.Stop();
	}
}
