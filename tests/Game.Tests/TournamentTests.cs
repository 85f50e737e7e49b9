/*
 * Plays the deciding point of a one-game tournament match in a set round, then checks the money,
 * round counter, won flag and next-round draw saved in preferences. The constructor fixes a 1000
 * prize, 100 money, tournament 3, place 5 and a 17-entry first-round list.
 */
using UnityEngine;
using Xunit;

public class TournamentTests : World
{
	readonly GameManager gm;

	public TournamentTests()
	{
		gm = Scenes.Managers();
		Scenes.Canvas();
		Scenes.Frame();
		gm.isOnTournaments = true;
		gm.reachToWin = 1;
		PlayerPrefs.SetInt("Prize", 1000);
		PlayerPrefs.SetInt("mymoney", 100);
		PlayerPrefs.SetInt("whichtour", 3);
		PlayerPrefs.SetInt("MyPlace", 5);
		PlayerPrefsX.SetIntArray("r1", new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
	}

	void Match(int round, int winner)
	{
		PlayerPrefs.SetInt("CurrentRound", round);
		// Putting the winner at 40 lets this point win the game and, with a target of 1, the
		// match. The 240 frames let the end-of-match handling run.
		if (winner == 1) gm.Player1CurrentPoint = 40; else gm.Player2CurrentPoint = 40;
		gm.WhoWinLastPoint = winner;
		Scenes.Frames(240);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(2, 50)]
	[InlineData(3, 250)]
	[InlineData(4, 550)]
	public void ALossPaysTheShareOfItsRoundAndStartsOver(int round, int paid)
	{
		// Losing in rounds 1 to 4 pays 0, 50, 250 or 550, which is 0%, 5%, 25% or 55% of the 1000
		// prize, and resets the round to 1.
		Match(round, 2);
		Assert.Equal(100 + paid, PlayerPrefs.GetInt("mymoney"));
		Assert.Equal(paid, PlayerPrefs.GetInt("moneyearned"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentRound"));
		Assert.Equal(0, PlayerPrefs.GetInt("3won"));
	}

	[Fact]
	public void AWonFinalPaysThePrizeAndMarksTheTournamentWon()
	{
		Match(4, 1);
		Assert.Equal(1100, PlayerPrefs.GetInt("mymoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("3won"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentRound"));
	}

	[Fact]
	public void AWonRoundDrawsTheNextWithThePlayerIn()
	{
		Match(1, 1);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentRound"));
		int[] next = PlayerPrefsX.GetIntArray("r2");
		// Index 3 of the new list holds the player's place, 5. Each slot i from 1 to 8 takes one
		// of the pair 2i−1 and 2i. Winning a round before the final pays nothing.
		Assert.Equal(9, next.Length);
		Assert.Equal(5, next[3]);
		for (int i = 1; i <= 8; i++) Assert.True(next[i] == 2 * i - 1 || next[i] == 2 * i);
		Assert.Equal(100, PlayerPrefs.GetInt("mymoney"));
	}
}
