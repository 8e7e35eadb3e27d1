using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new run of the game does: the statics of the game's types reset (zeroed,
// then their static initialisers run again), PlayerPrefs empty, the player's scene loaded.
public abstract class Game : IDisposable {
	protected StringWriter output = new StringWriter();
	protected string data = Directory.CreateTempSubdirectory().FullName;

	protected Game() => Restart(1);

	// The statics' first values, as their initialisers set them; collections start empty.
	static List<(FieldInfo field, object value)> initial = new[] { typeof(game), typeof(Host), typeof(Player) }
		.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<"))
		.SelectMany(t => {
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		})
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

	protected void Restart(int seed) {
		foreach (var (f, v) in initial)
			f.SetValue(null, v is IEnumerable && !(v is string) && !(v is Array) ? Activator.CreateInstance(v.GetType()) : v);
		Application.persistentDataPath = data;
		Console.SetOut(output);
		UnityEngine.Random.InitState(seed);
		Player.Start();
	}

	protected static game G => game.instance;
	protected static string S => Player.Status();
	protected static bool Told(string line) => StandIn.told.Contains(line);
	protected string Printed => output.ToString();

	// The lane of column x (or row, once turned) for the player whose turn it is.
	protected static string Lane(int x) => "lane" + (game.playerTurn == 0 ? x + 2 : 7 - x);

	protected static string Do(params string[] commands) {
		string status = null;
		foreach (var c in commands) status = Player.Do(c);
		return status;
	}

	public void Dispose() {
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Equal(0, Host.errors);
	}
}
