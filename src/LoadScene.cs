/*
 * Loads sceneName when Load is called, or on an OnClick message if onClick is set.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {

	public string sceneName;
	public bool onClick;

	public void OnClick() {
		if (onClick) {
			Load ();
		}
	}

	public void Load() {
		Application.LoadLevel(sceneName);
	}
}
