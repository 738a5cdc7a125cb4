using UnityEngine;

public class GoBack : MonoBehaviour {

	public string backScene;

	// Update is called once per frame
	void Update () {
		// Escape also covers the Android back key. An empty or null backScene quits the app.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (backScene != null && backScene.Length > 0) {
				Application.LoadLevel (backScene);
			} else {
				ExlAPI.QuitApp();
			}
		}
	}
}
