// Stand-ins for the Windows Phone / Windows Store plug-in's own types (WP8DialogResult,
// WPNFeaturePreview, SA.Models.ScreenshotMaker) that its pieces in src/ use. No phone.
using System;
using UnityEngine;

public enum WP8DialogResult { YES, NO, DECLINED, RATED }

public class WPNFeaturePreview : MonoBehaviour { }

namespace SA.Models {
	public class ScreenshotMaker {
		public event Action<Texture2D> OnScreenshotReady = delegate { };

		public static ScreenshotMaker Create() => SA.Pattern.Singleton<ScreenshotMaker>.Instance;

		public void GetScreenshot() {
			StandIn.Say("[screenshot] taken");
			OnScreenshotReady(new Texture2D(Screen.width, Screen.height));
		}
	}
}
