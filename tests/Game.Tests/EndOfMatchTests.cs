/*
 * Drives a match to its last point at 1 - 1 in games and reads the statistics panel's text lines.
 * It then checks the career and reward values saved in PlayerPrefs for wins, losses and online
 * bets, against the values seeded in the constructor. A game won mid-match shows the same panel
 * without the result line or a counted match.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndOfMatchTests : World
{
	readonly GameManager gm;
	readonly GameObject canvas;
	readonly GameObject statistic;

	public EndOfMatchTests()
	{
		gm = Scenes.Managers();
		canvas = Scenes.Canvas();
		statistic = Scenes.Child(canvas, "MATCHSTATISTIC");
		Scenes.Frame();
		gm.Player1_Name = "You";
		gm.Player2_Name = "Computer";
		// Two games win the match, so at 1 - 1 in games the next game won is the last.
		gm.reachToWin = 2;
		gm.Player1Turn = true;
		gm.p1firstservecount = 4;
		// A first-serve count of 4 with a success count of -1 shows as "75" on the panel. Speed
		// and aces pass straight through to the panel and the career values.
		gm.p1firstservesuccesscount = -1;
		gm.p1fastestspeed = 71.5f;
		gm.p1acecount = 2;
		// These seeded career and reward values are the base that the assertions below compare
		// against.
		PlayerPrefs.SetInt("numberofmatches", 3);
		PlayerPrefs.SetInt("numberofmatcheswon", 1);
		PlayerPrefs.SetInt("qmg", 40);
		PlayerPrefs.SetInt("qme", 30);
		PlayerPrefs.SetInt("mycoins", 500);
		PlayerPrefs.SetInt("whichbet", 2);
	}

	// The last point of a match at 1 - 1 in games, won by a player; then the statistics after the announcement.
	void LastPoint(int winner)
	{
		gm.Player1NumberCurrentWonGames = 1;
		gm.Player2NumberCurrentWonGames = 1;
		if (winner == 1) gm.Player1CurrentPoint = 40; else gm.Player2CurrentPoint = 40;
		gm.WhoWinLastPoint = winner;
		Scenes.Frames(240);
	}

	string Line(string name) { return Scenes.Child(statistic, name).GetComponent<Text>().text; }

	[Fact]
	public void AWonMatchShowsItsStatisticsCountsTheCareerAndPausesTheGame()
	{
		// The banner counter is static, so the test compares it against its value just before the
		// point.
		int banners = AdmobMIRETRA.bannerRequests;
		LastPoint(1);
		Assert.True(statistic.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(banners + 1, AdmobMIRETRA.bannerRequests);
		Assert.Equal("You Won!", Line("winorlose"));
		Assert.Equal("75", Line("p1firstserve"));
		Assert.Equal("71.5", Line("p1fastestspeed"));
		Assert.Equal("2", Line("p1ace"));
		Assert.Equal("You", Line("p1namepanel"));
		Assert.Equal("2", Line("p1gamepanel"));
		Assert.Equal(4, PlayerPrefs.GetInt("numberofmatches"));
		Assert.Equal(2, PlayerPrefs.GetInt("numberofmatcheswon"));
		// numberofgames is not seeded and ends at 3, the games of the 2 - 1 result.
		Assert.Equal(3, PlayerPrefs.GetInt("numberofgames"));
		Assert.Equal(2, PlayerPrefs.GetInt("numberofaces"));
		Assert.Equal(71.5f, PlayerPrefs.GetFloat("thefastestspeed"));
		// Bonus coins equal qmg (40) and bonus experience is 60 from qme's 30. mycoins stays at
		// 500, since the bonus is credited later, on Continue.
		Assert.Equal(40, PlayerPrefs.GetInt("bonuscoins"));
		Assert.Equal(60, PlayerPrefs.GetInt("bonusexp"));
		Assert.Equal(500, PlayerPrefs.GetInt("mycoins"));
	}

	[Fact]
	public void ALostMatchCostsTheQuickMatchCoinsAndGivesNoExperience()
	{
		LastPoint(2);
		Assert.Equal("You Lost!", Line("winorlose"));
		Assert.Equal(4, PlayerPrefs.GetInt("numberofmatches"));
		Assert.Equal(1, PlayerPrefs.GetInt("numberofmatcheswon"));
		// A loss takes qmg's 40 as a negative bonus, gives no experience and leaves the won count
		// at 1.
		Assert.Equal(-40, PlayerPrefs.GetInt("bonuscoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("bonusexp"));
	}

	[Theory]
	[InlineData(1, 800, 2025)]
	[InlineData(2, 500, 1975)]
	public void OnlineTheBetPaysTheWinnerAndTheRatingMovesByTwentyFive(int winner, int coins, int mmr)
	{
		gm.isOnline = true;
		PlayerPrefs.SetInt("mymmr", 2000);
		LastPoint(winner);
		Assert.True(statistic.activeSelf);
		Assert.False(Scenes.Child(canvas, "Panel").activeSelf);
		Assert.Equal(coins, PlayerPrefs.GetInt("mycoins"));
		Assert.Equal(mmr, PlayerPrefs.GetInt("mymmr"));
		Assert.Equal(0, PlayerPrefs.GetInt("bonuscoins"));
	}

	[Fact]
	public void AGameWonMidMatchShowsThePanelWithoutCountingAMatch()
	{
		gm.Player1CurrentPoint = 40;
		gm.WhoWinLastPoint = 1;
		Scenes.Frames(240);
		Assert.True(statistic.activeSelf);
		// Mid-match, the result line stays hidden, and matches stays at the seeded 3.
		Assert.False(Scenes.Child(statistic, "winorlose").activeSelf);
		// Player two has served no first serves, so the line shows "0".
		Assert.Equal("0", Line("p2firstserve"));
		Assert.Equal(3, PlayerPrefs.GetInt("numberofmatches"));

		// The won game paused the game (timeScale 0, as the first test asserts), so time is
		// restarted before the match goes on.
		Time.timeScale = 1f;
		LastPoint(1);
		Assert.True(Scenes.Child(statistic, "winorlose").activeSelf);
		Assert.Equal("You Won!", Line("winorlose"));
	}
}
