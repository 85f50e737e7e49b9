/*
 * Tests GameManager scoring by setting WhoWinLastPoint and running a frame, then reading the INFO
 * text and the name of the last clip played on the INFO audio source. The constructor sets both
 * names, a two-game target and player 1 serving.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoringTests : World
{
	readonly GameManager gm;
	readonly Text info;

	public ScoringTests()
	{
		gm = Scenes.Managers();
		info = Scenes.Child(Scenes.Canvas(), "INFO").transform.GetChild(0).GetComponent<Text>();
		gm.Player1_Name = "You";
		gm.Player2_Name = "Computer";
		gm.reachToWin = 2;
		gm.Player1Turn = true;
		Scenes.Frame();
	}

	void Win(int player)
	{
		// Setting the winner and running one frame scores the point; afterwards WhoWinLastPoint
		// reads 3, as a test checks.
		gm.WhoWinLastPoint = player;
		Scenes.Frame();
	}

	string Called() { AudioSource s = AudioManager.instance.INFO; return s.played[s.played.Count - 1].name; }

	[Fact]
	public void PointsCountFifteenThirtyFortyAndAreShownAndCalled()
	{
		Win(1);
		Assert.Equal("15 - 0", info.text);
		Assert.Equal("score15_0", Called());
		Scenes.Frames(60);
		Win(2);
		// Sixty frames after a call, a new point shows the text fully opaque again.
		Assert.Equal(1f, info.alpha);
		Win(1);
		Win(1);
		Assert.Equal("40 - 15", info.text);
		Assert.Equal("score40_15", Called());
		Assert.True(gm.NewPoint);
		Assert.Equal(3, gm.WhoWinLastPoint);
	}

	[Fact]
	public void DeuceAdvantageAndBackToDeuce()
	{
		gm.Player1CurrentPoint = 30;
		gm.Player2CurrentPoint = 40;
		Win(1);
		Assert.Equal("DUECE", info.text);
		Win(2);
		// Advantage is stored as 50, shown as A and called score40_50. A point lost at advantage
		// drops it back to 40.
		Assert.Equal(50, gm.Player2CurrentPoint);
		Assert.Equal("40 - A", info.text);
		Assert.Equal("score40_50", Called());
		Win(1);
		Assert.Equal(40, gm.Player2CurrentPoint);
		Assert.Equal("DUECE", info.text);
	}

	[Fact]
	public void AGameChangesTheServerAndTheLastGameEndsTheMatch()
	{
		bool side = gm.STANDINRIGHT;
		gm.Player1CurrentPoint = 40;
		gm.Player2CurrentPoint = 50;
		Win(2);
		Assert.Equal(1, gm.Player2NumberCurrentWonGames);
		// The game resets both points, gives the serve to player 2, counts as player 2's converted
		// break point and switches sides.
		Assert.Equal(0, gm.Player1CurrentPoint + gm.Player2CurrentPoint);
		Assert.False(gm.Player1Turn);
		Assert.Equal(1, gm.p2breakpointsuccesscount);
		Assert.Equal("Game  Computer", info.text);
		Assert.Equal("game", Called());
		Assert.NotEqual(side, gm.STANDINRIGHT);

		gm.Player2CurrentPoint = 40;
		Win(2);
		Assert.Equal("Game Set Match", info.text);
	}

	// A break point is one the receiver can win the game on: game points on one's own serve are not counted.
	[Fact]
	public void BreakPointsCountOnlyForTheReceiver()
	{
		// Player 1 serves: 40–0 is a game point on its own serve, so it is not counted.
		Win(1);
		Win(1);
		Win(1);
		Assert.Equal(0, gm.p1breakpointcount);
		Win(1);
		Win(2);
		Win(2);
		Win(2);
		Win(1);
		// Now serving, player 2 leads 40–15 without it counting. Player 1 then wins three points:
		// 30–40, deuce, and advantage, which is its one break point.
		Assert.Equal(0, gm.p2breakpointcount);
		Win(1);
		Win(1);
		Win(1);
		Assert.Equal(1, gm.p1breakpointcount);
	}
}
