/*
 * Lazily resolved generic singleton: the first access looks for an existing T in the scene, else
 * creates a new game object named after T; HasInstance checks without creating one.
 */
using UnityEngine;


public class WPN_Singletone<T> : MonoBehaviour where  T: MonoBehaviour {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance =FindObjectOfType(typeof(T)) as T;
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}

			return _instance;
		}
	}

	public static bool HasInstance {
		get {
			if (_instance == null) {
				return false;
			} else {
				return true;
			}
		}
	}
}
