// Stand-in for the game services (UM_GameServiceManager, GooglePlayConnection, ISN_Result): the
// sign-in succeeds at once unless the host has the player refuse it, and its result and
// player-connected events come in the next frame, as a service answers; achievements, scores and
// the leaderboard and achievement views are printed and kept. No server.
using System;

public enum UM_ConnectionState { CONNECTED, DISCONNECTED }

public class GooglePlayConnectionResult {
	public bool IsSuccess;
}

public class ISN_Result {
	public bool IsSucceeded;
}

public static class GooglePlayConnection {
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	internal static void Answer(bool success) => ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = success });
}

public class UM_GameServiceManager : SA.Pattern.Singleton<UM_GameServiceManager> {
	public static event Action OnPlayerConnected = delegate { };
	public static UM_GameServiceManager instance => Instance;

	public UM_ConnectionState ConnectionSate = UM_ConnectionState.DISCONNECTED;
	public bool refuseSignIn;
	public bool IsConnected => ConnectionSate == UM_ConnectionState.CONNECTED;

	public void Connect() {
		ConnectionSate = refuseSignIn ? UM_ConnectionState.DISCONNECTED : UM_ConnectionState.CONNECTED;
		StandIn.Say(IsConnected ? "[game services] signed in" : "[game services] sign-in refused");
		bool success = IsConnected;
		UnityEngine.Host.later.Add(() => {
			GooglePlayConnection.Answer(success);
			if (success) OnPlayerConnected();
		});
	}

	public void UnlockAchievement(string id) => StandIn.Say("[game services] achievement " + id);
	public void SubmitScore(string leaderboardId, long score) => StandIn.Say("[game services] score " + score + " to " + leaderboardId);
	public void ShowLeaderBoardUI(string leaderboardId) => StandIn.Say("[game services] leaderboard " + leaderboardId);
	public void ShowAchievementsUI() => StandIn.Say("[game services] achievements");
}
