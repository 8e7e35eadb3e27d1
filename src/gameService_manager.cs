/*
 * Wraps the game-service connection, leaderboard, achievement and score calls. At start it
 * connects unless an earlier failed connection set the rejectGameService flag, which connect()
 * clears. A leaderboard requested while disconnected is held and shown when the player-connected
 * event fires.
 */
using UnityEngine;

public class gameService_manager : MonoBehaviour {
	public static gameService_manager instance;
	
	void Start () {
        instance = GetComponent<gameService_manager>();
        UM_GameServiceManager.OnPlayerConnected += onPlayerConnectAndroid;
        GooglePlayConnection.ActionConnectionResultReceived += onConnectResult;
        
        // The default of 0 means a first launch also tries to connect.
        if (PlayerPrefs.GetInt("rejectGameService", 0) == 0)
        {
            UM_GameServiceManager.Instance.Connect();
        }
    }

    public void onConnectResult(GooglePlayConnectionResult result)
    {
        if( !result.IsSuccess){
            // Storing the failure stops later launches from retrying on their own; connect()
            // resets it.
            PlayerPrefs.SetInt("rejectGameService", 1);
        }
    }

    public void connect()
    {
        PlayerPrefs.SetInt("rejectGameService", 0);
        UM_GameServiceManager.Instance.Connect();
    }

    string tmpLeaderBoardId;
    bool bl_showLbReserved;
    public void showLeaderboard(string leaderBoardId)
    {
        if (!UM_GameServiceManager.Instance.IsConnected)
        {
            // The held id and flag are read by onPlayerConnectAndroid after connecting. A second
            // request before then overwrites the held id.
            tmpLeaderBoardId = leaderBoardId;
            UM_GameServiceManager.Instance.Connect();
            bl_showLbReserved = true;
        }
        else
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(leaderBoardId);
        }
    }

    public void showAchievement()
    {
        UM_GameServiceManager.Instance.ShowAchievementsUI();
    }


    public void submitScore(string leaderBoardId, int score)
    {
        UM_GameServiceManager.Instance.SubmitScore( leaderBoardId, score);
    }

    public void onPlayerConnect(ISN_Result result){
		if (result.IsSucceeded){
			print("gameCenter_connect");
		}
	}

    public void onPlayerConnectAndroid()
    {
        if (bl_showLbReserved)
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI(tmpLeaderBoardId);
            bl_showLbReserved = false;
        }
    }
}
