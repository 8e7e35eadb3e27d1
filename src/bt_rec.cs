/*
 * Toggles Everyplay recording and swaps two images: toggleImg[0] while idle and toggleImg[1] while
 * recording. Stopping tags the clip with the current stage as its score and then opens the sharing
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_rec : MonoBehaviour {
    public GameObject[] toggleImg;

	void Awake () {
        if (!Everyplay.IsRecordingSupported())
        {
            // Deactivating the object does not end this Awake, so the images below are still
            // reset.
            gameObject.SetActive(false);
        }
        toggleImg[0].SetActive(true);
        toggleImg[1].SetActive(false);
    }

    public void toggleRecording()
    {
        if (Everyplay.IsRecording())
            StopRecording();
        else
            StartRecording();
    }

    private void StartRecording()
    {
        Everyplay.StartRecording();
        toggleImg[1].SetActive(true);
        toggleImg[0].SetActive(false);
    }

    private void StopRecording()
    {
        Everyplay.SetMetadata("score", game.currentStage);
        Everyplay.StopRecording();
        Everyplay.ShowSharingModal();
        toggleImg[0].SetActive(true);
        toggleImg[1].SetActive(false);
    }
}
