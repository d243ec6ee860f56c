// The tests run the game on the engine stand-in, which is one process-wide player: they run one at a
// time, each on a fresh player with its own data folder (PlayerPrefs, persistent data).
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Player.Reset();
		AllowSingletons();
		Player.DataFolder = Path.Combine(Path.GetTempPath(), "BlueMarble.Tests", Guid.NewGuid().ToString("N"));
	}

	public virtual void Dispose()
	{
		Player.Reset();
		AllowSingletons();
		try { Directory.Delete(Player.DataFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
	}

	// A reset destroys the persistent singletons, which marks the application as terminating (as quitting
	// does); the next player must be able to make them again.
	public static void AllowSingletons() { Terminating.Clear(); }

	sealed class Terminating : UnityHelper.BaseMonoBehaviour { public static void Clear() { IsApplicationTerminating = false; } }
}
