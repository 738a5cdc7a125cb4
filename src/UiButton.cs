using UnityEngine;

public class UiButton : MonoBehaviour {

	protected Animation _anims;

	// Use this for initialization
	void Start () {
		
		_anims = GetComponent<Animation> ();
		_anims.wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown() {
		// StopAll cuts off a release animation that is still running.
		_anims.Play ("button_press", PlayMode.StopAll);
	}

	void OnMouseUp() {
		// Queued so it plays after the press animation finishes.
		_anims.PlayQueued ("button_release");
	}

	void OnMouseUpAsButton() {
		// Fires only when released over the same collider. Objects without OnClick raise no error.
		SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
