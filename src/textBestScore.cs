using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The best floor on the result panel. A floor above the saved best is saved, submitted to the
/// leaderboard and announced with OnNewScore.
/// </summary>
public class textBestScore : MonoBehaviour {
    public string leaderBoardId;

    public delegate void OnNewScoreEvent();
    public static event OnNewScoreEvent OnNewScore;

    void OnEnable()
    {
        if (game.currentStage > PlayerPrefs.GetInt("bestScore", 0))
        {
            PlayerPrefs.SetInt("bestScore", game.currentStage);
            gameService_manager.instance.submitScore(leaderBoardId, game.currentStage);
            OnNewScore();
        }
        GetComponent<Text>().text = PlayerPrefs.GetInt("bestScore", 0).ToString() + "F";
    }
}
