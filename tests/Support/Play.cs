// Test support: one run of the game from its start (host/), with a fresh engine, fresh static state of
// the game's scripts and stand-ins, and a PlayerPrefs file of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
	public readonly Host Host;
	public readonly StringWriter Log = new StringWriter();
	public readonly string PrefsFile;

	/// <summary>Starts the game; with a prefs file of an earlier run, that run's saved values are read back.</summary>
	public Play(string prefsFile = null)
	{
		// The scripts' static state is made anew as at a first start, which reads the screen size.
		Runtime.SetScreen(1280, 800);
		ResetStatics();
		PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		PlayerPrefs.Path = PrefsFile;
		Host = new Host(Log);
		Host.Start(1280, 800);
	}

	static unsafe void ResetStatics()
	{
		foreach (Type t in typeof(GlobalVariables).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, null);
			// Reflection runs a type initializer only once; its code is called directly to run it again.
			if (t.TypeInitializer != null)
				unsafe { ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
		}
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands)
			Host.Execute(c);
	}

	public void Frames(int n) { Host.Frames(n); }

	/// <summary>Through the story with its arrow to the main menu, and past the menu's camera intro.</summary>
	public void ToMainMenu()
	{
		Frames(1);
		while (Scene == "Story")
			Do("tapbutton Story_Arrow", "frames 1");
		Frames(4 * 30);
	}

	/// <summary>What the last frame drew, a line a thing, as the host's "screen" command prints it.</summary>
	public string Screen()
	{
		StringWriter w = new StringWriter();
		new Host(w).Execute("screen");
		return w.ToString();
	}

	public string Scene { get { return Runtime.LoadedLevelName; } }

	public List<Exception> Errors { get { return Runtime.Errors; } }
}
