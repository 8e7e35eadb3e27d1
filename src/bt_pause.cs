/*
 * Presses the attached pause button on Escape, but only while the game state is play.
 */
using UnityEngine;
using UnityEngine.UI;

public class bt_pause : MonoBehaviour {

		Button bt_target;

		void Awake () {
				bt_target = GetComponent <Button>();
		}

		void Update () {
				if (Input.GetKeyDown(KeyCode.Escape)) {
						if (game.instance.gameSt == gameEn.play) {
								bt_target.onClick.Invoke();
						}
				}
		}
}
