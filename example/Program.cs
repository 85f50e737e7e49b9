// The example: the host plays a short match against the computer, as a player would, and prints what
// the screen shows.
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Each scenario is a static method that builds its scenes through Scenes, advances the host frame
/// by frame, and prints what the screen and PlayerPrefs show. They share the process-wide state of
/// PlayerPrefs, UnityEngine.Random and whatever objects earlier steps left behind.
/// </summary>
public static class Program
{
	// dotnet run --project example [-- SCENE [SEED]]: SCENE is match (the default) or characters.
	public static void Main(string[] args)
	{
		// Any first argument other than "characters", "menu" or "online" runs the offline match,
		// so "match" reaches OfflineMatch through the final else. With no arguments the scene is
		// "match".
		string scene = args.Length > 0 ? args[0] : "match";
		// The seed defaults to 7. A non-numeric second argument makes int.Parse throw before
		// anything runs. Fixing the seed repeats Human's random earliness and swipe targets, and
		// so the whole printed match.
		UnityEngine.Random.InitState(args.Length > 1 ? int.Parse(args[1]) : 7);
		if (scene == "characters") Characters();
		else if (scene == "menu") Menu();
		else if (scene == "online") Online();
		else OfflineMatch();
	}

	/// <summary>
	/// This reads the build index of the active scene, so the prints can show where each LoadScene
	/// call ended up.
	/// </summary>
	static int Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }

	static string Prefs(params string[] keys)
	{
		string line = "";
		// Every key is read as an int except "thefastestspeed", which is read as a float. Each key
		// adds a leading space, so Prefs("a", "b") yields " a=… b=…" and can be appended straight
		// after a colon.
		foreach (string key in keys) line += " " + key + "=" + (key == "thefastestspeed" ? PlayerPrefs.GetFloat(key).ToString() : PlayerPrefs.GetInt(key).ToString());
		return line;
	}

	// The menu's parts, each from its start: the loading screens, the buttons, a tournament, a match's end.
	static void Menu()
	{
		Transform bar = Scenes.Make<Loading>("LoadingBar").transform;
		// A frame here is 0.02 s, as the prints below pair 120 frames with "2.4 s later" and 50
		// with "1 s". So the bar is read at t=1.5 and the scene after 180 frames, at t=3.6.
		Scenes.Frames(75);
		Console.WriteLine("[loading] bar " + bar.localScale.x.ToString("0.00") + " at t=" + Time.time.ToString("0.0"));
		Scenes.Frames(105);
		Console.WriteLine("[loading] scene " + Scene() + " loaded at t=" + Time.time.ToString("0.0"));

		GameManager gm = Scenes.Managers();
		// One frame lets the new managers run before the profile keys are read.
		Scenes.Frame();
		Console.WriteLine("[first start] profile:" + Prefs("mymmr", "myenergy", "mycoins", "howtoplay", "isFirstTime"));
		// Characters indexes player2 up to cc.nameItems.Length, so the array must be at least that
		// long. All zeros gives player 2 item 0 in every slot.
		Scenes.Characters(gm, new int[29]);
		ButtonPress buttons = Scenes.Make<ButtonPress>("Buttons");
		// warning2 starts inactive, so activeSelf afterwards tells whether LoadScene(18) turned it
		// on.
		buttons.warning2 = Scenes.Make<Text>("warning2", null, false);
		buttons.LoadScene(18);
		Scenes.Frame();
		Console.WriteLine("[press] level 18 at profile level 0: scene " + Scene() + ", warning shown " + buttons.warning2.gameObject.activeSelf);
		// After 120 frames, or 2.4 s, the warning is checked again to see whether it has been
		// hidden.
		Scenes.Frames(120);
		Console.WriteLine("  2.4 s later the warning is shown " + buttons.warning2.gameObject.activeSelf);
		buttons.remember(5);
		buttons.LoadScene(-7);
		Scenes.Frame();
		Console.WriteLine("[press] level -7: scene " + Scene() + ", tap " + Last(AudioManager.instance.SFX) + ", player at " + gm.Player1CurrentCharacter.transform.position);
		// A fresh Buttons object stands for the button on the newly loaded scene before
		// loadremember is pressed.
		buttons = Scenes.Make<ButtonPress>("Buttons");
		buttons.loadremember();
		Scenes.Frame();
		Console.WriteLine("[press] back to the remembered scene: " + Scene() + ", players left " + GameObject.FindGameObjectsWithTag("Player").Length);
		Scenes.Make<UnityAds>("Advertisment");
		buttons = Scenes.Make<ButtonPress>("Buttons");
		buttons.watchadd();
		buttons.pause();
		Console.WriteLine("[press] watch an ad: requests " + GameObject.Find("Advertisment").GetComponent<UnityAds>().rewardedAdRequests + " (no reward here); pause: time scale " + Time.timeScale);
		// The second pause is pressed so the frames that follow run at the time scale the first
		// press changed.
		buttons.pause();

		// The matchmaker carries DontDestroyOnLoad, so only the Back handler can stop or remove
		// it. The print compares it with null to see whether it was destroyed.
		NetworkManager matchmaker = Scenes.Matchmaker();
		Scenes.Make<LoadLevelOnClick>("Back").LoadScene(-1);
		Scenes.Frame();
		Console.WriteLine("[press] back from matchmaking: scene " + Scene() + ", host stops " + matchmaker.hostStops + ", client stops " + matchmaker.clientStops + ", matchmaker gone " + (matchmaker == null));

		// A tournament final: the menu opened it, the scene holds the match; the last point is played.
		Scenes.Characters(gm, new int[29]);
		PlayerPrefs.SetInt("whichtour", 2);
		PlayerPrefs.SetInt("CurrentRound", 4);
		PlayerPrefs.SetInt("Prize", 5000);
		gm.isOnTournaments = true;
		// With one game to win and player 1 at 40 winning the last point, the next scored point
		// ends the final. The 240 frames, or 4.8 s, give the scene time to score it and show the
		// statistics.
		gm.reachToWin = 1;
		gm.Player1_Name = "You";
		gm.Player2_Name = "Rafa";
		Scenes.Canvas();
		gm.Player1CurrentPoint = 40;
		gm.WhoWinLastPoint = 1;
		Scenes.Frames(240);
		Console.WriteLine("[tournament] final won:" + Prefs("mymoney", "moneyearned", "2won", "CurrentRound") + ", time scale " + Time.timeScale);
		Scenes.Child(GameObject.Find("Canvas"), "MATCHSTATISTIC").GetComponent<ButtonPress>().Continue();
		Scenes.Frame();
		Console.WriteLine("[press] Continue: scene " + Scene());
		Loading_Intro intro = Scenes.Make<Loading_Intro>("LoadingBar");
		intro.level = 3;
		intro.duration = 0.5f;
		// The won-game count is reset before the intro runs. The 30 frames are 0.6 s, just past
		// the 0.5 s duration.
		gm.Player1NumberCurrentWonGames = 0;
		Scenes.Frames(30);
		Console.WriteLine("[loading] intro to level 3 during a tournament: scene " + Scene() + ", players left " + GameObject.FindGameObjectsWithTag("Player").Length);

		// A quick match's end, offline: the statistics, then Continue to the level-up panel.
		gm.isOnTournaments = false;
		PlayerPrefs.SetInt("qmg", 40);
		PlayerPrefs.SetInt("qme", 60);
		PlayerPrefs.SetInt("currentpointlevel", 70);
		// Passing false sets "howtoplay" to 0, so no tutorial hints appear. QuickMatch reuses the
		// existing object named GameManager, and the next line looks it up again by that name.
		SceneController sc = Scenes.QuickMatch(1, false);
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		sc.ready();
		// The scene runs 3 s past Ready before the winning point is forced, as in the tournament
		// above.
		Scenes.Frames(150);
		gm.Player1CurrentPoint = 40;
		gm.WhoWinLastPoint = 1;
		Scenes.Frames(240);
		Console.WriteLine("[match] " + sc.fault_text.text + "; time scale " + Time.timeScale + ", career:" + Prefs("numberofmatches", "numberofmatcheswon", "numberofpointswon", "bonuscoins", "bonusexp"));
		GameObject statistic = Scenes.Child(GameObject.Find("Canvas"), "MATCHSTATISTIC");
		// Each child of MATCHSTATISTIC was made by Scenes.Canvas with a Text component, so
		// GetComponent<Text>() is not null here.
		foreach (Transform line in statistic.transform)
		{
			Console.WriteLine("  " + line.name + ": " + line.GetComponent<Text>().text);
		}
		statistic.GetComponent<ButtonPress>().Continue();
		Console.WriteLine("[press] Continue: LEVELUP shown " + Scenes.Child(GameObject.Find("Canvas"), "LEVELUP").activeSelf + ", banner requests " + AdmobVNTIS.bannerRequests + "," + Prefs("mycoins", "currentpointlevel", "ProfileLevel", "bonuscoins"));
	}

	static string Sent()
	{
		string line = string.Join(", ", NetworkBehaviour.sent);
		NetworkBehaviour.sent.Clear();
		return line;
	}

	// The matchmaking screen and both online match scenes, each on the host and the client.
	static void Online()
	{
		Scenes.Managers();
		EOMO_Manager screen = Scenes.Matchmaking();
		NetworkManager manager = screen.GetComponent<NetworkManager>();
		// Reachability is set directly on Application. A frame follows each change so the screen's
		// checks see the new value before the next press.
		Application.internetReachability = NetworkReachability.NotReachable;
		Scenes.Frame();
		screen.starttosearch();
		Console.WriteLine("[matchmaking] offline, search pressed: searching " + screen.searching + ", tap " + Last(AudioManager.instance.SFX));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Scenes.Frame();
		screen.starttosearch();
		Console.WriteLine("[matchmaking] online, search pressed: searching " + screen.searching + ", find button shown " + screen.findingbutton.gameObject.activeSelf);
		Application.internetReachability = NetworkReachability.NotReachable;
		Scenes.Frames(50);
		Console.WriteLine("[matchmaking] 1 s offline: warning " + screen.textwarninternet.gameObject.activeSelf + ", searching " + screen.searching);
		// Together with the 50 frames above, this is 105 frames, 2.1 s offline, which passes the 2
		// s mark in the print.
		Scenes.Frames(55);
		Console.WriteLine("[matchmaking] 2 s offline: warning " + screen.textwarninternet.gameObject.activeSelf + ", searching " + screen.searching + ", host stops " + manager.hostStops + ", client stops " + manager.clientStops + ", match maker " + (manager.matchMaker == null ? "dropped" : "kept"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Scenes.Frame();
		screen.starttosearch();
		screen.cancelsearch();
		Console.WriteLine("[matchmaking] cancel: searching " + screen.searching + ", host stops " + manager.hostStops + ", client stops " + manager.clientStops);
		// hosted is set before Quit, so the quit handling takes the hosting path the print then
		// reports.
		screen.hosted = true;
		Application.Quit();
		Console.WriteLine("[matchmaking] quit while hosting: host stops " + manager.hostStops + ", client stops " + manager.clientStops);

		// Engine.Clear empties the host between scenarios, so each OnlinePeer starts from new
		// managers.
		Engine.Clear();
		// OnlinePeer returns the remote FakePlayer. On the host this is the client's, so its Cmd
		// calls act as messages arriving from the client.
		InterfaceDatas client = Scenes.OnlinePeer(true);
		SceneControllerOnlineFinal final = Scenes.OnlineFinal();
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		Datas datas = GameObject.Find("Datas").GetComponent<Datas>();
		Scenes.Frame();
		final.matchready();
		client.CallCmdmatchreadyclient();
		Scenes.Frame();
		Console.WriteLine("[final, host] match ready: server " + datas.matchreadyserver + ", client " + datas.matchreadyclient + ", both " + datas.readyforprematch + "; on the network: " + Sent());
		final.ready();
		Scenes.HostServes(final);
		Console.WriteLine("[final, host] serve: " + final.SpeedText.text + "; on the network: " + Sent());
		client.CallCmdwin2();
		client.CallCmdwin3();
		// The 120 frames between win3 and win4 let the scene play out the miss before the last
		// message arrives.
		Scenes.Frames(120);
		client.CallCmdwin4();
		Scenes.Frames(5);
		Console.WriteLine("[final, host] the client's player missed (win2, win3, win4 received): " + final.fault_text.text);
		Scenes.HostServes(final);
		Sent();
		client.CallCmdplayer2return();
		client.CallCmdplayer2return2(1.2f, new Vector3(1f, 0.07f, -10f), false, false, new Vector3(1f, 0f, -11f), new Vector3(0f, 0f, 12f), 0.17f);
		Scenes.Frames(200);
		Console.WriteLine("[final, host] the client returned, the host's player missed: " + final.howgood.text + "; on the network: " + Sent() + "; score " + gm.Player1CurrentPoint + " - " + gm.Player2CurrentPoint);

		// The client's side of the final scene: the host's serve arrives as the host played it.
		Engine.Clear();
		// As the client, the returned object is the host's FakePlayer, so its Rpc calls arrive as
		// the host's broadcasts.
		InterfaceDatas host = Scenes.OnlinePeer(false);
		final = Scenes.OnlineFinal();
		Scenes.Frame();
		final.matchready();
		Console.WriteLine("[final, client] match ready: on the network: " + Sent() + " (no server in this process: it reaches nobody)");
		final.ready();
		Scenes.Frames(150);
		host.Rpcplayer1toss();
		Scenes.Frames(30);
		host.Rpcplayer1serve();
		Scenes.Frames(12);
		host.Rpcplayer1serve5();
		host.Rpcplayer1serve7(0.9f, new Vector3(1.5f, 0.07f, 4f), false, false, new Vector3(0f, 0f, -12f), new Vector3(1.2f, 0f, 12.5f), 0.17f);
		Console.WriteLine("[final, client] the host's serve received: ball at " + final.BALL.transform.position + " flying " + final.BALL.GetComponent<Rigidbody>().velocity + ", to land at " + final.Target + ", the client's player to " + final.PLAYER2DESTINATION + ", ball due at t=" + final.PERFECTTIME.ToString("0.00") + " (now " + Time.time.ToString("0.00") + ")");
		// The loop stops as soon as the player stands exactly on PLAYER2DESTINATION, or after 200
		// frames, which is 4 s.
		for (int i = 0; i < 200 && final.PLAYER2.transform.position != final.PLAYER2DESTINATION; i++)
		{
			Scenes.Frame();
		}
		Console.WriteLine("[final, client] the client's player reached " + final.PLAYER2.transform.position + " at t=" + Time.time.ToString("0.00") + ", ball at " + final.BALL.transform.position);

		// The first online scene: it waits for both players, then sets the match up and plays the host's side.
		Engine.Clear();
		client = Scenes.OnlinePeer(true);
		SceneControllerOnline first = Scenes.OnlineFirst();
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		datas = GameObject.Find("Datas").GetComponent<Datas>();
		Scenes.Frames(50);
		Console.WriteLine("[first, host] waiting: prepared " + first.didprepare + ", online " + gm.isOnline);
		// The server's ready flag is set straight on Datas, and the client's arrives by its Cmd,
		// so both are set before the two frames run.
		datas.Networkmatchreadyserver = true;
		client.CallCmdmatchreadyclient();
		Scenes.Frames(2);
		Console.WriteLine("[first, host] both ready: prepared " + first.didprepare + ", online " + gm.isOnline + ", games to win " + gm.reachToWin + ", names " + first.player1name.text + " / " + first.player2name.text);
		Sent();
		Scenes.Frames(100);
		Finger.Tap(new Vector2(900, 300));
		Scenes.Frames(10);
		Finger.Swipe(new Vector2(900, 300), new Vector2(880, 500));
		Scenes.Frames(20);
		Console.WriteLine("[first, host] serve: " + first.SpeedText.text + "; on the network: " + Sent());
	}

	/// <summary>
	/// The last entry of played is read, so at least one clip must have been played on the source.
	/// </summary>
	static string Last(AudioSource source) { return source.played[source.played.Count - 1].name; }

	// Two saved profiles made into characters: the pieces shown with their textures, and the stats.
	static void Characters()
	{
		GameManager gm = Scenes.Managers();
		Scenes.Frame();
		CharacterCustom cc = gm.GetComponent<CharacterCustom>();
		int[][] profiles =
		{
			new[] { 1, 2, 3, 0, 1, 1, 2, 0, 1, 1, 1, 0, 1, 1, 10, 1, 11, 2, 12, 1, 4, 1, 1, 0, 1, 1, 7, 1, 1 },
			new[] { 0, 3, 9, 2, 5, 2, 1, 0, 1, 2, 6, 1, 8, 0, 1, 0, 1, 1, 2, 3, 3, 0, 1, 1, 4, 1, 1, 0, 1 },
		};
		foreach (int[] profile in profiles)
		{
			// Only the first profile.Length items, 29 here, are set, so cc.nameItems must have at
			// least that many names.
			for (int i = 0; i < profile.Length; i++) PlayerPrefs.SetInt(cc.nameItems[i], profile[i]);
			// The character is passed by ref so MakeCharacter can put the new model into the
			// GameManager's field.
			cc.MakeCharacter(ref gm.Player1CurrentCharacter);
			cc.Up(1);
			Scenes.Frame();
			Console.WriteLine(gm.Player1CurrentCharacter.name + ": speed " + gm.Player1_Speed + ", goal " + gm.Player1_Goal + ", strength " + gm.Player1_Strong);
			foreach (Transform piece in gm.Player1CurrentCharacter.transform)
			{
				Renderer r = piece.GetComponent<Renderer>();
				// The texture name stays empty when the piece has no Renderer or its material has
				// no main texture.
				string texture = r == null || r.material.mainTexture == null ? "" : " " + r.material.mainTexture.name;
				Console.WriteLine("  " + piece.name + (piece.gameObject.activeSelf ? " shown" + texture : " hidden"));
			}
		}
	}

	static void OfflineMatch()
	{
		// Two games are needed to win, and the tutorial stays on by default, so Human must follow
		// the hint hand first.
		SceneController sc = Scenes.QuickMatch(2);
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		Console.WriteLine("You: speed " + gm.Player1_Speed + ", goal " + gm.Player1_Goal + ", strength " + gm.Player1_Strong + "; Computer: speed " + gm.Player2_Speed + ", goal " + gm.Player2_Goal + ", strength " + gm.Player2_Strong);
		// Energy is set to 70 after the scene is built, so the two boosts spend from that value.
		PlayerPrefs.SetInt("myenergy", 70);
		Watch watch = new Watch(sc);
		// From here on every Scenes.Frame, including those inside Finger and Human, calls
		// watch.Print.
		Scenes.afterFrame = watch.Print;
		foreach (int boost in new[] { 2, 3 })
		{
			sc.Increase(boost);
			Scenes.Frame();
			Console.WriteLine("[press] Boost " + boost + ": energy " + sc.energy.text + ", speed " + gm.Player1_Speed_TMP + ", goal " + gm.Player1_Goal_TMP + ", strength " + gm.Player1_Strong_TMP + ", sound " + AudioManager.instance.SFX.played[AudioManager.instance.SFX.played.Count - 1].name);
		}
		Console.WriteLine("[press] Ready");
		sc.ready();
		Human human = new Human(sc);
		GameObject statistic = Scenes.Child(GameObject.Find("Canvas"), "MATCHSTATISTIC");
		// Each Step runs at least one frame, so 50000 steps bound the match at no less than 1000 s
		// of game time.
		for (int i = 0; i < 50000; i++)
		{
			if (statistic.activeSelf)
			{
				// The loop ends only when the statistics are shown and a side has reached
				// reachToWin. Any other statistics screen is a finished game, and Continue moves
				// on to the next one.
				if (gm.Player1NumberCurrentWonGames == gm.reachToWin || gm.Player2NumberCurrentWonGames == gm.reachToWin) break;
				Console.WriteLine("[press] Continue");
				statistic.GetComponent<ButtonPress>().Continue();
			}
			// Earliness is drawn from -0.05 to 0.2 s. At 0.1, for example, the swipe window opens
			// 0.11 s before PERFECTTIME, and a negative value swipes after it.
			human.earliness = UnityEngine.Random.Range(-0.05f, 0.2f);
			human.Step();
		}
		Console.WriteLine("Match statistics:");
		foreach (Transform line in Scenes.Child(GameObject.Find("Canvas"), "MATCHSTATISTIC").transform)
		{
			Console.WriteLine("  " + line.name + ": " + line.GetComponent<Text>().text);
		}
	}
}

// Prints each change of what the screen shows.
class Watch
{
	readonly SceneController sc;
	/// <summary>
	/// The last-seen texts start empty, so the first Print always reports the board and the speed
	/// board unless their texts are also empty.
	/// </summary>
	string last = "";
	string lastInfo = "";
	string lastHow = "";
	string lastSpeed = "";

	public Watch(SceneController sc) { this.sc = sc; }

	public void Print()
	{
		// The board string joins both players' name, game and point texts, so a change in any of
		// the six prints one line.
		string board = sc.player1name.text + " " + sc.player1game.text + " " + sc.player1point.text + " | " + sc.player2name.text + " " + sc.player2game.text + " " + sc.player2point.text;
		if (board != last) Console.WriteLine("[t=" + Time.time.ToString("0.00") + "] score " + (last = board));
		Text info = sc.fault_text;
		// A hidden INFO counts as empty text.
		string i = info.gameObject.activeInHierarchy ? info.text : "";
		if (i != lastInfo && i != "") Console.WriteLine("[t=" + Time.time.ToString("0.00") + "] INFO " + i);
		// lastInfo is updated even when it is empty, so the same message shown again after a hide
		// prints again.
		lastInfo = i;
		// The assignment inside the expression records the new text in the same step as printing
		// it.
		if (sc.SpeedText.text != lastSpeed) Console.WriteLine("[t=" + Time.time.ToString("0.00") + "] speed board " + (lastSpeed = sc.SpeedText.text));
		if (sc.howgood.text != lastHow) Console.WriteLine("[t=" + Time.time.ToString("0.00") + "] hit " + (lastHow = sc.howgood.text));
	}
}
