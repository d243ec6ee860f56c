/*
 * Turns a request packet into a framed byte message and hands it to a SocketClient. The packet is
 * serialized to JSON, optionally AES-encrypted, and prefixed with a fixed 24-byte header carrying
 * the body length, command and flags. The named helper methods are thin wrappers over Send: some
 * build a fresh packet so its base fields reflect the moment of sending, and the rest forward a
 * packet the caller made.
 */
using System;
using System.Text;
using dalmeTra.BlueMarbleM.Client;

namespace UnityHelper.Network
{
    /// <summary>
    /// Packet 전송클래스
    /// </summary>
    public static class PacketSend
    {
        private static void PrintLog(BasePacket packet,string json) 
        {
                // Logs the plain JSON, before any encryption is applied.
                UnityEngine.Debug.LogFormat("PacketSend.PringLog() : Send to Server ==> <color=yellow>[Command] : {0}, [Raw] : {1}</color>", packet.Command, json);
           
        }

        public static void Send(SocketClient client, BasePacket packet)
        {
            // When the client is not connected the call does nothing; the packet is dropped, not
            // queued.
            if (!client.Connected)
            {
                return;
            }
            //패킷 JSON데이터
            var json = UnityEngine.JsonUtility.ToJson(packet);
            PrintLog(packet,json);
  
            //바디 바이트
            byte[] body = null;
            if (!String.IsNullOrEmpty(json))
            {
                // Encryption value 1 selects AES over the UTF-8 bytes, and any other value sends
                // the UTF-8 JSON as is. The recorded body size is of the bytes actually sent, so
                // for encrypted packets it is the ciphertext length.
                body = packet.Encryption == 1 ? AES256.AESEncrypt256(Encoding.UTF8.GetBytes(json)) : Encoding.UTF8.GetBytes(json);
            }

            //바디사이즈
            var bodySize = body != null ? body.Length : 0;
            
            //헤더+바디 전체 바이트 할당
            byte[] data = new byte[(24 + bodySize)];
            //바디사이즈 
            byte[] bsBodySize = BitConverter.GetBytes(bodySize);
            //명령어
            byte[] bsCommand = BitConverter.GetBytes(packet.Command);
            
            #region HeaderInput
            //datalen
            int dataidx = 0;
            // The 24-byte header is laid out as body length (4), command (4), encryption (1),
            // compression (1, always 0), sequence (4, always 0) and reserved (10). For example, a
            // 100-byte body gives a 124-byte frame with the body starting at offset 24.
            // BitConverter writes in the machine's byte order, and the reserved bytes stay zero
            // because a new byte array is zero-filled.
            Buffer.BlockCopy(bsBodySize, 0, data, dataidx, bsBodySize.Length);
            dataidx += bsBodySize.Length;
            //Command
            Buffer.BlockCopy(bsCommand, 0, data, dataidx, bsCommand.Length);
            dataidx += bsCommand.Length;
            //Encoding
            data[dataidx++] = packet.Encryption;
            //CompressEncoding
            data[dataidx++] = 0;
            //Seq
            int seq = 0;
            byte[] bsSeq = BitConverter.GetBytes(seq);
            Buffer.BlockCopy(bsSeq, 0, data, dataidx, bsSeq.Length);
            dataidx += bsSeq.Length;
            //Reserved
            dataidx += 10;
            #endregion

            //바이너리 DATA
            if (body != null)
            {
                //바디
                Buffer.BlockCopy(body, 0, data, dataidx, bodySize);
                dataidx += body.Length;
            }
            //전송
           client.BeginSend(data);
        }

        /// <summary>
        /// Builds a new packet on each call, so the user id, auto flag, version and market are read
        /// at send time.
        /// </summary>
        public static void InitLobby(SocketClient client)
        {
            Send(client, new RequestInitLobby());
        }

        public static void UserInfo(SocketClient client)
        {
            Send(client, new RequestUserInfo());
        }

        /// <summary>
        /// Forwards a caller-built packet unchanged, so its base fields date from when it was
        /// constructed.
        /// </summary>
        public static void JoinLobby(SocketClient client, RequestJoinLobby packet)
        {
            Send(client, packet);
        }

        public static void OutLobby(SocketClient client, RequestOutLobby packet)
        {
            Send(client, packet);
        }

        public static void HeartBeat(SocketClient client)
        {
            Send(client, new RequestHeartBeat());
        }

        public static void IsFriendConnecting(SocketClient client, RequestFriendConnections packet)
        {
            Send(client, packet);
        }

        public static void IsFriendBattlePossible(SocketClient client, RequestFriendBattlePossible packet)
        {
            Send(client, packet);
        }

        public static void IsObserverPossible(SocketClient client, RequestPvpGameObserverResult packet)
        {
            Send(client, packet);
        }

        public static void IsRematchCheck(SocketClient client, RequestPvpGameRematchCheck packet)
        {
            Send(client, packet);
        }

        public static void IsRematch(SocketClient client, RequestPvpGameRematch packet)
        {
            Send(client, packet);
        }
        
        public static void IsRematchSelect(SocketClient client, RequestPvpGameRematchSelect packet)
        {
            Send(client, packet);
        }
    }
}
