// Part net: the web API's failed answers (WebRequest -> NetworkMGR -> HTTP -> callback), and the sockets'
// packets (AES256, the 24-byte header, SocketClient/LobbyClient/GameClient). The game server is a listener on
// 127.0.0.1 that the test starts on a free port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using dalmeTra.BlueMarbleM.Client;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class NetTests : EngineTest
{
	const string SecretKey = "test-secret-0123"; // the user's secret key a login would give; the test makes it

	// ---------------------------------------------------------------- the web API

	// The failures the game server's stand-in never gives: an HTTP error, and an answer that is not JSON.
	public enum Failure { HttpError, NotJson }

	[Theory]
	[InlineData(Failure.HttpError)]
	[InlineData(Failure.NotJson)]
	public void FailedRequest_StillReachesTheCallback_AsAFailedReply(Failure failure)
	{
		// The handler ignores the path and returns a status code with a UTF-8 body: 503 with
		// "busy", or 200 with HTML that JSON parsing cannot accept.
		using (var server = new TestServer(path => failure == Failure.HttpError ? Reply(503, "busy") : Reply(200, "<html>maintenance</html>")))
		{
			WebResponse.ResponseData got = null;
			WebRequest.ServerList(r => got = r);

			// A callback that never runs would leave got null; Pump gives up after its timeout, so
			// the test fails instead of hanging.
			Assert.True(Pump(() => got != null), "a failed request never reached its callback");
			Assert.False(got.Success);
			// Only the HTTP error has a status code to compare; for the non-JSON body the reply
			// must at least carry a message.
			if (failure == Failure.HttpError) Assert.Equal(503, got.ResponseCode);
			else Assert.False(string.IsNullOrEmpty(got.ResponseMessage));
			Assert.True(SingletonGO<NetworkMGR>.Instance.IsStateIdle);
		}
	}

	// ---------------------------------------------------------------- packets and sockets

	[Fact]
	public void LobbySocket_ConnectsWhenTheLobbyLoads_UntilTheServerAnswers_AnswersPingsEncrypted_AndReconnectsWhenDropped()
	{
		// The listener is created on this port but not started, so the client's first connection
		// attempts find nothing there.
		int port = TestServer.FreePort();
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		try
		{
			SingletonGO<UserAccount>.Instance.UserLogin.UserSecretKey = SecretKey;
			SingletonGO<UserAccount>.Instance.UserInfo.UserId = 901;
			// The single server entry points at the test's own port, and the lobby socket is
			// expected to connect to it once the Lobby scene loads.
			SingletonGO<NetworkMGR>.Instance.ResponseServerList(new Dictionary<int, NetworkMGR.ServerInfo>
			{
				{ 1, new NetworkMGR.ServerInfo { Group = 1, Address = "127.0.0.1", Port = port } },
			});
			LobbyClient lobby = LobbyClient.Instance;
			// Registers an empty Lobby scene so LoadScene has something to load.
			UnityEngine.SceneManagement.SceneManager.RegisterScene("Lobby", () => { });
			UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");

			// the lobby server does not answer yet: the client keeps trying
			Player.RunFrames(90);
			Assert.False(lobby.Connected);
			// The listener starts only after 90 frames in which every connection attempt failed,
			// so the connection accepted below shows the client retried.
			listener.Start();
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			Assert.True(Pump(() => accept.IsCompleted), "the lobby socket never connected");
			using (TcpClient peer = accept.Result)
			{
				NetworkStream stream = peer.GetStream();
				Frame init = Frame.Read(stream);
				Assert.Equal(RequestPacketDefine.INIT_LOBBY_C2S, init.Command);
				Assert.Equal(0, init.Encrypt);
				JObject initBody = JObject.Parse(Encoding.UTF8.GetString(init.Body));
				Assert.Equal(901, (long)initBody["UserID"]);
				Assert.Equal(AppSettings.Instance.ApplicationVersion, (string)initBody["AppVer"]);

				// The server's ping goes out plain with an empty JSON object; the reply must come
				// back under the client's command, encrypted with the secret key.
				Frame.Write(stream, ResponsePacketDefine.PING, 0, Encoding.UTF8.GetBytes("{}"));
				// Available of at least 24 means a whole header is buffered, so Frame.Read will
				// not wait on it.
				Assert.True(Pump(() => peer.Available >= 24), "the ping was not answered");
				Frame heartBeat = Frame.Read(stream);
				Assert.Equal(RequestPacketDefine.PING, heartBeat.Command);
				Assert.Equal(1, heartBeat.Encrypt);
				Assert.Equal(heartBeat.Body.Length, heartBeat.Length);
				Assert.Equal(901, (long)JObject.Parse(Decrypt(heartBeat.Body, SecretKey))["UserID"]);
				Assert.True(lobby.Connected);
			}

			// the server drops the connection: the lobby connects again and starts over
			accept = listener.AcceptTcpClientAsync();
			// Leaving the using block closed the first peer, so a second accept proves a
			// reconnect, and its first frame must again be the init.
			Assert.True(Pump(() => accept.IsCompleted), "the lobby socket did not reconnect");
			using (TcpClient peer = accept.Result)
				Assert.Equal(RequestPacketDefine.INIT_LOBBY_C2S, Frame.Read(peer.GetStream()).Command);
		}
		finally { listener.Stop(); }
	}

	[Fact]
	public void SocketClient_SplitsAndJoinsFramesFromTheStream_AndDecryptsFlaggedBodies()
	{
		// Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			SingletonGO<UserAccount>.Instance.UserLogin.UserSecretKey = SecretKey;
			var client = new UnityHelper.Network.SocketClient();
			var got = new List<string>();
			client.AddPacketEventListener(200101, e => got.Add("a:" + e.RawPacket));
			client.AddPacketEventListener(200102, e => got.Add("b:" + e.RawPacket));
			// A persistent listener and two ordinary ones cover both registration kinds; each
			// records its body text with a tag.
			client.AddPersistentPacketEventListener(200103, e => got.Add("c:" + e.RawPacket));
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			// Connect is synchronous, so the socket is connected here and accept.Result does not
			// wait.
			Assert.True(client.Connected);
			using (TcpClient peer = accept.Result)
			{
				NetworkStream stream = peer.GetStream();
				// two frames in one write, then one frame cut in two writes, its body encrypted
				byte[] two = Frame.Bytes(200101, 0, Encoding.UTF8.GetBytes("{\"n\":1}")).Concat(Frame.Bytes(200102, 0, Encoding.UTF8.GetBytes("{\"n\":2}"))).ToArray();
				stream.Write(two, 0, two.Length);
				// The encrypted 7-byte body pads to 16, making a 40-byte frame; the first write of
				// 30 bytes holds the header and 6 body bytes, and the remaining 10 follow.
				byte[] third = Frame.Bytes(200103, 1, Encrypt("{\"n\":3}", SecretKey));
				stream.Write(third, 0, 30);
				stream.Flush();
				// The pause makes the two pieces arrive as separate reads, so the client must join
				// a frame split across reads.
				Thread.Sleep(50);
				stream.Write(third, 30, third.Length - 30);

				Assert.True(Pump(() => { client.Update(); client.Dispatch(); return got.Count == 3; }), "got: " + string.Join(" ", got));
				Assert.Equal(new[] { "a:{\"n\":1}", "b:{\"n\":2}", "c:{\"n\":3}" }, got);
			}
		}
		finally { listener.Stop(); }
	}

	[Fact]
	public void SocketClient_BeginConnect_ReadsAHeaderAndABodyThatComeInPieces_UntilDisconnected()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			var client = new UnityHelper.Network.SocketClient();
			var got = new List<string>();
			client.AddPacketEventListener(200101, e => got.Add("a:" + e.RawPacket.Length));
			client.AddPacketEventListener(200102, e => got.Add("b:" + e.RawPacket));
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			// BeginConnect returns at once, so accept.Result is what waits for the connection.
			client.BeginConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			using (TcpClient peer = accept.Result)
			{
				NetworkStream stream = peer.GetStream();
				// the header cut after 6 bytes, the 3008-byte body after 1000, then a whole frame
				byte[] first = Frame.Bytes(200101, 0, Encoding.UTF8.GetBytes("{\"t\":\"" + new string('x', 3000) + "\"}"));
				byte[] second = Frame.Bytes(200102, 0, Encoding.UTF8.GetBytes("{\"n\":2}"));
				stream.Write(first, 0, 6);
				Thread.Sleep(50);
				stream.Write(first, 6, 1018);
				Thread.Sleep(50);
				stream.Write(first.Skip(1024).Concat(second).ToArray(), 0, first.Length - 1024 + second.Length);

				Assert.True(Pump(() => { client.Update(); client.Dispatch(); return got.Count == 2; }), "got: " + string.Join(" ", got));
				Assert.Equal(new[] { "a:3008", "b:{\"n\":2}" }, got);
				// the next header's read is pending when the client disconnects
				client.Disconnect();
				Player.RunFrames(30);
				Assert.False(client.Connected);
			}
		}
		finally { listener.Stop(); }
	}

	[Fact]
	public void GameSocket_SendsJoinPlainAndOtherCommandsEncrypted_AndDispatchesTheServersReply()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			SingletonGO<UserAccount>.Instance.UserLogin.UserSecretKey = SecretKey;
			GameClient game = GameClient.Instance;
			PacketEvent received = null;
			game.AddPacketEventListener(300105, e => received = e);
			Task<TcpClient> accept = listener.AcceptTcpClientAsync();
			// Connect reports success by its return value.
			Assert.True(game.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
			using (TcpClient peer = accept.Result)
			{
				NetworkStream stream = peer.GetStream();
				game.Send(RequestPacketDefine.JOIN_GAME, new Dictionary<string, object> { { "RoomIdx", 12 } });
				game.Send(300104, new Dictionary<string, object> { { "Dice", 6 } });

				Frame join = Frame.Read(stream);
				Assert.Equal(RequestPacketDefine.JOIN_GAME, join.Command);
				Assert.Equal(0, join.Encrypt);
				Assert.Equal(12, (int)JObject.Parse(Encoding.UTF8.GetString(join.Body))["RoomIdx"]);
				Frame move = Frame.Read(stream);
				Assert.Equal(300104, move.Command);
				Assert.Equal(1, move.Encrypt);
				Assert.Equal(6, (int)JObject.Parse(Decrypt(move.Body, SecretKey))["Dice"]);

				// Index 9 travels in header bytes 10 to 13, and the client is expected to keep it
				// as LastPacketIndex.
				Frame.Write(stream, 300105, 1, Encrypt("{\"Turn\":4}", SecretKey), index: 9);
				// Pump's condition calls Update and Dispatch itself because this SocketClient is
				// built by the test, not driven by engine frames; the condition holds only once
				// all three listeners have fired.
				Assert.True(Pump(() => received != null), "the server's packet was not dispatched");
				Assert.Equal(4, received.GetIntegerValue("Turn"));
				Assert.Equal(9, game.LastPacketIndex);
			}
		}
		finally { listener.Stop(); }
	}

	// ---------------------------------------------------------------- helpers

	/// <summary>Runs frames until the condition holds (at most a few seconds of real time).</summary>
	static bool Pump(Func<bool> condition, int milliseconds = 8000)
	{
		// Real time bounds the loop, not a frame count, because the socket and HTTP work proceeds
		// on the clock while frames merely let the engine notice it.
		DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
		while (DateTime.UtcNow < end)
		{
			if (condition()) return true;
			Player.RunFrames(1);
			Thread.Sleep(2);
		}
		// The condition is checked once more after the deadline, so a state reached during the
		// last sleep still counts as success.
		return condition();
	}

	/// <summary>
	/// Pairs a status code with a UTF-8 body, the shape TestServer's handler returns.
	/// </summary>
	static Tuple<int, byte[]> Reply(int status, string body) { return Tuple.Create(status, Encoding.UTF8.GetBytes(body)); }

	/// <summary>
	/// Builds the AES-256 cipher both helpers share. The UTF-8 key is copied into the front of a
	/// 32-byte array and the rest stays zero: the 16-byte test secret fills bytes 0 to 15. A key
	/// longer than 32 bytes makes BlockCopy throw.
	/// </summary>
	static Aes Cipher(string key)
	{
		Aes aes = Aes.Create();
		byte[] k = new byte[32];
		byte[] given = Encoding.UTF8.GetBytes(key);
		Buffer.BlockCopy(given, 0, k, 0, given.Length);
		aes.Key = k;
		// A fixed IV lets Encrypt and Decrypt agree without sending one alongside the data.
		aes.IV = new byte[16];
		return aes;
	}

	static byte[] Encrypt(string text, string key)
	{
		// EncryptCbc uses PKCS7 padding by default, so the 7-byte "{\"n\":3}" becomes 16 bytes of
		// ciphertext.
		using (Aes aes = Cipher(key)) return aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
	}

	static string Decrypt(byte[] data, string key)
	{
		using (Aes aes = Cipher(key)) return Encoding.UTF8.GetString(aes.DecryptCbc(data, aes.IV));
	}

	/// <summary>A socket frame: body length, command, encrypt flag, compress flag, index (4 bytes each but the flags), 10 reserved, body.</summary>
	sealed class Frame
	{
		/// <summary>
		/// Compress is read from byte 9, but Bytes always leaves that byte zero.
		/// </summary>
		public int Length, Command, Encrypt, Compress, Index;
		public byte[] Body;

		/// <summary>
		/// Lays out the 24-byte header little-endian. Length sits at 0 to 3, command at 4 to 7, the
		/// encrypt flag at byte 8, and the index at 10 to 13; bytes 14 to 23 stay zero. A 7-byte
		/// body gives a 31-byte frame.
		/// </summary>
		public static byte[] Bytes(int command, int encrypt, byte[] body, int index = 0)
		{
			byte[] b = new byte[24 + body.Length];
			// The length field counts the body as sent (ciphertext when encrypted), never the
			// header.
			BitConverter.GetBytes(body.Length).CopyTo(b, 0);
			BitConverter.GetBytes(command).CopyTo(b, 4);
			b[8] = (byte)encrypt;
			BitConverter.GetBytes(index).CopyTo(b, 10);
			body.CopyTo(b, 24);
			return b;
		}

		public static void Write(Stream s, int command, int encrypt, byte[] body, int index = 0)
		{
			byte[] b = Bytes(command, encrypt, body, index);
			s.Write(b, 0, b.Length);
			// The flush pushes the frame out at once, so the client can read it within Pump's
			// wait.
			s.Flush();
		}

		public static Frame Read(NetworkStream s)
		{
			// Without a timeout, a client that never sends would block the test forever; with it,
			// Read throws IOException after 8 seconds.
			s.ReadTimeout = 8000;
			byte[] h = Exactly(s, 24);
			Frame f = new Frame
			{
				Length = BitConverter.ToInt32(h, 0),
				Command = BitConverter.ToInt32(h, 4),
				Encrypt = h[8],
				Compress = h[9],
				Index = BitConverter.ToInt32(h, 10),
			};
			// The body read trusts the header's length, so a zero length yields an empty body
			// without touching the stream.
			f.Body = Exactly(s, f.Length);
			return f;
		}

		/// <summary>
		/// NetworkStream.Read may return fewer bytes than asked when data arrives in pieces, so
		/// this loops until n bytes are filled. A return of zero means the peer closed, which
		/// becomes EndOfStreamException instead of a short array.
		/// </summary>
		static byte[] Exactly(Stream s, int n)
		{
			byte[] b = new byte[n];
			int got = 0;
			while (got < n)
			{
				int r = s.Read(b, got, n - got);
				if (r <= 0) throw new EndOfStreamException();
				got += r;
			}
			return b;
		}
	}
}
