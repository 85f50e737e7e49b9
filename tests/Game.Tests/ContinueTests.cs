/*
 * Starts a two-player-style quick match, readies it and lets 150 frames pass. It then forces whole
 * games: a 40 point plus the last point's winner, then 240 frames until the statistics panel
 * shows. Pressing Continue on that panel resumes play mid-match. At the end of a match, it credits
 * the level-up bonus or, in a tournament, changes scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ContinueTests : World
{
	readonly SceneController sc;
	readonly GameManager gm;
	readonly GameObject statistic;

	public ContinueTests()
	{
		sc = Scenes.QuickMatch(2, false);
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		statistic = Scenes.Child(GameObject.Find("Canvas"), "MATCHSTATISTIC");
		sc.ready();
		Scenes.Frames(150);
	}

	void WinGame(int winner)
	{
		// A player on 40 who wins the last point takes the game. The 240 frames leave room for the
		// panel to appear before it is asserted.
		if (winner == 1) gm.Player1CurrentPoint = 40; else gm.Player2CurrentPoint = 40;
		gm.WhoWinLastPoint = winner;
		Scenes.Frames(240);
		Assert.True(statistic.activeSelf);
	}

	[Fact]
	public void MidMatchContinueHidesThePanelAndCallsTheNextServer()
	{
		WinGame(1);
		statistic.GetComponent<ButtonPress>().Continue();
		Assert.False(statistic.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Scenes.Frames(5);
		Assert.Equal("Serve Computer", sc.fault_text.text);
		Assert.True(sc.INFO.gameObject.activeSelf);
	}

	[Fact]
	public void AtTheEndContinueOpensLevelUpAndCreditsTheBonusOnce()
	{
		PlayerPrefs.SetInt("qmg", 40);
		PlayerPrefs.SetInt("qme", 30);
		PlayerPrefs.SetInt("mycoins", 500);
		PlayerPrefs.SetInt("currentpointlevel", 50);
		PlayerPrefs.SetInt("ProfileLevel", 3);
		WinGame(1);
		Continue();
		WinGame(1);
		Continue();
		GameObject levelup = Scenes.Child(GameObject.Find("Canvas"), "LEVELUP");
		Assert.True(levelup.activeSelf);
		// After two won games, Continue credits qmg's 40 coins (500 to 540). It raises the profile
		// level from 3 to 4 and leaves 10 of the 50 level points.
		Assert.Equal(540, PlayerPrefs.GetInt("mycoins"));
		Assert.Equal(4, PlayerPrefs.GetInt("ProfileLevel"));
		Assert.Equal(10, PlayerPrefs.GetInt("currentpointlevel"));
		statistic.GetComponent<ButtonPress>().Continue();
		// Continue on the same panel credits nothing more, so the coins stay at 540.
		Assert.Equal(540, PlayerPrefs.GetInt("mycoins"));
	}

	void Continue()
	{
		statistic.GetComponent<ButtonPress>().Continue();
	}

	[Fact]
	public void AtTheEndOfATournamentMatchContinueGoesToLevelTen()
	{
		gm.isOnTournaments = true;
		WinGame(2);
		Continue();
		WinGame(2);
		Continue();
		Scenes.Frame();
		// Winning the two games as player two still ends a tournament match on scene 10, with time
		// running again.
		Assert.Equal(10, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1f, Time.timeScale);
	}
}
