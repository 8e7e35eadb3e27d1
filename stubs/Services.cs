// Stand-ins for the plug-ins' shared pieces: SA.Pattern.Singleton and the journal in which every
// service stand-in keeps, and prints, one line for what it did. The empty namespaces that the
// game's files name are declared here. Not the plug-ins' code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StandIn {
	public static List<string> told = new List<string>();

	public static void Say(string line) {
		told.Add(line);
		Debug.Log(line);
	}
}

namespace SA.Pattern {
	// Finds or makes the one T.
	public class Singleton<T> where T : new() {
		public static T Instance => (T)(Singletons.made.TryGetValue(typeof(T), out var o) ? o : Singletons.made[typeof(T)] = new T());
	}

	static class Singletons {
		internal static Dictionary<Type, object> made = new Dictionary<Type, object>();
	}
}

namespace SA.Android.App { static class None { } }
namespace SA.Android.FB { static class None { } }
namespace SA.WindowsStore { static class None { } }
namespace SA.WindowsStore.Payment { static class None { } }
