// Stand-in for GoogleAnalytics.Client: hits are printed and kept. No server.
public enum GoogleAnalyticsHitType { EVENT }

public static class GoogleAnalytics {
	public static GoogleAnalyticsClient Client => SA.Pattern.Singleton<GoogleAnalyticsClient>.Instance;
}

public class GoogleAnalyticsClient {
	public void CreateHit(GoogleAnalyticsHitType type) => StandIn.Say("[analytics] hit " + type);
	public void SendScreenHit(string screen) => StandIn.Say("[analytics] screen " + screen);
	/// <summary>
	/// Prints the hit and drops nonInteraction; a real client sends it.
	/// </summary>
	public void SendEventHit(string category, string action, string label, int value, bool nonInteraction) =>
		StandIn.Say($"[analytics] event {category},{action},{label},{value}");
}
