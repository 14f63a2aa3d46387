using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew through the host, with a PlayerPrefs file of its own, and plays it
// with the host's commands.
public abstract class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	protected Game()
	{
		Console.SetOut(output);
		// The scripts' statics, as a new start of the app has them.
		ScoreManager.maxScoreCount = 0;
		EnemyController.speed = 2;
		Ball_Controller.NoOfThrowBall = 0;
		foreach (string counter in new[] { "HeatCount", "MissCount" })
			typeof(Ball_Throw).GetField(counter, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Host.Start(prefs);
	}

	public void Dispose() { File.Delete(prefs); }

	protected string All { get { return output.ToString(); } }

	protected void Restart() { Host.Start(prefs); }

	// The output of these commands alone.
	protected string Play(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Host.Command(command);
		return output.ToString().Substring(from);
	}

	protected static GameObject Get(string name) { return Engine.Find(name); }
	protected static string Position(string name) { return Get(name).transform.localPosition.ToString(); }
	protected static string Texture(string name) { return Get(name).GetComponent<Renderer>().material.mainTexture.name; }

	// The level loaded and started: its countdown ends 4.3 s later.
	protected string Level() { return Play("tap Action_PlayButton", "wait 0.6"); }

	// The level with its first ball in flight.
	protected string Throw() { return Level() + Play("wait 6.5"); }

	protected GameObject ShoeInFlight()
	{
		Level();
		GameObject shoe = Get("Shoe");
		for (int i = 0; i < 300 && !shoe.activeSelf; i++)
		{
			Play("wait 1");
			if (!shoe.activeSelf)
				Play("hit Head");
		}
		return shoe;
	}
}
