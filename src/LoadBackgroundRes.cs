using UnityEngine;

public class LoadBackgroundRes : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Path is relative to a Resources folder and has no file extension.
		renderer.material.mainTexture = Resources.Load<Texture2D>("App/Jigsaws/background");

	}
}
