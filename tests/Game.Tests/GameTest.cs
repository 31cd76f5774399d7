using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one player per process: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh player on the example's own build list, with an empty data folder and
/// web requests pointed at this machine (nothing listens unless the test starts a WebListener).
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Host.Reset();
		Application.persistentDataPath = dataDir;
		WWW.WebBase = "http://127.0.0.1:9";
		TapjoyAndroid.Reset();
		GameCenterBinding.reportedScores.Clear();
		GameCenterBinding.reportedAchievements.Clear();
		Scenes.Register(false);
	}

	public virtual void Dispose()
	{
		Host.Reset();
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}

	protected static void Frames(int n) { Host.RunFrames(n); }

	protected static void Tap(string name)
	{
		GameObject go = Host.Find(name);
		Assert.True(go != null, "no object " + name);
		Assert.True(Host.Tap(go), name + " is not on the screen");
		Host.RunFrames(2);
	}

	protected static void Click(string text)
	{
		Assert.True(Host.ClickButton(text), "no button " + text);
		Host.RunFrames(1);
	}

	protected static bool Drawn(string text) { return Host.Drawn.Any(d => d.Text == text); }
}

/// <summary>A listener on 127.0.0.1 standing in for the game's servers in a test.</summary>
public sealed class WebListener : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly List<Dictionary<string, string>> Batches = new List<Dictionary<string, string>>();
	public string Settings = "";
	public string Base;

	public WebListener()
	{
		for (int port = 18000 + new System.Random().Next(2000); ; port++)
		{
			try
			{
				listener.Prefixes.Clear();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				Base = "http://127.0.0.1:" + port;
				break;
			}
			catch (HttpListenerException) { }
		}
		new Thread(Serve) { IsBackground = true }.Start();
		WWW.WebBase = Base;
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (Exception) { return; }
			string body = new StreamReader(c.Request.InputStream).ReadToEnd();
			string answer = "";
			if (c.Request.HttpMethod == "POST")
				lock (Batches) Batches.Add(body.Split('&').Select(p => p.Split('=')).ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p[1])));
			else
				answer = Settings;
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(answer);
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}
	}

	public void Dispose() { listener.Stop(); }
}
