// The game server's plain stand-in: what a new player starts with, taken from the shipped tables (ids the
// game finds in them); the rest of a new player's state starts at zero.
using System;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>A newly registered player's first state.</summary>
		public void NewPlayer()
		{
		}
	}
}
