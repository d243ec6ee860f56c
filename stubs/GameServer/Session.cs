// The game server's plain stand-in: one TCP client of the lobby or game socket. Packets are framed as the
// client's code writes and reads them (src/UnityHelper/Network/PacketSend.cs, PacketHeader.cs, SocketClient.cs):
// a 24-byte header (body size int32, command int32, encrypt byte, compress byte, index int32, 10 reserved
// bytes, little-endian) and a UTF-8 JSON body, AES256-encrypted when the encrypt byte is 1 (src/AES256.cs:
// CBC, PKCS7, a zero IV, the key the player's secret key's UTF-8 bytes padded to 32 bytes).
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Session
	{
		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly object sendGate = new object();
		internal readonly SocketListener Listener;

		/// <summary>The player of this connection, known from the first packet naming its UserID.</summary>
		public Account Player;

		/// <summary>A group's own state for this connection (a room, a seat...), as it likes.</summary>
		public object Tag;

		public bool Connected { get; private set; }

		internal Session(TcpClient client, SocketListener listener)
		{
			this.client = client;
			Listener = listener;
			stream = client.GetStream();
			Connected = true;
		}

		/// <summary>Sends a packet of that command; the body (a JObject or any object) as JSON, encrypted with the player's key when the player is known.</summary>
		public void Send(int command, object body)
		{
			string json = body == null ? "" : body is JToken ? ((JToken)body).ToString(Formatting.None) : JsonConvert.SerializeObject(body);
			bool encrypt = Player != null && !string.IsNullOrEmpty(Player.SecretKey) && json.Length > 0;
			byte[] content = json.Length == 0 ? new byte[0] : encrypt ? Encrypt(Encoding.UTF8.GetBytes(json), Player.SecretKey) : Encoding.UTF8.GetBytes(json);
			byte[] packet = new byte[24 + content.Length];
			BitConverter.GetBytes(content.Length).CopyTo(packet, 0);
			BitConverter.GetBytes(command).CopyTo(packet, 4);
			packet[8] = (byte)(encrypt ? 1 : 0);
			Buffer.BlockCopy(content, 0, packet, 24, content.Length);
			try
			{
				lock (sendGate) stream.Write(packet, 0, packet.Length);
			}
			catch (Exception e)
			{
				Server.Log(Listener.Name + " send " + command + ": " + e.Message);
				Close();
			}
		}

		public void Close()
		{
			if (!Connected) return;
			Connected = false;
			try { client.Close(); } catch (Exception) { }
			Listener.Closed(this);
		}

		// Reads packets until the client closes; each goes to the listener's handler for its command.
		internal void Run()
		{
			byte[] header = new byte[24];
			try
			{
				while (Connected)
				{
					if (!ReadAll(header)) break;
					int size = BitConverter.ToInt32(header, 0);
					int command = BitConverter.ToInt32(header, 4);
					bool encrypted = header[8] == 1;
					if (size < 0 || size > 16 * 1024 * 1024) break;
					byte[] content = new byte[size];
					if (!ReadAll(content)) break;
					string json = encrypted ? Decrypt(content) : Encoding.UTF8.GetString(content);
					JObject body = null;
					try { body = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json); }
					catch (Exception) { Server.Log(Listener.Name + " packet " + command + ": not JSON"); continue; }
					Listener.Dispatch(this, command, body);
				}
			}
			catch (Exception e)
			{
				if (Connected) Server.Log(Listener.Name + " read: " + e.Message);
			}
			Close();
		}

		bool ReadAll(byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n <= 0) return false;
				read += n;
			}
			return true;
		}

		// With the player's key when known, else with the key of the player whose key opens it.
		string Decrypt(byte[] content)
		{
			lock (Account.Gate)
			{
				var keys = Player != null ? new[] { Player.SecretKey } : Account.All.Select(a => a.SecretKey).ToArray();
				foreach (string key in keys)
				{
					try
					{
						string text = Encoding.UTF8.GetString(Transform(content, key, false));
						if (Player == null)
						{
							JObject body = JObject.Parse(text);
							Player = Account.All.FirstOrDefault(a => a.SecretKey == key);
						}
						return text;
					}
					catch (Exception) { }
				}
			}
			Server.Log(Listener.Name + ": a packet no known key opens");
			return "";
		}

		public static byte[] Encrypt(byte[] data, string secretKey)
		{
			return Transform(data, secretKey, true);
		}

		static byte[] Transform(byte[] data, string secretKey, bool encrypt)
		{
			byte[] key = new byte[32];
			byte[] text = Encoding.UTF8.GetBytes(secretKey ?? "");
			Buffer.BlockCopy(text, 0, key, 0, Math.Min(32, text.Length));
			using (Aes aes = Aes.Create())
			{
				aes.KeySize = 256;
				aes.BlockSize = 128;
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = key;
				aes.IV = new byte[16];
				using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
				using (MemoryStream m = new MemoryStream())
				{
					using (CryptoStream c = new CryptoStream(m, t, CryptoStreamMode.Write)) c.Write(data, 0, data.Length);
					return m.ToArray();
				}
			}
		}
	}
}
