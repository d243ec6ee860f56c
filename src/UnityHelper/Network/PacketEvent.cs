/*
 * Event types for network handling: UnityEvent wrappers for bool, string and no-argument callbacks
 * that can be one-shot, an exception event, and PacketEvent, which pairs a command number with its
 * raw JSON text and deserializes it on demand.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

namespace UnityHelper.Network
{
    public class BoolEventDelegate : UnityEvent<bool>
    {
        public BoolEventDelegate( bool oneShot = false )
        {
            OneShot = oneShot;
        }
        public bool OneShot { get; private set; }

        /// <summary>
        /// When OneShot is set, listeners added at run time are removed right after this call.
        /// Invoke hides the base method rather than overriding it, so calling through a
        /// UnityEvent&lt;bool&gt; reference skips the clearing.
        /// </summary>
        public void Invoke( bool value )
        {
            base.Invoke( value );

            if( OneShot )
            {
                base.RemoveAllListeners();
            }
        }
    }

    public class StringEventDelegate : UnityEvent<string>
    {
        public StringEventDelegate( bool oneShot = false )
        {
            OneShot = oneShot;
        }
        public bool OneShot { get; private set; }

        /// <summary>
        /// Same one-shot rule as BoolEventDelegate.
        /// </summary>
        public void Invoke( string value )
        {
            base.Invoke( value );

            if( OneShot )
            {
                base.RemoveAllListeners();
            }
        }
    }

    public class EventDelegate : UnityEvent
    {
        public EventDelegate( bool oneShot = false )
        {
            OneShot = oneShot;
        }
        public bool OneShot { get; private set; }

        public void Invoke()
        {
            base.Invoke();

            if( OneShot )
            {
                base.RemoveAllListeners();
            }
        }
    }

    public class ExceptionEventDelegate : UnityEvent<Exception>
    {
        public ExceptionEventDelegate()
        { }
    }

    /// <summary>
    /// Handle packet event.
    /// </summary>
    public class HandlePacketEvent : UnityEvent<PacketEvent>
    { }

    /// <summary>
    /// Packet event.
    /// </summary>
    public class PacketEvent
    {
        public PacketEvent( int command, string rawPacket )
        {
            Command = command;
            RawPacket = rawPacket;
        }

        /// <summary>
        /// Gets the raw packet.
        /// </summary>
        /// <value>The raw packet.</value>
        public string RawPacket { get; private set; }

        /// <summary>
        /// Gets the command.
        /// </summary>
        public int Command { get; private set; }

        public override string ToString()
        {
            // The color tags render as rich text in the Unity console.
            return string.Format( "[PacketEvent: <color=yellow>Command = {0}</color>, <color=green>RawPacket = {1}</color>]", Command, RawPacket );
        }

        public T Create<T>()
        {
            // Parses RawPacket with JsonUtility on every call, so each call returns a new object.
            return JsonUtility.FromJson<T>( RawPacket );
        }
    }
}
