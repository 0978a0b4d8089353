using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the host does, with its own PlayerPrefs folder for each test.</summary>
public abstract class Harness : IDisposable
{
	protected readonly string prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	// The game's static fields as a fresh start has them (Blackbox's flags, the singletons), put back before each test.
	static readonly (FieldInfo field, object value)[] freshStatics = typeof(GameController).Assembly.GetTypes()
		.Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsInitOnly && !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

	protected Harness()
	{
		Environment.SetEnvironmentVariable("GAME_PREFS_DIR", prefsDir);
		foreach (var (field, value) in freshStatics) field.SetValue(null, value);
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(prefsDir)) Directory.Delete(prefsDir, true);
	}

	protected static string Start(string scene = null) { return Host.Start(scene); }
	protected static string Run(params string[] commands)
	{
		string said = "";
		foreach (string c in commands) said += Host.Run(c);
		return said;
	}
	protected static string ScreenShown() { return Host.ScreenText(); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
