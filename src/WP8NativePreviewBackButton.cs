/*
 * A Back button that survives scene loads and returns to the scene active when it woke, drawn only
 * while a different scene is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WP8NativePreviewBackButton : WPNFeaturePreview  {
	private string initalSceneName = "scene";

	public static WP8NativePreviewBackButton Create() {
		return new GameObject("BackButton").AddComponent<WP8NativePreviewBackButton>();
	}
	
	private void Awake() {
		DontDestroyOnLoad(gameObject);
		// Read in Awake, before any scene change, so this is the starting scene's name.
		initalSceneName = SceneManager.GetActiveScene().name;
	}
	
	
	private void OnGUI() {
		float buttonWidth = 120f;
		// Puts the button near the top right: x is the screen width minus 144, y is 24, and the
		// height is 48.
		float xButton = Screen.width  - (buttonWidth * 1.2f);
		float yButton = buttonWidth * 0.2f;
		
		
		
		if( !SceneManager.GetActiveScene().name.Equals(initalSceneName)) {
			Color oldGUI = GUI.color;
			GUI.color = Color.green;
			
			if(GUI.Button( new Rect(xButton,yButton,buttonWidth, buttonWidth * 0.4f), "Back")) {
				SceneManager.LoadScene(initalSceneName);
			}
			GUI.color = oldGUI;
		}
	}
	
}
