// Unity's part: registers the scene builders, loads the title and turns typed commands into frames and
// input. The commands are listed in the README.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AIS;
using UnityEngine;

public static class Host
{
	public static void Start(string prefsFile)
	{
		Engine.Reset(prefsFile);
		Engine.Register(0, Scenes.Title);
		Engine.Register(1, Scenes.Title);
		Engine.Register(2, Scenes.Level);
		Engine.Load(0);
		Engine.Frame();
	}

	// A mistake in a command gets one line saying so.
	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string Arg(int i) => i < words.Length ? words[i] : throw new ArgumentException("missing argument");
		try
		{
			switch (words[0])
			{
			case "wait": Engine.Run(float.Parse(Arg(1), CultureInfo.InvariantCulture)); break;
			case "tilt": Engine.Tilt(float.Parse(Arg(1), CultureInfo.InvariantCulture)); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(Arg(1))); break;
			case "click": Engine.Click(Find(Arg(1))); break;
			case "tap": Tap(Arg(1)); break;
			case "hit": Hit(Find(Arg(1)), words.Length > 2 ? Find(words[2]) : null); break;
			case "language": AISMultiLanguageMenu.Instance.Pick(Enum.Parse<SystemLanguage>(Arg(1))); break;
			case "background": Engine.Broadcast("OnApplicationPause", true); break;
			case "foreground": Engine.Broadcast("OnApplicationPause", false); break;
			case "show": Console.WriteLine(words.Length > 1 ? Describe(Find(words[1])) : Summary()); break;
			default: throw new ArgumentException("unknown command " + words[0]);
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("? " + line + ": " + e.Message);
		}
	}

	static GameObject Find(string name)
	{
		return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
	}

	// What a button of the loaded scene does: the public method of an active behaviour.
	static void Tap(string method)
	{
		foreach (MonoBehaviour behaviour in Engine.Objects.Where(go => go.activeSelf).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList())
		{
			MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m == null || m.GetParameters().Length > 0)
				continue;
			if (m.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
				behaviour.StartCoroutine(routine);
			return;
		}
		throw new ArgumentException("no button does " + method);
	}

	// What physics reports: the ball (by default the oldest in flight) enters the target's trigger.
	static void Hit(GameObject target, GameObject ball)
	{
		Collider trigger = target.GetComponent<Collider>() ?? throw new ArgumentException(target.name + " has no collider");
		if (ball == null && Ball_Controller.Instance != null)
			ball = Ball_Controller.Instance.UseBallList.FirstOrDefault(InFlight);
		if (ball == null || !InFlight(ball))
			throw new ArgumentException("no ball in flight");
		Engine.Send(target, "OnTriggerEnter", ball.GetComponent<Collider>());
		Engine.Send(ball, "OnTriggerEnter", trigger);
	}

	static bool InFlight(GameObject ball)
	{
		return ball != null && ball.activeSelf && ball.GetComponent<Rigidbody>() != null && ball.GetComponent<Collider>().enabled;
	}

	static string Summary()
	{
		var texts = Engine.Objects.Where(go => go.activeSelf && go.GetComponent<TextMesh>()?.text != null && go.GetComponent<Renderer>().enabled)
			.Select(go => go.name + " \"" + go.GetComponent<TextMesh>().text + "\"");
		var balls = Engine.Objects.Where(InFlight).Select(go => go.name);
		return "level " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", texts: " + string.Join(", ", texts)
			+ "; balls in flight: " + string.Join(", ", balls) + (Screen.sleepTimeout == SleepTimeout.NeverSleep ? "; screen never sleeps" : "");
	}

	static string Describe(GameObject go)
	{
		Transform t = go.transform;
		string s = go.name + (go.activeSelf ? " active" : " inactive") + ", position " + t.localPosition + ", scale " + t.localScale + ", angles " + t.localEulerAngles;
		if (go.GetComponent<Renderer>() is Renderer r)
			s += ", renderer " + (r.enabled ? "on" : "off") + ", colour " + r.material.color + ", texture " + r.material.mainTexture?.name;
		if (go.GetComponent<Collider>() is Collider c)
			s += ", collider " + (c.enabled ? "on" : "off");
		if (go.GetComponent<Animator>() is Animator a)
			s += ", animator " + a.state;
		foreach (AudioSource source in go.GetComponents<AudioSource>())
			s += ", " + source.name + " volume " + source.volume + (source.isPlaying ? " playing " + source.clip.name : "");
		return s;
	}
}
