// The start: plays the engine's part for the game and no more. It points the settings at this machine,
// registers each scene's roots (Scenes.cs), loads the first scene and runs frames; typed commands are the
// player's input (see README.md, "Start").
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public static class Program
{
	const string Usage = "usage: BlueMarble.Host [--server URL] [--frames N] [--data DIR]\n" +
		"commands: frames N | send OBJECT METHOD [ARG] | pick PATH | screen | quit";

	static int Main(string[] args)
	{
		string server = null, data = null;
		int frames = -1;
		for (int i = 0; i < args.Length; i++)
		{
			string a = args[i];
			string value = i + 1 < args.Length ? args[i + 1] : null;
			if (a == "--server" && value != null) { server = value; i++; }
			else if (a == "--frames" && value != null && int.TryParse(value, out frames)) { i++; }
			else if (a == "--data" && value != null) { data = value; i++; }
			else { Console.Error.WriteLine(Usage); return 2; }
		}

		if (data != null) Player.DataFolder = Path.GetFullPath(data);
		// The game server's address: the one given here, or the stand-in's, started in a process of its own.
		if (server == null) server = StartServer();
		if (server == null) return 1;
		AppSettings.Instance.ConnectionAddress = server;
		Console.WriteLine("server: " + AppSettings.Instance.ConnectionAddress);
		try { return Run(frames); }
		finally { StopServer(); }
	}

	static int Run(int frames)
	{
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.First);

		if (Console.IsInputRedirected && Console.In.Peek() < 0 || frames >= 0 && !Console.IsInputRedirected)
		{
			// No typed input: run to the frame count given, or until the code quits.
			RunFrames(frames >= 0 ? frames : int.MaxValue);
			return 0;
		}
		if (frames > 0) RunFrames(frames);

		string line;
		while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0])
			{
				case "frames":
					int n;
					if (words.Length > 1 && int.TryParse(words[1], out n)) RunFrames(n); else Console.WriteLine(Usage);
					break;
				case "send":
					if (words.Length < 3) { Console.WriteLine(Usage); break; }
					if (!Send(words[1], words[2], words.Length > 3 ? words[3] : null)) Console.WriteLine("no active object named " + words[1]);
					break;
				case "pick":
					// The file the player picks in the next file dialog (Crosstales' file browser).
					if (words.Length < 2) { Console.WriteLine(Usage); break; }
					Crosstales.FB.FileBrowser.Picked = line.Trim().Substring(4).Trim();
					break;
				case "screen":
					Console.Write(Screen());
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine(Usage);
					break;
			}
		}
		return 0;
	}

	static Process serverProcess;

	// The game server's stand-in (stubs/GameServer, built beside the host) on a free port of this machine, in a
	// process of its own, keeping its players in the data folder; its address once it listens, or null when it
	// could not start.
	static string StartServer()
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// It keeps its players beside the player's data, so that the same data folder logs in again next time.
		Directory.CreateDirectory(Player.DataFolder);
		string state = Path.Combine(Player.DataFolder, "game-server-stand-in.json");
		ProcessStartInfo start = new ProcessStartInfo(DotnetHost(), "exec \"" + dll + "\" --port " + port + " --state \"" + state + "\"")
		{
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		try { serverProcess = Process.Start(start); }
		catch (Exception e) { Console.Error.WriteLine("the game server stand-in did not start: " + e.Message); return null; }
		// It says its address on its first line once it listens.
		ManualResetEventSlim listening = new ManualResetEventSlim();
		serverProcess.OutputDataReceived += (sender, e) => { if (e.Data != null) Console.WriteLine(e.Data); listening.Set(); };
		serverProcess.BeginOutputReadLine();
		listening.Wait(TimeSpan.FromSeconds(30));
		if (serverProcess.HasExited) { Console.Error.WriteLine("the game server stand-in did not start"); return null; }
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => StopServer();
		Console.CancelKeyPress += (sender, e) => StopServer();
		return "http://127.0.0.1:" + port;
	}

	static void StopServer()
	{
		Process p = serverProcess;
		serverProcess = null;
		if (p == null) return;
		try { if (!p.HasExited) { p.Kill(); p.WaitForExit(5000); } } catch (Exception) { }
		p.Dispose();
	}

	// The dotnet host that runs this program (the runtime's folder is <dotnet>/shared/Microsoft.NETCore.App/<version>).
	static string DotnetHost()
	{
		string exe = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "dotnet.exe" : "dotnet";
		string path = Path.GetFullPath(Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "..", "..", "..", exe));
		return File.Exists(path) ? path : exe;
	}

	// The object a `send` names: GameObject.Find's name or path; NAME#N is the N-th active object of that name
	// (the rows of a list share their name), and a path may follow it (NAME#N/child).
	public static GameObject FindTarget(string name)
	{
		int hash = name.IndexOf('#');
		if (hash <= 0) return GameObject.Find(name);
		int slash = name.IndexOf('/', hash);
		int n;
		if (!int.TryParse(slash < 0 ? name.Substring(hash + 1) : name.Substring(hash + 1, slash - hash - 1), out n)) return GameObject.Find(name);
		string first = name.Substring(0, hash);
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.name != first || --n > 0) continue;
			if (slash < 0) return t.gameObject;
			Transform child = t.Find(name.Substring(slash + 1));
			return child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
		}
		return null;
	}

	// Frames at the player's pace, so that what the game waits for on the network arrives as it would.
	static void RunFrames(int count)
	{
		for (int i = 0; i < count && !Player.QuitRequested; i++)
		{
			Player.RunFrames(1);
			Thread.Sleep(TimeSpan.FromSeconds(Player.FrameTime));
		}
	}

	/// <summary>The `send` command: SendMessage on the active object of that name, as a button wired in the
	/// scene would (the argument read as an int, float, bool or string, or as it was typed when no receiver takes
	/// the type read: a number typed into an input); false when no such object is active.</summary>
	public static bool Send(string name, string method, string argument = null)
	{
		GameObject target = FindTarget(name);
		if (target == null) return false;
		object value = argument != null ? Argument(argument) : null;
		if (value != null && !(value is string) && !Takes(target, method, value)) value = argument;
		if (argument != null) target.SendMessage(method, value);
		else target.SendMessage(method);
		return true;
	}

	// Whether a component of the object (its class or a base's) has a method of that name taking one argument of the
	// value's type.
	static bool Takes(GameObject target, string method, object value)
	{
		const BindingFlags all = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(all))
					if (m.Name == method && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) return true;
		return false;
	}

	static object Argument(string word)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(word, out b)) return b;
		return word;
	}

	// The active objects under the UI roots, with the text of their labels, the names of their sprites, the
	// value of a progress bar and the alpha of a panel faded below 1.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (UIRoot root in UnityEngine.Object.FindObjectsOfType<UIRoot>())
			Print(sb, root.transform, 0);
		return sb.ToString();
	}

	static void Print(StringBuilder sb, Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		sb.Append(' ', 2 * depth).Append(t.name);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text)) sb.Append("  \"").Append(label.text).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append("  [").Append(sprite.spriteName).Append(']');
		UIProgressBar bar = t.GetComponent<UIProgressBar>();
		if (bar != null) sb.Append("  (value ").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
		UIPanel panel = t.GetComponent<UIPanel>();
		if (panel != null && panel.alpha < 1f) sb.Append("  (alpha ").Append(panel.alpha.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
		sb.Append('\n');
		for (int i = 0; i < t.childCount; i++) Print(sb, t.GetChild(i), depth + 1);
	}
}
