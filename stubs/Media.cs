// Stand-in for what Unity draws and plays (Camera, RenderSettings, renderers, Sprite, Texture2D,
// AudioClip, AudioSource, GUI, RectTransform, UI Text, Image and Button): they keep what they are
// told and draw or sound nothing. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Color backgroundColor;
		public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
	}

	public static class RenderSettings {
		public static Color fogColor;
	}

	public class MeshRenderer : Behaviour { }

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip shot) => isPlaying = true;
	}

	public class RectTransform : Component {
		public Vector2 offsetMin, offsetMax;
	}

	// Button(rect, text) is true in the frame after the host clicked that text.
	public static class GUI {
		public static Color color = Color.white;
		internal static HashSet<string> clicked = new HashSet<string>();
		public static List<string> shown = new List<string>();

		public static bool Button(Rect position, string text) {
			shown.Add(text);
			return clicked.Remove(text);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener(Action call) => listeners.Add(call);
			public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
		}
	}
}
