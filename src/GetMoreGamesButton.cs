/*
 * Opens the ExlAPI more-games screen when an OnClick message arrives, such as the one UiButton
 * sends.
 */
using UnityEngine;

public class GetMoreGamesButton : MonoBehaviour {

	void OnClick()
	{
		ExlAPI.ShowGetMoreGames();
	}
}
