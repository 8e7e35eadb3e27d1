// Stand-in for Everyplay's video recording: recording is supported and toggles; metadata and the
// sharing view are printed and kept. Nothing is recorded.
public static class Everyplay {
	static bool recording;

	public static bool IsRecordingSupported() => true;
	public static bool IsRecording() => recording;
	public static void StartRecording() { recording = true; StandIn.Say("[Everyplay] recording"); }
	public static void StopRecording() { recording = false; StandIn.Say("[Everyplay] stopped"); }
	public static void SetMetadata(string key, object value) => StandIn.Say("[Everyplay] " + key + " = " + value);
	public static void ShowSharingModal() => StandIn.Say("[Everyplay] sharing view");
}
