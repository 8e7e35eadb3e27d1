// Stand-in for Unity's AndroidJavaClass and AndroidJavaObject: the Android system is not here.
// Each call is printed; object results are new objects, a string answers its own name, numbers 0
// and booleans false, so no other app reads as installed.
using System.Linq;
using UnityEngine;

public class AndroidJavaObject {
	readonly string className;

	public AndroidJavaObject(string className, params object[] args) : this(className) {
		Debug.Log("[android] new " + className);
	}

	AndroidJavaObject(string className) { this.className = className; }

	public override string ToString() => className;
	public T Call<T>(string method, params object[] args) => Answer<T>(method, args);
	public void Call(string method, params object[] args) => Answer<object>(method, args);
	public T Get<T>(string field) => Answer<T>(field);

	protected T Answer<T>(string member, params object[] args) {
		Debug.Log("[android] " + className + "." + member + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
		if (typeof(T) == typeof(string)) return (T)(object)member;
		if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
		return default;
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) : base(className) { }
	public T GetStatic<T>(string field) => Answer<T>(field);
	public T CallStatic<T>(string method, params object[] args) => Answer<T>(method, args);
}
