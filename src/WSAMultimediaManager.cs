/*
 * Takes a screenshot through ScreenshotMaker: it subscribes a handler and requests the capture,
 * and the handler logs and then unsubscribes itself.
 */
using SA.WindowsStore;
using SA.WindowsStore.Payment;

public class WSAMultimediaManager {
 
    public static void PickImageFromGallery() {
    }

    public static void SaveScreenshot() {
        SA.Models.ScreenshotMaker.Create ().OnScreenshotReady += ScreenshotReady;
        SA.Models.ScreenshotMaker.Create ().GetScreenshot();
    }

    private static void ScreenshotReady(UnityEngine.Texture2D screenshot) {
        UnityEngine.Debug.Log ("[ScreenshotReady]");
        SA.Models.ScreenshotMaker.Create ().OnScreenshotReady -= ScreenshotReady;
    }
}
