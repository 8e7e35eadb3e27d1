using UnityEngine;
using UnityEngine.UI;

public class androidEscapeBt : MonoBehaviour {

		public static GameObject focus;

		Button bt_target;

		void Awake(){
		
				bt_target = GetComponent <Button>();
		}

		/// <summary>
		/// The most recently enabled button becomes focus; disabling only clears focus if it still
		/// points here.
		/// </summary>
		void OnEnable(){
				focus = gameObject;
		}

		void OnDisable(){
				if (focus == gameObject) {
						focus = null;
				}
		}

		/// <summary>
		/// Only the focused instance reacts to Escape; with none focused, every enabled one does.
		/// </summary>
		void Update(){
				if (Input.GetKeyDown(KeyCode.Escape) && (focus == null || focus == gameObject)) {
						bt_target.onClick.Invoke();

				}
		}
}
