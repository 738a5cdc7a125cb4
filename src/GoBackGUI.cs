/*
 * Draws a fixed-position textured button each GUI pass, and loads the menu scene when it is
 * pressed.
 */
using UnityEngine;

public class GoBackGUI : MonoBehaviour {

	public Texture btnTexture;


	void OnGUI() {

		if (GUI.Button(new Rect(10, 10, 75, 50), btnTexture)) {
			Application.LoadLevel("menu");
		}
	}
}
