/*
 * Plays a one-player quick match frame by frame. Human steps or Finger taps and swipes stand in
 * for the player. The tests check whole points and games, the served speed, the tutorial's
 * gestures, chat bubbles, the fault and double-fault rules, early and late swipe timing, energy
 * boosts and the demo camera's flight. Private timing fields are read by name through Scenes.Seen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfflineMatchTests : World
{
	GameManager gm;
	SceneController sc;

	/// <summary>
	/// Starts a match without the tutorial; the flag chooses whether player one serves.
	/// </summary>
	void Start(bool playerServes)
	{
		sc = Scenes.QuickMatch(1, false);
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		gm.Player1Turn = playerServes;
		sc.ready();
	}

	float Seen(string field) { return Scenes.Seen<float>(sc, field); }

	/// <summary>
	/// Runs frames until the condition holds or the limit is reached, then asserts it, so a timeout
	/// fails on the condition.
	/// </summary>
	void Until(System.Func<bool> condition, int frames = 3000)
	{
		for (int i = 0; i < frames && !condition(); i++) Scenes.Frame();
		Assert.True(condition());
	}

	[Fact]
	public void APointIsPlayedToItsEndAndTheScoreMoves()
	{
		Start(true);
		Human human = new Human(sc);
		// Stops at the first point scored, at most 5000 steps.
		for (int i = 0; i < 5000 && gm.Player1CurrentPoint + gm.Player2CurrentPoint == 0; i++) human.Step();
		// The exclusive or requires exactly one side to have 15.
		Assert.True(gm.Player1CurrentPoint == 15 ^ gm.Player2CurrentPoint == 15);
		Assert.Contains(sc.fault_text.text, new[] { "15 - 0", "0 - 15" });
		Assert.True(sc.INFO.gameObject.activeSelf);
	}

	// A serve drawn for the net flies as a good one (its caller clears the net flag): its point must still end.
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void TheComputersServesToAPlayerWhoDoesNotSwingEachEndTheirPoint(int seed)
	{
		// Seeding Unity's random makes each case replay the same serves.
		UnityEngine.Random.InitState(seed);
		Start(false);
		// With no input, the loop ends once either side wins a game, at most 20000 frames. Exactly
		// one game must be won.
		for (int i = 0; i < 20000 && gm.Player2NumberCurrentWonGames == 0 && gm.Player1NumberCurrentWonGames == 0; i++) Scenes.Frame();
		Assert.Equal(1, gm.Player1NumberCurrentWonGames + gm.Player2NumberCurrentWonGames);
	}

	[Fact]
	public void ReadyClearsTheDemoCrowdAndTheBoardShowsTheServesSpeed()
	{
		sc = Scenes.QuickMatch(1, false);
		Assert.True(AudioManager.instance.CROWD.isPlaying);
		// The demo has three audience children; ready keeps only the one named "audience" and
		// stops the crowd sound.
		Assert.Equal(3, sc.AudienceController.transform.childCount);
		sc.ready();
		Scenes.Frame();
		Assert.False(AudioManager.instance.CROWD.isPlaying);
		Assert.Equal("audience", sc.AudienceController.transform.GetChild(0).name);
		Assert.Equal(1, sc.AudienceController.transform.childCount);
		Scenes.Frames(150);
		// The board is flat after 150 frames. A served ball writes its speed in mph, and then the
		// board grows to full height within 25 frames.
		Assert.Equal(0f, sc.SpeedBoard.transform.localScale.y);
		Human human = new Human(sc);
		while (sc.SpeedText.text == "") human.Step();
		Assert.EndsWith(" mph", sc.SpeedText.text);
		Scenes.Frames(5);
		Assert.InRange(sc.SpeedBoard.transform.localScale.y, 0f, 0.5f);
		Scenes.Frames(20);
		Assert.Equal(1f, sc.SpeedBoard.transform.localScale.y);
	}

	[Fact]
	public void TheTutorialShowsEachGestureOnceAndEnds()
	{
		// The true argument starts the tutorial.
		sc = Scenes.QuickMatch(1, true);
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		sc.ready();
		imagemoving hand = sc.howtoplayimage.GetComponent<imagemoving>();
		System.Collections.Generic.List<int> shown = new System.Collections.Generic.List<int>();
		Human human = new Human(sc);
		for (int i = 0; i < 3000 && !sc.panelhowtoplay.activeSelf; i++)
		{
			// A gesture is recorded when the shown hand changes type, so each is expected once, in
			// order 0, 4, 5, 6.
			if (sc.howtoplayimage.gameObject.activeSelf && (shown.Count == 0 || shown[shown.Count - 1] != hand.type)) shown.Add(hand.type);
			if (hand.type == 4 && sc.howtoplayimage.gameObject.activeSelf)
			{
				Vector3 moved = sc.howtoplayimage.transform.position - hand.origin;
				// Gesture 4 moves the hand diagonally, its x change being minus its y change.
				Assert.Equal(-moved.x, moved.y, 3);
			}
			human.Step();
		}
		Assert.Equal(new[] { 0, 4, 5, 6 }, shown);
		Assert.True(sc.panelhowtoplay.activeSelf);
		// At the end, the tutorial panel shows, the saved howtoplay flag is 0 and the hand's y is
		// -1.
		Assert.Equal(0, PlayerPrefs.GetInt("howtoplay"));
		Assert.Equal(-1f, hand.y);
	}

	[Fact]
	public void TheChatOffersFourMessagesAndAPressedOneShowsOverThePlayer()
	{
		Start(true);
		Scenes.Frames(150);
		// The chat offers four non-empty messages.
		sc.showmessagebutton();
		Assert.True(sc.messagepanel.activeSelf);
		string[] offered = new string[4];
		for (int i = 0; i < 4; i++) offered[i] = sc.messagepanel.transform.GetChild(i).GetChild(0).GetComponent<Text>().text;
		Assert.All(offered, text => Assert.NotEqual("", text));
		sc.messagepress(2);
		// The pressed message appears as the last child of canvas1. It sits 100 pixels above
		// player one's screen point and is gone after 180 frames.
		Transform bubble = sc.canvas1.transform.GetChild(sc.canvas1.transform.childCount - 1);
		Assert.Equal("Message(Clone)", bubble.name);
		Assert.Equal(offered[2], bubble.GetChild(0).GetComponent<Text>().text);
		Vector3 over = Camera.main.WorldToScreenPoint(sc.PLAYER1.transform.position);
		Assert.Equal(over.y + 100, bubble.position.y, 2);
		Scenes.Frames(180);
		Assert.True(bubble == null);
	}

	[Fact]
	public void ASwipeWhenTheBallHasFallenIsAFaultAndTwoAreADoubleFaultAndThePoint()
	{
		Start(true);
		// Waits until the score display is gone and more than 3 seconds have passed.
		Until(() => !gm.displayscore && Time.time > 3f);
		for (int fault = 1; fault <= 2; fault++)
		{
			// Each try waits for the serve's beginning stage and half a second after t1. It then
			// taps and swipes after 60 frames, by which time the tossed ball has fallen.
			Until(() => Scenes.Seen<bool>(sc, "atbeginingstage") && Time.time - Seen("t1") > 0.5f);
			Finger.Tap(new Vector2(900, 300));
			Scenes.Frames(60);
			Finger.Swipe(new Vector2(900, 300), new Vector2(900, 500));
			Until(() => sc.INFO.gameObject.activeSelf);
			Assert.Equal(fault == 1 ? "Fault" : "Double Fault", sc.fault_text.text);
			Scenes.Frames(110);
		}
		// Two faults give the point to the receiver, 0 - 15.
		Assert.Equal(0, gm.Player1CurrentPoint);
		Assert.Equal(15, gm.Player2CurrentPoint);
	}

	[Theory]
	[InlineData(-0.7f, "EARLY")]
	[InlineData(0.12f, "LATE")]
	public void AReturnFarTooEarlyGoesOutAndALateOneIntoTheNet(float after, string verdict)
	{
		Start(true);
		Human human = new Human(sc);
		// Plays on until it is player one's turn to hit, past the first stage, with the perfect
		// moment at least 0.75 s away. This leaves room to swipe 0.7 s before it.
		for (int i = 0; i < 5000 && !(Scenes.Seen<bool>(sc, "Player1HittingTurn") && !Scenes.Seen<bool>(sc, "FIRST_STAGE") && Seen("PERFECTTIME") > Time.time + 0.75f); i++)
		{
			human.Step();
		}
		float perfect = Seen("PERFECTTIME");
		// The swipe comes 0.7 s before or 0.12 s after the perfect moment, with 0.01 s slack for
		// frame steps.
		Until(() => Time.time >= perfect + after - 0.01f);
		// The verdict is cleared so a fresh one can be seen.
		sc.howgood.text = "";
		Finger.Swipe(new Vector2(900, 300), new Vector2(900, 500), 3);
		Until(() => sc.howgood.text != "", 60);
		Assert.Equal(verdict, sc.howgood.text);
		// Too early sends the ball out; late sends it into the net.
		Assert.Equal(verdict == "EARLY", SceneController.OUT);
		Assert.Equal(verdict == "LATE", Scenes.Seen<bool>(sc, "gonnaToCollideWithNet"));
	}

	[Fact]
	public void ABoostIsRefusedWhenEnergyIsShortAndCostsFiftyWhenGranted()
	{
		Start(true);
		AudioSource sfx = AudioManager.instance.SFX;
		PlayerPrefs.SetInt("myenergy", 30);
		// With 30 energy, boost 2 is refused with the negative tap, and energy and the goal stat
		// stay 30 and 25.
		sc.Increase(2);
		Assert.Equal("negativetap", sfx.played[sfx.played.Count - 1].name);
		Assert.Equal(30, PlayerPrefs.GetInt("myenergy"));
		Assert.Equal(25, gm.Player1_Goal_TMP);

		PlayerPrefs.SetInt("myenergy", 70);
		// With 70 energy, it costs 50 (20 left) and raises the goal stat to 100.
		sc.Increase(2);
		Assert.Equal(20, PlayerPrefs.GetInt("myenergy"));
		Assert.Equal(100, gm.Player1_Goal_TMP);
	}

	[Fact]
	public void TheCameraFliesInDuringTheDemoAndStopsAtItsPlace()
	{
		sc = Scenes.QuickMatch(1, false);
		Transform cam = sc.cm.transform;
		// The end point is (0, 29.18, -84.54), the court point (0, 4, 0.9) plus the camera offset.
		Vector3 end = new Vector3(0f, 4f, 0.9f) + new Vector3(0, 25.18f, -85.44f);
		float before = Vector3.Distance(cam.position, end);
		Assert.True(before > 1f);
		Scenes.Frames(100);
		Assert.True(Vector3.Distance(cam.position, end) < before);
		Scenes.Frames(500);
		// After 600 frames, the camera sits exactly at the end point, looking back at the court
		// point.
		Assert.Equal(end, cam.position);
		Assert.Equal(Quaternion.LookRotation(new Vector3(0f, 4f, 0.9f) - end).y, cam.rotation.y, 3);
	}
}
