using Newtonsoft.Json;
using UnityEngine.Networking;

namespace Dalmetra.Network.Web
{
    /// <summary>
    /// @brief 패킷 전송
    /// </summary>
    public class WebPacket
    {
        
    }
}
