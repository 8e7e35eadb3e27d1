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
		/// Every enabled instance reacts to Escape, not just the focused one.
		/// </summary>
		void Update(){
				if (Input.GetKeyDown(KeyCode.Escape)) {
						bt_target.onClick.Invoke();

				}
		}
}
