/*
 * Wraps each decoded server message in a PacketEvent holding the command number, the raw JSON
 * text, and that JSON parsed into a key-to-token dictionary. Typed getters on the dictionary
 * return -1 or an empty string for missing keys. PacketDelegateEvent and the nested
 * HandlePacketEvent pass one PacketEvent on to their subscribers, and HandlePacketEvent refuses
 * duplicate callbacks. ReplayPacket holds recorded commands with their JSON and action time, and
 * Create turns one into an event of the same shape as a live one.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PacketDelegateEvent
{
    private Action<PacketEvent> m_PacketEvent;

	public void Handle(PacketEvent data)
	{
		// With no listeners the delegate field is null, so Handle does nothing.
		if (m_PacketEvent != null)
		{
			m_PacketEvent(data);
		}
	}

	public void AddListener(Action<PacketEvent> listener)
	{
		// Delegate combination does not remove duplicates: adding the same listener twice makes it
		// run twice, and one RemoveListener call removes one copy.
		m_PacketEvent += listener;
	}

	public void RemoveListener(Action<PacketEvent> listener)
    {
        m_PacketEvent -= listener;
    }
}

[Serializable]
public class ReplayPacket
{
    public List<Data> REPLAY;

    [Serializable]
    public class Data
    {
        public string ActTime;
        public int Cmd;
        public string Packet;
    }

    public Data GetPacketData(int command)
    {
        // Returns the first entry whose Cmd matches, or null when none does.
        return REPLAY.Find(item => item.Cmd == command);
    }
}

[Serializable]
public class PacketEvent
{
    public class HandlePacketEvent : UnityEvent<PacketEvent>
    {
        public List<UnityAction<PacketEvent>> Callbacks = new List<UnityAction<PacketEvent>>();

        public int PersistentCount
        {
            get;
            private set;
        }

        public void Add(UnityAction<PacketEvent> callback)
        {
            // Checking the Callbacks list first blocks duplicate registration, so PersistentCount
            // matches the number of callbacks added through Add and not yet removed through
            // Remove.
            if (Callbacks.Contains(callback) == false)
            {
                Callbacks.Add(callback);
                AddListener(callback);
                PersistentCount++;
            }
        }

        public void Remove(UnityAction<PacketEvent> callback)
        {
            if (Callbacks.Contains(callback))
            {
                Callbacks.Remove(callback);
                RemoveListener(callback);
                PersistentCount--;
            }
        }
    }

    public static ReplayPacket ReplayPacket = null;
    private const string RawKey = "Raw";
    [SerializeField]
    private int m_Command;
    [SerializeField]
    private string m_Raw;
    private IDictionary<string, JToken> m_Param;

    public PacketEvent(int command, string jsonData, string actTime)
    {
        m_Command = command;
        m_Raw = jsonData;
        ActTime = actTime;

        // Null or empty JSON yields an empty dictionary, so the getters look keys up in an empty
        // map instead of a null one.
        if (string.IsNullOrEmpty(jsonData) == false)
        {
            m_Param = JsonConvert.DeserializeObject<IDictionary<string, JToken>>(jsonData);
        }
        else
        {
            m_Param = new Dictionary<string, JToken>();
        }
    }

    /// <summary>
    /// Unlike the three-argument constructor, this one leaves ActTime null.
    /// </summary>
    public PacketEvent(int command, string jsonData)
    {
        m_Command = command;
        m_Raw = jsonData;

        if (string.IsNullOrEmpty(jsonData) == false)
        {
            m_Param = JsonConvert.DeserializeObject<IDictionary<string, JToken>>(jsonData);
        }
        else
        {
            m_Param = new Dictionary<string, JToken>();
        }
    }

	public string ActTime { private set; get; }

	public static PacketEvent Create(ReplayPacket.Data source)
	{
		return new PacketEvent(source.Cmd, source.Packet, source.ActTime);
	}

	public int Command
    {
        get
        {
            return m_Command;
        }
    }

    public IDictionary<string, JToken> Param
    {
        get
        {
            return m_Param;
        }
    }

    public JToken this[string key]
    {
        get
        {
            if (m_Param.ContainsKey(key))
            {
                return m_Param[key];
            }

            return null;
        }
    }

    public string Raw
    {
        get
        {
            return m_Raw;
        }
    }

    public bool ContainsKey(string key)
    {
        return m_Param.ContainsKey(key);
    }

    /// <summary>
    /// A missing key returns -1, which reads the same as a stored value of -1.
    /// </summary>
    public int GetIntegerValue(string key)
    {
        if (m_Param.ContainsKey(key))
        {
            return Convert.ToInt32(m_Param[key]);
        }

        return -1;
    }

    public long GetLongValue(string key)
    {
        if (m_Param.ContainsKey(key))
        {
            long temp = 0;
            // Parses the token's text form, so a numeric string such as "123" works as well as a
            // number; a missing or unparseable value gives -1.
            if (long.TryParse(m_Param[key].ToString(), out temp))
                return temp;
        }
        return -1;
    }

    public string GetStringValue(string key)
    {
        if (m_Param.ContainsKey(key))
        {
            return (string)m_Param[key];
        }

        return string.Empty;
    }

    public int ErrorCode
    {
        get
        {
            if (m_Param.ContainsKey("ErrCode"))
            {
                return Convert.ToInt32(m_Param["ErrCode"]);
            }

            return -1;
        }
    }

    public int Result
    {
        get
        {
            if (m_Param.ContainsKey("Result"))
            {
                return Convert.ToInt32(m_Param["Result"]);
            }

            return -1;
        }
    }

    public bool Success
    {
        get
        {
            // A missing Result reads as -1, so Success is false. For example, Result 0 gives false
            // and Result 2 gives true.
            return Result >= 1 ? true : false;
        }
    }
}
