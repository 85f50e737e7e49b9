/*
 * Checks ButtonPress and LoadLevelOnClick. A scene load plays a positive or negative tap and keeps
 * or drops the players. The player-level lock on level 18 shows a warning that fades out. Going to
 * the menu stops and removes the matchmaker and cleans up online objects. The small buttons handle
 * pause, reset, ads, closing a panel and quitting. A second AudioManager is removed so the first
 * stays the instance.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	readonly GameManager gm;
	ButtonPress buttons;

	public MenuTests()
	{
		gm = Scenes.Managers();
		Scenes.Characters(gm, new int[29]);
		Scenes.Canvas();
		buttons = Scenes.Make<ButtonPress>("Buttons");
		// The warning is created inactive, so its activation on a locked level can be asserted.
		buttons.warning2 = Scenes.Make<Text>("warning2", null, false);
		Scenes.Frame();
	}

	/// <summary>
	/// Gives the name of the last clip played on the SFX source, which is the tap sound of the
	/// latest button.
	/// </summary>
	string Tap() { AudioSource s = AudioManager.instance.SFX; return s.played[s.played.Count - 1].name; }
	int Players() { return GameObject.FindGameObjectsWithTag("Player").Length; }

	[Fact]
	public void LoadingASceneKeepsOnlyWhatLivesAcrossLoads()
	{
		buttons.LoadScene(5);
		Scenes.Frame();
		// Level 5 keeps the GameManager and both players but not the canvas.
		Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("positivetap", Tap());
		Assert.True(GameObject.Find("Canvas") == null);
		Assert.True(GameObject.Find("GameManager") != null);
		Assert.Equal(2, Players());
		AudioManager first = AudioManager.instance;
		// A second AudioManager is destroyed, and the first stays the instance.
		AudioManager second = Scenes.Make<AudioManager>("AudioManager");
		Scenes.Frame();
		Assert.True(AudioManager.instance == first);
		Assert.True(second == null);
	}

	[Fact]
	public void ANegativeLevelLoadsItsAbsoluteValueWithTheNegativeTap()
	{
		// A negative level loads its absolute value, plays the negative tap and drops the players.
		buttons.LoadScene(-6);
		Scenes.Frame();
		Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("negativetap", Tap());
		Assert.Equal(0, Players());
	}

	[Fact]
	public void LevelEighteenIsLockedBelowProfileLevelFifteen()
	{
		// At profile level 14, level 18 is refused. The warning shows, then after 120 frames is
		// faded to alpha 0 and hidden. At 15, it loads.
		PlayerPrefs.SetInt("ProfileLevel", 14);
		buttons.LoadScene(18);
		Scenes.Frame();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("negativetap", Tap());
		Assert.True(buttons.warning2.gameObject.activeSelf);
		Scenes.Frames(120);
		Assert.False(buttons.warning2.gameObject.activeSelf);
		Assert.Equal(0f, buttons.warning2.alpha);

		PlayerPrefs.SetInt("ProfileLevel", 15);
		buttons.LoadScene(18);
		Scenes.Frame();
		Assert.Equal(18, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void GoingToTheMenuStopsTheMatchmakerAndDropsThePlayers()
	{
		NetworkManager matchmaker = Scenes.Matchmaker();
		// Scene names let the test check that index 1 is "Main".
		Engine.sceneNames = new[] { "Menu", "Main", "OnlineBattle" };
		buttons.LoadScene(2);
		Scenes.Frame();
		Scenes.Make("Highscores");
		Scenes.Make("OnlineBattleController");
		ScrollRect scroll = Scenes.Make<ScrollRect>("Scroll View", Scenes.Canvas().transform);
		// Time is stopped first, to show that going to the menu restarts it.
		Time.timeScale = 0f;
		Scenes.Make<ButtonPress>("Buttons").LoadScene(1);
		Scenes.Frame();
		Assert.Equal("Main", SceneManager.GetActiveScene().name);
		Assert.False(scroll.moving);
		Assert.True(GameObject.Find("Highscores") == null && GameObject.Find("OnlineBattleController") == null);
		// Host and client are each stopped once, and the match maker is cleared. The == check
		// treats the destroyed manager as null, as Unity's Object equality does.
		Assert.Equal(1, matchmaker.hostStops);
		Assert.Equal(1, matchmaker.clientStops);
		Assert.Null(matchmaker.matchMaker);
		Assert.True(matchmaker == null);
		Assert.Equal(0, Players());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelSevenMovesThePlayersAway()
	{
		// Level 7 keeps both players but moves every one of them to x 100.
		buttons.LoadScene(7);
		Scenes.Frame();
		foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
		{
			Assert.Equal(new Vector3(100, 0, 0), player.transform.position);
		}
		Assert.Equal(2, Players());
	}

	[Fact]
	public void RememberedSceneIsLoadedBack()
	{
		// The remembered level 4 is loaded back, and the players are dropped.
		buttons.remember(4);
		buttons.loadremember();
		Scenes.Frame();
		Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(0, Players());
	}

	[Fact]
	public void TheSmallButtons()
	{
		// Pause toggles time between 0 and 1.
		buttons.pause();
		Assert.Equal(0f, Time.timeScale);
		buttons.pause();
		Assert.Equal(1f, Time.timeScale);

		gm.Player1NumberCurrentWonGames = 1;
		gm.Player2CurrentPoint = 30;
		// Stopping and restarting time resets games and points and marks a new point.
		buttons.timescale0();
		buttons.timescale1();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, gm.Player1NumberCurrentWonGames + gm.Player2CurrentPoint);
		Assert.True(gm.NewPoint);

		UnityAds ads = Scenes.Make<UnityAds>("Advertisment");
		// The ad button asks the "Advertisment" object's UnityAds for one rewarded ad.
		buttons.watchadd();
		Assert.Equal(1, ads.rewardedAdRequests);

		buttons.gameObject.SetActive(true);
		// Closing hides the button's own object with the negative tap.
		buttons.closeapanel();
		Assert.False(buttons.gameObject.activeSelf);
		Assert.Equal("negativetap", Tap());

		buttons.quitgame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void LoadLevelOnClickDropsTheMatchmaker()
	{
		NetworkManager matchmaker = Scenes.Matchmaker();
		// LoadLevelOnClick also loads the absolute value of a negative level and stops and
		// destroys the matchmaker.
		Scenes.Make<LoadLevelOnClick>("Back").LoadScene(-3);
		Scenes.Frame();
		Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("negativetap", Tap());
		Assert.Equal(1, matchmaker.hostStops);
		Assert.Equal(1, matchmaker.clientStops);
		Assert.True(matchmaker == null);
	}
}
