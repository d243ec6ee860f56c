// The game server's plain stand-in: its players kept in a file between runs when it is started with
// `--state FILE` (the host does so, in the player's data folder, so that the same data logs in again):
// every field of each Account (the groups' own ones too), written after each request that a handler answered
// and read back at the start. What belongs to a running game (connections, rooms in play) is not kept; a kept
// battle's room keeps what its replay, reward and end read (its ids, mode, stage, map, turns, times, seats and
// packets), its seats' players found again by their ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>The file the players are kept in, or null to keep them only while the stand-in runs.</summary>
		public static string StateFile;

		static readonly JsonSerializerSettings stateSettings = new JsonSerializerSettings
		{
			ContractResolver = new FieldsResolver(),
			TypeNameHandling = TypeNameHandling.None,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		/// <summary>Reads the players of the state file (none when it is not there yet).</summary>
		public static void Load()
		{
			if (StateFile == null || !File.Exists(StateFile)) return;
			lock (Gate)
			{
				List<Account> saved = JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(StateFile), stateSettings);
				all.Clear();
				all.AddRange(saved ?? new List<Account>());
				if (all.Count > 0) nextUserId = Math.Max(nextUserId, all.Max(a => a.UserId) + 1);
				foreach (Seat seat in all.SelectMany(a => a.Battles).Where(b => b.Room != null).SelectMany(b => b.Room.Seats))
					seat.Player = FindById(seat.UserId);
			}
		}

		/// <summary>Writes the players to the state file (called holding Gate, after a handler ran).</summary>
		public static void Save()
		{
			if (StateFile == null) return;
			try
			{
				string temp = StateFile + ".tmp";
				File.WriteAllText(temp, JsonConvert.SerializeObject(all, Formatting.Indented, stateSettings));
				File.Move(temp, StateFile, true);
			}
			catch (Exception e)
			{
				Server.Log("state: " + e.Message);
			}
		}

		// Every instance field, public or not, but those of a running game's objects: of a room only what a kept battle
		// reads, of a seat not its connection or its player (an Account, kept on its own).
		sealed class FieldsResolver : DefaultContractResolver
		{
			static readonly Type[] skipped = { typeof(Session), typeof(Account) };
			static readonly string[] roomKept = { "Id", "Key", "GameMode", "ChapterId", "StageIdx", "MapIdx", "Turn", "PlayAI", "Started", "Ended", "BattleIdx", "Seats", "Record", "ChallengeIdx" };

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				if (objectType.Namespace != typeof(Account).Namespace) return base.GetSerializableMembers(objectType);
				return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(f => !f.Name.Contains("<") && !skipped.Any(t => t.IsAssignableFrom(f.FieldType)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					.Where(f => objectType != typeof(Room) || roomKept.Contains(f.Name))
					.Cast<MemberInfo>().ToList();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				if (member is FieldInfo) { property.Readable = true; property.Writable = true; }
				return property;
			}
		}
	}
}
