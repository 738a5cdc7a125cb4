// The start: does the host's part of the engine and no more. It registers the menu scene, builds the
// splash scene, whose InitExLib sets everything going, then reads the player's input from standard
// input: "back" presses Escape, "1" or "2" clicks that puzzle, "more" clicks the more-games button.
using System;
using UnityEngine;

class Program
{
	static GameObject Make(string name, Transform parent)
	{
		GameObject go = new GameObject { name = name };
		go.transform.parent = parent;
		return go;
	}

	static GameObject MakeButton(string name)
	{
		GameObject button = Make(name, null);
		button.AddComponent<Animation>();
		button.AddComponent<UiButton>();
		return button;
	}

	static void Click(GameObject button)
	{
		if (!button) return;
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
		button.SendMessage("OnMouseUpAsButton");
	}

	static void Main()
	{
		GameObject[] puzzles = new GameObject[2];
		GameObject more = null;
		Player.RegisterScene("menu", delegate
		{
			GameObject background = Make("background", null);
			background.AddComponent<Renderer>();
			background.AddComponent<LoadBackgroundRes>();
			GameObject loading = Make("loading", null);
			loading.SetActive(false);
			for (int i = 0; i < puzzles.Length; i++)
			{
				puzzles[i] = MakeButton("puzzle " + (i + 1));
				MenuItemButton2D item = puzzles[i].AddComponent<MenuItemButton2D>();
				item.puzzleId = "jigsaw" + (i + 1);
				item.puzzleNumber = i + 1;
				item.size = 4;
				item.loadingIndicator = loading;
				Make("icon_plane", puzzles[i].transform).AddComponent<Renderer>();
				Make("solved", puzzles[i].transform);
			}
			more = MakeButton("more games");
			more.AddComponent<GetMoreGamesButton>();
			Make("back", null).AddComponent<GoBack>();
		});

		Make("splash", null).AddComponent<InitExLib>();
		while (Application.loadedLevelName != "menu") Player.Frame();

		for (string line = ""; line != null && !Player.quit; line = Console.ReadLine())
		{
			line = line.Trim();
			if (line == "back") Player.PressKey(KeyCode.Escape);
			else if (line == "1" || line == "2") Click(puzzles[int.Parse(line) - 1]);
			else if (line == "more") Click(more);
			for (int frame = 0; frame < 60 && !Player.quit; frame++) Player.Frame();
		}
	}
}
