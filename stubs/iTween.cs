// Stand-in for iTween's MoveTo: moves position (localPosition with "isLocal") on the given x, y
// and z to those values over "time" seconds, linearly, then sends "oncomplete" to the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutElastic, easeOutExpo }

	Hashtable args;
	Vector3 from;
	float elapsed;
	bool local;

	public static Hashtable Hash(params object[] pairs) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		var t = target.AddComponent<iTween>();
		t.args = args;
		t.local = args["isLocal"] is true;
		t.from = t.local ? target.transform.localPosition : target.transform.position;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float k = Math.Min(1, elapsed / Convert.ToSingle(args["time"] ?? 1f));
		Vector3 p = local ? transform.localPosition : transform.position;
		if (args.ContainsKey("x")) p.x = from.x + (Convert.ToSingle(args["x"]) - from.x) * k;
		if (args.ContainsKey("y")) p.y = from.y + (Convert.ToSingle(args["y"]) - from.y) * k;
		if (args.ContainsKey("z")) p.z = from.z + (Convert.ToSingle(args["z"]) - from.z) * k;
		if (local) transform.localPosition = p;
		else transform.position = p;
		if (k < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string method) gameObject.SendMessage(method);
	}
}
