/*
 * Drives the online first and final scene controllers through simulated frames, taps, swipes and
 * directly invoked Cmd and Rpc methods, then checks the message names recorded in
 * NetworkBehaviour.sent and the game state that results. Scenes.OnlinePeer(true) builds the host
 * side and OnlinePeer(false) the client side; each returns the other peer's InterfaceDatas, which
 * the test calls to inject that peer's messages. HostServed, ClientWaits and WaitForServe bring a
 * scene to the moment a serve is struck or awaited, and HostServe and ClientReturns replay a
 * controller's message sequence with frame gaps. Because sent accumulates across calls, tests
 * clear it before the part they compare.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class OnlineTests : World
{
	/// <summary>
	/// Looks the manager up by name on each call, so it always finds the GameManager of the current
	/// setup, including after Engine.Clear.
	/// </summary>
	static GameManager Manager() { return GameObject.Find("GameManager").GetComponent<GameManager>(); }

	[Fact]
	public void TheFirstOnlineSceneWaitsForBothPlayersThenPlaysAndSendsTheServe()
	{
		// On the host, the returned component is the client's, so its Cmd calls arrive as the
		// client's commands.
		InterfaceDatas client = Scenes.OnlinePeer(true);
		SceneControllerOnline sc = Scenes.OnlineFirst();
		Scenes.Frames(20);
		// Twenty frames with neither ready flag set are not enough for the scene to prepare the
		// match.
		Assert.False(sc.didprepare);
		// Preparing needs both the server flag, set through its networked setter, and the client's
		// ready command on the next line.
		GameObject.Find("Datas").GetComponent<Datas>().Networkmatchreadyserver = true;
		client.CallCmdmatchreadyclient();
		Scenes.Frames(2);
		Assert.True(sc.didprepare);
		// Preparing switches the manager to online play with a five-game target.
		Assert.True(Manager().isOnline);
		Assert.Equal(5, Manager().reachToWin);
		// Cleared so that only the messages of the serve below are compared.
		NetworkBehaviour.sent.Clear();
		Scenes.Frames(60);
		Finger.Tap(new Vector2(900, 300));
		Scenes.Frames(10);
		// The tap starts the toss, and the upward swipe ten frames later strikes the ball.
		Finger.Swipe(new Vector2(900, 300), new Vector2(880, 500));
		Scenes.Frames(20);
		// The host's serve goes out as four Rpcs in this order: toss, swing, then the two strike
		// messages. After the strike it is no longer player 1's turn to hit.
		Assert.Equal(new[] { "Rpcplayer1toss", "Rpcplayer1serve", "Rpcplayer1serve5", "Rpcplayer1serve7" }, NetworkBehaviour.sent);
		Assert.False(sc.Player1HittingTurn);
	}

	// The final scene on the host, made ready, its player's serve struck; returns the client's FakePlayer.
	static InterfaceDatas HostServed(out SceneControllerOnlineFinal sc)
	{
		InterfaceDatas client = Scenes.OnlinePeer(true);
		sc = Scenes.OnlineFinal();
		Scenes.Frame();
		// On the host, matchready sets the server flag in Datas, which the next line checks; ready
		// then starts play.
		sc.matchready();
		Assert.True(GameObject.Find("Datas").GetComponent<Datas>().matchreadyserver);
		sc.ready();
		Scenes.HostServes(sc);
		return client;
	}

	[Fact]
	public void TheFinalSceneOnTheHostSendsItsServeAndThePointItLost()
	{
		InterfaceDatas client = HostServed(out SceneControllerOnlineFinal sc);
		Assert.Equal(new[] { "Rpcplayer1toss", "Rpcplayer1serve", "Rpcplayer1serve5", "Rpcplayer1serve7" }, NetworkBehaviour.sent);
		NetworkBehaviour.sent.Clear();
		Scenes.Frames(10);
		// The client's return is its swing, then the strike with travel time, target, out and net
		// flags, both destinations and a delay; once it arrives, player 1 must hit.
		client.CallCmdplayer2return();
		client.CallCmdplayer2return2(1.2f, new Vector3(1f, 0.07f, -10f), false, false, new Vector3(1f, 0f, -11f), new Vector3(0f, 0f, 12f), 0.17f);
		Assert.True(sc.Player1HittingTurn);
		Scenes.Frames(200);
		// Nobody swings at the return, so within 200 frames the host loses the point and reports
		// it with three win Rpcs after the two relayed commands.
		Assert.Equal(new[] { "Cmdplayer2return", "Cmdplayer2return2", "Rpcwin1", "Rpcwin3", "Rpcwin4" }, NetworkBehaviour.sent);
		Assert.Equal(15, Manager().Player2CurrentPoint);
	}

	[Fact]
	public void ThePointsEndReceivedFromTheClientScoresOnTheHost()
	{
		InterfaceDatas client = HostServed(out SceneControllerOnlineFinal sc);
		// The client's end-of-point messages are replayed in order: win2 plays the host player's
		// Fun animation, win3 leaves ANIMATEDWON false, and win4 plus one frame scores for player
		// 1.
		client.CallCmdwin2();
		Assert.Equal("Fun", sc.PLAYER1.GetComponent<Animator>().state);
		client.CallCmdwin3();
		Assert.False(sc.ANIMATEDWON);
		client.CallCmdwin4();
		Scenes.Frame();
		Assert.Equal(15, Manager().Player1CurrentPoint);
	}

	[Fact]
	public void ReadyForThePrematchNeedsTheServerFlagAndTheClientsCommand()
	{
		InterfaceDatas client = Scenes.OnlinePeer(true);
		Datas datas = GameObject.Find("Datas").GetComponent<Datas>();
		datas.Networkmatchreadyserver = true;
		Scenes.Frame();
		// The server flag alone does not make the prematch ready.
		Assert.False(datas.readyforprematch);
		client.CallCmdmatchreadyclient();
		// The command sets the client flag at once; readyforprematch follows on the next frame.
		Assert.True(datas.matchreadyclient);
		Scenes.Frame();
		Assert.True(datas.readyforprematch);

		// Same handshake from the client: matchready there only sends the command and sets neither
		// flag locally.
		Engine.Clear();
		Scenes.OnlinePeer(false);
		SceneControllerOnlineFinal sc = Scenes.OnlineFinal();
		Scenes.Frame();
		sc.matchready();
		datas = GameObject.Find("Datas").GetComponent<Datas>();
		Assert.Equal(new[] { "Cmdmatchreadyclient" }, NetworkBehaviour.sent);
		Assert.False(datas.matchreadyclient || datas.matchreadyserver);
	}

	[Fact]
	public void TheHostLeavesItsOwnRpcAlone()
	{
		Scenes.OnlinePeer(true);
		SceneControllerOnlineFinal sc = Scenes.OnlineFinal();
		Scenes.Frames(5);
		// The first FakePlayer found is the host's own component. Its Rpcs are recorded as sent,
		// but the host's scene does not act on them, so the toss and fault flags stay false.
		InterfaceDatas own = GameObject.FindGameObjectsWithTag("FakePlayer")[0].GetComponent<InterfaceDatas>();
		own.CallRpcplayer1toss();
		own.CallRpcplayer1serve6();
		Assert.Equal(new[] { "Rpcplayer1toss", "Rpcplayer1serve6" }, NetworkBehaviour.sent);
		Assert.False(sc.click_toss);
		Assert.False(sc.FAILED);
	}

	[Fact]
	public void AReceivedServeAndReturnPutTheBallInFlightAsTheSenderDid()
	{
		Scenes.OnlinePeer(true);
		SceneControllerOnlineFinal host = Scenes.OnlineFinal();
		Scenes.Frame();
		host.matchready();
		host.ready();
		GameManager gm = Manager();
		// Waits up to 1000 frames until a serve can start: beginning stage, no toss clicked, over
		// half a second since t1, and no score shown.
		for (int i = 0; i < 1000 && !(host.atbeginingstage && !host.click_toss && Time.time - host.t1 > 0.5f && !gm.displayscore); i++) Scenes.Frame();
		Finger.Tap(new Vector2(900, 300));
		int frames = 0;
		// Counts the frames from the tap to just before PERFECTTIME, so the client can replay the
		// toss with the same spacing.
		for (int i = 0; i < 100 && Time.time < host.PERFECTTIME - 0.02f; i++) { Scenes.Frame(); frames++; }
		// A swipe built by hand over two frames, so that it lands close to the perfect time.
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(900, 300) });
		Scenes.Frame();
		Input.touches[0] = new Touch { phase = TouchPhase.Ended, position = new Vector2(880, 500) };
		Scenes.Frame();
		Input.touches.Clear();
		// Starts at 2 for the two touch frames, then counts frames until FIRST_STAGE ends with the
		// strike.
		int swing = 2;
		for (int i = 0; i < 100 && host.FIRST_STAGE; i++) { Scenes.Frame(); swing++; }
		// The host's ball velocity and its time left to PERFECTTIME are the values the client must
		// reproduce.
		Vector3 velocity = host.rb.velocity;
		float due = host.PERFECTTIME - Time.time;

		// The same serve is replayed into a fresh client world, with the Rpcs spaced by the frame
		// counts taken above.
		Engine.Clear();
		InterfaceDatas sender = ClientWaits(out SceneControllerOnlineFinal client);
		sender.Rpcplayer1toss();
		Scenes.Frames(frames + 2);
		sender.Rpcplayer1serve();
		Scenes.Frames(swing - 1);
		sender.Rpcplayer1serve5();
		float delivered = Time.time;
		// Sends the host's own serve values, with 0.17 as the delay argument.
		sender.Rpcplayer1serve7(host.TIME_TRAVEL, host.Target, host.OUT, host.gonnaToCollideWithNet, host.PLAYER1DESTINATION, host.PLAYER2DESTINATION, 0.17f);
		Scenes.Frame();
		Assert.Equal(velocity, client.rb.velocity);
		Assert.Equal(due, client.PERFECTTIME - delivered, 3);
		Assert.Equal(host.PLAYER2DESTINATION, client.PLAYER2DESTINATION);
		Assert.False(client.Player1HittingTurn);
		Assert.True(client.isServe);

		sender.Rpcplayer1return();
		// The swing message alone sets DIDANIMATED, before any strike arrives.
		Assert.True(client.DIDANIMATED);
		// With time 1 and delay 0.2, the client sets PERFECTTIME to now + 1 + 0.2 − 0.1667, that
		// is now + 1.0333, as the assertion below traces.
		sender.Rpcplayer1return2(1f, new Vector3(-2f, 0.07f, 9f), true, false, new Vector3(0f, 0f, -12f), new Vector3(-2f, 0f, 10f), 0.2f);
		Assert.True(client.OUT);
		Assert.False(client.isServe);
		Assert.Equal(Time.time + 1f + 0.2f - 0.1667f, client.PERFECTTIME, 3);
		Assert.Equal(new Vector3(-2f, 0f, 10f), client.PLAYER2DESTINATION);
	}

	// The final scene on the client, made ready, waiting for the host's serve; returns the host's FakePlayer.
	static InterfaceDatas ClientWaits(out SceneControllerOnlineFinal sc)
	{
		// On the client, OnlinePeer(false) returns the host's component, whose Rpcs the tests call
		// directly.
		InterfaceDatas host = Scenes.OnlinePeer(false);
		sc = Scenes.OnlineFinal();
		Scenes.Frame();
		sc.matchready();
		sc.ready();
		WaitForServe(sc);
		return host;
	}

	static void WaitForServe(dynamic sc)
	{
		// Declared dynamic so it serves both SceneControllerOnline and SceneControllerOnlineFinal,
		// which share these member names. It gives up silently after 1000 frames and leaves the
		// failure to later asserts.
		for (int i = 0; i < 1000 && !(sc.atbeginingstage && Time.time - sc.t1 > 0.5f && !Manager().displayscore); i++) Scenes.Frame();
	}

	// The host's serve as its controller sends it: the toss, the swing at the ball's top, the ball struck; its
	// time is tp in the final scene and the time left to PERFECTTIME in the first.
	static void HostServe(InterfaceDatas host, Vector3 target, bool outBall, bool net, Vector3 destination2, float time = 0.17f)
	{
		host.Rpcplayer1toss();
		// 30 frames pass between toss and swing, and 13 between swing and strike. Player 1's
		// destination is fixed at (0, 0, −12) and the travel time at 1.
		Scenes.Frames(30);
		host.Rpcplayer1serve();
		Scenes.Frames(13);
		host.Rpcplayer1serve5();
		host.Rpcplayer1serve7(1f, target, outBall, net, new Vector3(0f, 0f, -12f), destination2, time);
	}

	// The client's return as its controller sends it: the swing, then the ball struck 0.1667 s later.
	static void ClientReturns(InterfaceDatas client, Vector3 target, bool outBall, Vector3 destination1)
	{
		client.CallCmdplayer2return();
		// Eight frames between swing and strike. Player 2's destination is fixed at (0, 0, 12).
		Scenes.Frames(8);
		client.CallCmdplayer2return2(1f, target, outBall, false, destination1, new Vector3(0f, 0f, 12f), 0.17f);
	}

	[Fact]
	public void AReturnThatArrivesIsReturnedByTheHostsPlayer()
	{
		InterfaceDatas client = HostServed(out SceneControllerOnlineFinal sc);
		Scenes.Frames(10);
		// The host player's destination is half a unit beside its current position.
		ClientReturns(client, new Vector3(1f, 0.07f, -9f), false, sc.PLAYER1.transform.position + new Vector3(0.5f, 0f, 0f));
		NetworkBehaviour.sent.Clear();
		// Waits until 0.05 s before the perfect time, then swipes over three frames. The host's
		// return goes out as a swing Rpc followed by a strike Rpc.
		for (int i = 0; i < 200 && Time.time < sc.PERFECTTIME - 0.05f; i++) Scenes.Frame();
		Finger.Swipe(new Vector2(900, 300), new Vector2(880, 500), 3);
		Scenes.Frames(15);
		Assert.Equal(new[] { "Rpcplayer1return", "Rpcplayer1return2" }, NetworkBehaviour.sent);
	}

	[Fact]
	public void AServeThatArrivesIntoTheNetOrOutIsAFaultAndAnOutReturnIsItsHittersLoss()
	{
		InterfaceDatas host = ClientWaits(out SceneControllerOnlineFinal sc);
		GameManager gm = Manager();
		// A serve flagged into the net is called a fault and changes no score.
		HostServe(host, new Vector3(-1.5f, 0.07f, 5f), false, true, sc.PLAYER2.transform.position);
		Scenes.Frames(150);
		Assert.Equal("Fault", sc.fault_text.text);
		Assert.True(sc.faultRemember);
		Assert.Equal(0, gm.Player1CurrentPoint + gm.Player2CurrentPoint);
		WaitForServe(sc);
		// The second serve is flagged out, so it is a double fault, and 120 frames later player 2
		// has the point.
		HostServe(host, new Vector3(-1.5f, 0.07f, 8f), true, false, sc.PLAYER2.transform.position);
		Scenes.Frames(80);
		Assert.Equal("Double Fault", sc.fault_text.text);
		Scenes.Frames(120);
		Assert.Equal(15, gm.Player2CurrentPoint);

		// Second case, on the host: the client's return is flagged out, and within 200 frames
		// player 1 scores.
		Engine.Clear();
		InterfaceDatas client = HostServed(out sc);
		Scenes.Frames(10);
		ClientReturns(client, new Vector3(1f, 0.07f, -14f), true, sc.PLAYER1.transform.position);
		Scenes.Frames(200);
		Assert.Equal(15, Manager().Player1CurrentPoint);
	}

	[Fact]
	public void TheClientsOwnOutReturnGivesThePointToTheHost()
	{
		InterfaceDatas host = ClientWaits(out SceneControllerOnlineFinal sc);
		// The client's player must move 0.3 units, then swipes downward 0.25 s before the perfect
		// time. Its return command is sent and player 1 scores.
		HostServe(host, new Vector3(1f, 0.07f, 6f), false, false, sc.PLAYER2.transform.position + new Vector3(0.3f, 0f, 0f));
		for (int i = 0; i < 200 && Time.time < sc.PERFECTTIME - 0.25f; i++) Scenes.Frame();
		Finger.Swipe(new Vector2(900, 500), new Vector2(880, 300), 3);
		Scenes.Frames(200);
		Assert.Contains("Cmdplayer2return2", NetworkBehaviour.sent);
		Assert.Equal(15, Manager().Player1CurrentPoint);
	}

	// The client's own serve, struck early with its player's goal at 0 and the host's at 100: player 2's timing
	// and statistics, and a ball that flies beyond the service line.
	[Fact]
	public void TheClientsEarlyServeIsPlayerTwosAndFliesOut()
	{
		Scenes.OnlinePeer(false);
		GameManager gm = Manager();
		// Player1Turn false gives the serve to the client's player, whose goal stays 0 while
		// player 1's is set to 100.
		gm.Player1Turn = false;
		gm.Player1_Goal = 100;
		SceneControllerOnlineFinal sc = Scenes.OnlineFinal();
		Scenes.Frame();
		sc.matchready();
		sc.ready();
		WaitForServe(sc);
		Finger.Tap(new Vector2(900, 300));
		// The swipe comes eleven frames after the tap, before the perfect time, so it is rated
		// EARLY. Only player 2's first-serve count rises.
		Scenes.Frames(11);
		Finger.Swipe(new Vector2(900, 300), new Vector2(900, 500));
		Scenes.Frames(20);
		Assert.Contains("Cmdplayer2serve7", NetworkBehaviour.sent);
		Assert.Equal("EARLY", sc.howgood.text);
		Assert.True(sc.Target.z < -6.8f);
		Assert.Equal(1, gm.p2firstservecount);
		Assert.Equal(0, gm.p1firstservecount);
	}

	[Fact]
	public void TheClientsTouchBeforeItsPlayerArrivesKeepsItsTime()
	{
		InterfaceDatas host = ClientWaits(out SceneControllerOnlineFinal sc);
		// Three units to cover keep the client's player moving when the touch lands.
		HostServe(host, new Vector3(1f, 0.07f, 6f), false, false, sc.PLAYER2.transform.position + new Vector3(3f, 0f, 0f));
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(900, 500) });
		Scenes.Frame();
		Input.touches.Clear();
		float touched = Time.time;
		for (int i = 0; i < 100 && !sc.isReachedDestination; i++) Scenes.Frame();
		Assert.True(sc.isReachedDestination && Time.time > touched);
		// The time kept is the touch's frame, not the later arrival.
		Assert.Equal(touched, sc.TIMEATCLICK);
	}

	[Fact]
	public void TheFirstSceneOnTheClientTakesTheTimeLeftToTheHitAndTimesItsReturnWithItsOwnGoal()
	{
		InterfaceDatas host = Scenes.OnlinePeer(false);
		SceneControllerOnline sc = Scenes.OnlineFirst();
		// Sets the prematch flag directly instead of going through the handshake.
		GameObject.Find("Datas").GetComponent<Datas>().readyforprematch = true;
		WaitForServe(sc);
		// In the first scene the time argument, here 1.1, is the time left to the hit, so
		// PERFECTTIME becomes now + 1.1.
		HostServe(host, new Vector3(1f, 0.07f, 6f), false, false, new Vector3(2f, 0f, 11f), 1.1f);
		Assert.Equal(Time.time + 1.1f, sc.PERFECTTIME, 3);

		// The client's early return is timed with its own player's goal, not the host's.
		Manager().Player1_Goal = 100;
		// Waits until 0.3 s before the perfect time, so the swipe comes well early.
		for (int i = 0; i < 200 && Time.time < sc.PERFECTTIME - 0.3f; i++) Scenes.Frame();
		float perfect = sc.PERFECTTIME;
		NetworkBehaviour.sent.Clear();
		Finger.Swipe(new Vector2(900, 500), new Vector2(880, 300), 3);
		Scenes.Frames(30);
		Assert.Equal(new[] { "Cmdplayer2return", "Cmdplayer2return2" }, NetworkBehaviour.sent);
		Assert.True(sc.TIMEATCLICK < perfect - 0.1f);
	}

	[Fact]
	public void TheMatchmakingScreenSearchesOnlyOnlineAndDropsTheSearchTwoSecondsAfterTheConnectionGoes()
	{
		Scenes.Managers();
		EOMO_Manager screen = Scenes.Matchmaking();
		NetworkManager manager = screen.GetComponent<NetworkManager>();
		AudioSource sfx = AudioManager.instance.SFX;
		// With no internet, starttosearch does not search and plays the negativetap clip.
		Application.internetReachability = NetworkReachability.NotReachable;
		Scenes.Frame();
		screen.starttosearch();
		Assert.False(screen.searching);
		Assert.Equal("negativetap", sfx.played[sfx.played.Count - 1].name);

		// Carrier data counts as reachable: the search starts and the find button is hidden.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Scenes.Frame();
		screen.starttosearch();
		Assert.True(screen.searching);
		Assert.False(screen.findingbutton.gameObject.activeSelf);

		Application.internetReachability = NetworkReachability.NotReachable;
		// After losing the connection the screen is still searching at 95 frames. By 105 frames it
		// shows the warning, stops searching, drops the matchmaker and stops host and client once
		// each.
		Scenes.Frames(95);
		Assert.False(screen.textwarninternet.gameObject.activeSelf);
		Assert.True(screen.searching);
		Scenes.Frames(10);
		Assert.True(screen.textwarninternet.gameObject.activeSelf);
		Assert.False(screen.searching);
		Assert.True(screen.findingbutton.gameObject.activeSelf);
		Assert.Null(manager.matchMaker);
		Assert.Equal(1, manager.hostStops);
		Assert.Equal(1, manager.clientStops);

		// cancelsearch stops the host again. Quitting stops the client, but stops the host only
		// once hosted is true.
		screen.cancelsearch();
		Assert.Equal(2, manager.hostStops);
		Application.Quit();
		Assert.Equal(3, manager.clientStops);
		Assert.Equal(2, manager.hostStops);
		screen.hosted = true;
		Application.Quit();
		Assert.Equal(3, manager.hostStops);
	}
}
