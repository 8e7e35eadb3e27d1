/*
 * Gives the share-video button three looks. On is opaque and clickable, off is half-transparent
 * and blocked, and wait is blocked with the loading effect shown. Clicking opens the Everyplay
 * sharing dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_shareVideo : MonoBehaviour {
    public Image img_this;
    public GameObject ef_loading;
    public Button bt_this;

    public void on()
    {
        img_this.color = new Color(1, 1, 1, 1);
        bt_this.interactable = true;
        ef_loading.SetActive(false);
    }

    public void off()
    {
        img_this.color = new Color(1, 1, 1, 0.5f);
        bt_this.interactable = false;
        ef_loading.SetActive(false);
    }

    public void wait()
    {
        img_this.color = new Color(1, 1, 1, 0.5f);
        bt_this.interactable = false;
        ef_loading.SetActive(true);
    }


    public void onClick()
    {
        Everyplay.ShowSharingModal();
        print("showSharingModal");
    }
}
