/*
 * Tests the scene components one at a time, asserting on the loaded level, active states,
 * textures, PlayerPrefs and what the Animation recorded. A level requested during a frame loads at
 * that frame's end, so the level staying "test" shows that nothing was requested.
 */
using RALTADOR.ExtendedLibrary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : SceneTest
{
	[Fact]
	public void GoBackLoadsItsBackSceneOnEscape()
	{
		Make().AddComponent<GoBack>().backScene = "menu";
		Player.Frame();
		// Without Escape nothing loads; with it, the menu has loaded by the frame's end.
		Assert.Equal("test", Application.loadedLevelName);
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void ImageFillEasesTowardsTheBoundValue()
	{
		GameObject bar = Make();
		bar.AddComponent<ImageFillBindReceiver>();
		Image image = bar.GetComponent<Image>();
		BindingUtil.UpdateBindValue(0.5f, bar);
		Player.Frame();
		// Fill starts at 1 and one frame closes 5% of the gap: 1 + (0.5 − 1) × 0.05 = 0.975; three
		// seconds all but close it.
		Assert.Equal(0.975f, image.fillAmount, 4);
		Run(3f);
		Assert.InRange(image.fillAmount, 0.5f, 0.51f);
		// An int 0 binds here, and the fill eases down the same way.
		BindingUtil.UpdateBindValue(0, bar);
		Run(3f);
		Assert.InRange(image.fillAmount, 0f, 0.01f);
	}

	[Fact]
	public void ScrollbarTakesTheBoundValueAsValueOrSize()
	{
		GameObject bar = Make();
		ScrollbarBindReceiver receiver = bar.AddComponent<ScrollbarBindReceiver>();
		Scrollbar scrollbar = bar.GetComponent<Scrollbar>();
		BindingUtil.UpdateBindValue(0.3f, bar);
		// No frame is needed: the scrollbar takes the value at once.
		Assert.Equal(0.3f, scrollbar.value);
		receiver.applyValueToSize = true;
		// With applyValueToSize set, the bound 1 sets size and value keeps its 0.3.
		BindingUtil.UpdateBindValue(1, bar);
		Assert.Equal(1f, scrollbar.size);
		Assert.Equal(0.3f, scrollbar.value);
	}

	[Fact]
	public void UiButtonAnimatesAndItsClickReachesLoadScene()
	{
		GameObject button = Make();
		Animation anims = button.AddComponent<Animation>();
		button.AddComponent<UiButton>();
		LoadScene load = button.AddComponent<LoadScene>();
		load.sceneName = "level";
		Player.Frame();
		button.SendMessage("OnMouseUp");
		button.SendMessage("OnMouseDown");
		// The press sets one-shot wrap mode and plays button_press with nothing queued; the
		// release then queues button_release.
		Assert.Equal(WrapMode.Once, anims.wrapMode);
		Assert.Equal("button_press", anims.playing);
		Assert.Empty(anims.queued);
		button.SendMessage("OnMouseUp");
		Assert.Equal(new[] { "button_release" }, anims.queued);
		// The click loads nothing while onClick is false; once it is true, the same click loads
		// "level" by the next frame's end.
		button.SendMessage("OnMouseUpAsButton");
		Player.Frame();
		Assert.Equal("test", Application.loadedLevelName);
		load.onClick = true;
		button.SendMessage("OnMouseUpAsButton");
		Player.Frame();
		Assert.Equal("level", Application.loadedLevelName);
	}

	MenuItemButton2D MakePuzzle(int number, GameObject loading)
	{
		GameObject button = Make("puzzle " + number);
		Make("icon_plane", button.transform).AddComponent<Renderer>();
		Make("solved", button.transform);
		MenuItemButton2D item = button.AddComponent<MenuItemButton2D>();
		item.puzzleId = "test" + number;
		item.puzzleNumber = number;
		item.size = 3 + number;
		item.loadingIndicator = loading;
		return item;
	}

	[Fact]
	public void MenuItemShowsItsIconAndTheSolvedBadgeOnlyForOne()
	{
		// Only 1 counts as solved, so puzzle 2, stored as 2, gets no badge.
		PlayerPrefs.SetInt("solved_test1", 1);
		PlayerPrefs.SetInt("solved_test2", 2);
		MenuItemButton2D solved = MakePuzzle(1, null), unsolved = MakePuzzle(2, null), iconless = MakePuzzle(3, null);
		Player.Frame();
		// Puzzle 1 shows its 1_ui icon, tilted by a nonzero angle within 5 degrees; puzzle 3 is
		// expected to hide itself.
		Assert.Equal("1_ui", solved.transform.FindChild("icon_plane").renderer.material.mainTexture.name);
		Assert.InRange(solved.transform.eulerAngles.z, -5f, 5f);
		Assert.NotEqual(0f, solved.transform.eulerAngles.z);
		Assert.True(solved.transform.FindChild("solved").gameObject.activeSelf);
		Assert.False(unsolved.transform.FindChild("solved").gameObject.activeSelf);
		Assert.True(unsolved.gameObject.activeSelf);
		Assert.False(iconless.gameObject.activeSelf);
	}

	[Fact]
	public void MenuItemClickSavesTheChoiceAndLoadsThePuzzleAfterTheIndicator()
	{
		GameObject loading = Make("loading");
		loading.SetActive(false);
		MenuItemButton2D item = MakePuzzle(2, loading);
		Player.Frame();
		item.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		// The click stores number, id and size, 3 + 2 = 5, and shows the indicator at once.
		Assert.Equal(2, PlayerPrefs.GetInt("last_puzzle_nr", 0));
		Assert.Equal("test2", PlayerPrefs.GetString("last_puzzle", null));
		Assert.Equal(5, PlayerPrefs.GetInt("last_puzzle_size", 0));
		Assert.True(loading.activeSelf);
		// The puzzle level loads between 0.75 and 0.85 s after the click.
		Run(0.75f);
		Assert.Equal("test", Application.loadedLevelName);
		Run(0.1f);
		Assert.Equal("demo-mac-ios", Application.loadedLevelName);
	}

	[Fact]
	public void GoBackGuiLoadsTheMenuOnlyForAClickOnItsButton()
	{
		Make().AddComponent<GoBackGUI>();
		// (100, 30) misses the button and (80, 55) hits it, in top-left GUI coordinates.
		Player.Click(100, 30);
		Player.Frame();
		Assert.Equal("test", Application.loadedLevelName);
		Player.Click(80, 55);
		Player.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadBackgroundResSetsTheBackgroundTexture()
	{
		GameObject background = Make();
		background.AddComponent<Renderer>();
		background.AddComponent<LoadBackgroundRes>();
		Player.Frame();
		Assert.Equal("background", background.renderer.material.mainTexture.name);
	}
}
