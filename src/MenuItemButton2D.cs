/*
 * Sets up one puzzle tile in a menu: its icon comes from Resources by puzzle number, and its
 * solved mark shows only if PlayerPrefs records the puzzle as solved. A click saves the puzzle's
 * number, id and size to PlayerPrefs, shows the loading indicator, and loads the puzzle scene 0.8
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class MenuItemButton2D : MonoBehaviour {

	public string puzzleId;
	public int puzzleNumber;
	public int size;
	public GameObject loadingIndicator;

	// Use this for initialization
	void Start () {
		Transform icon_transform = transform.FindChild ("icon_plane");
		Texture2D icon_texture = Resources.Load<Texture2D>("App/Jigsaws/"+puzzleNumber+"_ui");
		if(icon_texture!=null) {
			icon_transform.gameObject.renderer.material.mainTexture = icon_texture;

			transform.eulerAngles = new Vector3(0,0,Random.Range(-5f,5f));
		} else {
			// A missing icon disables the whole tile, but the solved check below still runs.
			gameObject.SetActive(false);
		}

		Transform solved_transform = transform.FindChild ("solved");
		// Only a stored 1 counts as solved; a missing key reads as 0.
		bool is_solved = PlayerPrefs.GetInt("solved_"+puzzleId, 0)==1;
		if(!is_solved && solved_transform!=null) {
			solved_transform.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator StartPuzzle()
	{
		loadingIndicator.SetActive (true);
	
		yield return new WaitForSeconds (0.8f); 
		Application.LoadLevel ("demo-mac-ios");
	}

	void OnClick() {
		PlayerPrefs.SetInt ("last_puzzle_nr", puzzleNumber);
		PlayerPrefs.SetString ("last_puzzle", puzzleId);
		PlayerPrefs.SetInt ("last_puzzle_size", size);

		StartCoroutine(StartPuzzle ());
		
	
	}
}
