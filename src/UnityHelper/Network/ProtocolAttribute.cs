using System;


namespace UnityHelper.Network
{
    ///<summary>
    ///패킷의 값을 쉽게 구분 할 수 있도록 하는 클래스
    ///패킷 타입(Command값)을 알려줌.
    ///</summary>   
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    public class ProtocolAttribute : Attribute
    {
        public readonly int Command;
        public readonly string Description;

        /// <summary>
        /// Attach to packet classes so the wire command number can be read from the type.
        /// </summary>
        public ProtocolAttribute(int command, string description = "")
        {
            Command = command;
            Description = description;
        }
    }
}
