// The host's part: what the scenes (not written) hold, built in code with the names, tags and inspector
// fields that the scripts look up; and a finger on the screen. Reused by the tests.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class Scenes
{
	// Called after each frame that the host runs: what prints the screen.
	public static Action afterFrame;

	public static void Frame()
	{
		Engine.Frame();
		afterFrame?.Invoke();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Frame();
	}

	public static readonly string[] pieces = { "Hair", "Hair2", "Hair3", "Hat", "Hat2", "Hat3", "Body", "Eye", "Racket", "Shirt", "Shirt2", "Quan", "Quan2", "Quan3", "TatLeft", "TatRight", "ShoeLeft", "ShoeRight", "LeftHandThing", "RightHandThing" };
	public static readonly string[] statistics = { "p1firstserve", "p2firstserve", "p1fastestspeed", "p2fastestspeed", "p1ace", "p2ace", "p1pointwon", "p2pointwon", "p1breakpointconverted", "p2breakpointconverted", "p1namepanel", "p2namepanel", "p1gamepanel", "p2gamepanel", "winorlose" };

	public static GameObject Make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			go.transform.SetParent(parent);
		}
		go.SetActive(active);
		return go;
	}

	// What the screen shows of a script's inner state (the ball's timing, the player's phase).
	public static T Seen<T>(object script, string field)
	{
		return (T)script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(script);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.name == name) return child.gameObject;
		}
		return null;
	}

	public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		GameObject go = Make(name, parent, "Untagged", false);
		T component = go.AddComponent<T>();
		go.SetActive(active);
		return component;
	}

	// A character model prefab: an Animator, a CharacterController and the tagged pieces with renderers.
	public static GameObject CharacterModel(string name)
	{
		GameObject model = Engine.Prefab(Make(name, null, "Player"));
		model.AddComponent<Animator>();
		model.AddComponent<CharacterController>();
		model.AddComponent<DontDestroyOnLoad>();
		foreach (string piece in pieces)
		{
			GameObject part = Make(piece, model.transform, piece.TrimEnd('2', '3'));
			part.AddComponent<Renderer>();
		}
		Make("Armature", model.transform);
		return model;
	}

	// What survives scene loads: the GameManager (with CharacterCustom and the ball prefab) and the AudioManager.
	public static GameManager Managers()
	{
		GameObject audio = Make("AudioManager", null, "Untagged", false);
		AudioManager am = audio.AddComponent<AudioManager>();
		Fill(am, audio.transform);
		audio.SetActive(true);

		GameObject go = Make("GameManager");
		GameManager gm = go.AddComponent<GameManager>();
		gm.WhoWinLastPoint = 3;
		CharacterCustom cc = go.AddComponent<CharacterCustom>();
		cc.BoyModel = CharacterModel("BoyModel");
		cc.GirlModel = CharacterModel("GirlModel");

		GameObject shade = Engine.Prefab(Make("Shade", null, "Shade"));
		shade.AddComponent<Renderer>();
		shade.AddComponent<DesTroyShadeBall>();
		GameObject ball = Engine.Prefab(Make("Ball"));
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<TrailRenderer>();
		ball.AddComponent<BallOnCollisionEnter>().Shade = shade;
		gm.Ball = ball;
		return gm;
	}

	// The menu's part before a match: each player's saved choices made into a character, the stats summed.
	public static void Characters(GameManager gm, int[] player2)
	{
		CharacterCustom cc = gm.GetComponent<CharacterCustom>();
		foreach (string item in cc.nameItems)
		{
			PlayerPrefs.SetInt(item, PlayerPrefs.GetInt(item + "_Player"));
		}
		cc.MakeCharacter(ref gm.Player1CurrentCharacter);
		cc.Up(1);
		for (int i = 0; i < cc.nameItems.Length; i++)
		{
			PlayerPrefs.SetInt(cc.nameItems[i], player2[i]);
		}
		cc.MakeCharacter(ref gm.Player2CurrentCharacter);
		cc.Up(2);
	}

	// The match screen's Canvas: INFO, MATCHSTATISTIC (with Continue's ButtonPress), LEVELUP and Panel.
	public static GameObject Canvas()
	{
		GameObject canvas = Make("Canvas");
		GameObject info = Make<Image>("INFO", canvas.transform, false).gameObject;
		Make<Text>("Text", info.transform);
		GameObject statistic = Make("MATCHSTATISTIC", canvas.transform, "Untagged", false);
		foreach (string name in statistics)
		{
			Make<Text>(name, statistic.transform);
		}
		statistic.AddComponent<ButtonPress>().warning2 = Make<Text>("warning2", canvas.transform, false);
		GameObject levelup = Make("LEVELUP", canvas.transform, "Untagged", false);
		Make<Text>("mmr", levelup.transform, false);
		Make<Text>("mymmr", levelup.transform, false);
		levelup.AddComponent<bonuscontroller>();
		Make("Panel", canvas.transform);
		return canvas;
	}

	// Fills the inspector fields that need no particular object: each a new object named after its field.
	public static void Fill(object target, Transform parent)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(target) is UnityEngine.Object o && o != null)
			{
				continue;
			}
			if (f.FieldType == typeof(GameObject))
			{
				f.SetValue(target, Make(f.Name, parent));
			}
			else if (typeof(Behaviour).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Camera))
			{
				GameObject go = Make(f.Name, parent, "Untagged", false);
				f.SetValue(target, go.GetType().GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(go, null));
				go.SetActive(true);
			}
			else if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(target, new AudioClip(f.Name));
			}
			else if (f.FieldType == typeof(Texture))
			{
				f.SetValue(target, new Texture { name = f.Name });
			}
		}
	}

	// What the three match scenes share: the camera, the courts, the crowd, the speed board, the chat.
	static void Match(dynamic sc, GameObject canvas, Transform root)
	{
		GameObject info = canvas.transform.GetChild(0).gameObject;
		sc.canvas1 = canvas;
		sc.canvas2 = Make("DemoPanel", canvas.transform, "Untagged", false);
		sc.INFO = info.GetComponent<Image>();
		sc.fault_text = info.transform.GetChild(0).GetComponent<Text>();
		GameObject camera = Make("Main Camera", root, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraMotor>();
		sc.cm = camera.GetComponent<Camera>();
		sc.c1 = Make("Court1", root, "Untagged", false);
		sc.c2 = Make("Court2", root, "Untagged", false);
		sc.c3 = Make("Court3", root, "Untagged", false);
		GameObject audience = Make("AudienceController", root);
		Make("audience", audience.transform);
		Make("crowd1", audience.transform);
		Make("crowd2", audience.transform);
		audience.AddComponent<audiencecontroller>();
		sc.AudienceController = audience;
		Image board = Make<Image>("SpeedBoard", canvas.transform);
		board.gameObject.AddComponent<SpeedBoard>();
		sc.SpeedBoard = board;
		Image hand = Make<Image>("howtoplayimage", canvas.transform, false);
		hand.gameObject.AddComponent<imagemoving>();
		sc.howtoplayimage = hand;
		sc.howtoplayimage2 = Make<Image>("howtoplayimage2", canvas.transform, false);
		sc.howtoplaytext = Make<Text>("howtoplaytext", canvas.transform, false);
		sc.panelhowtoplay = Make("panelhowtoplay", canvas.transform, "Untagged", false);
		sc.howgood = Make<Text>("howgood", canvas.transform, false);
		Image bubble = Make<Image>("Message", null, false);
		Engine.Prefab(bubble.gameObject);
		Make<Text>("Text", bubble.transform);
		bubble.gameObject.SetActive(true);
		sc.message = bubble;
		GameObject chat = Make("messagepanel", canvas.transform, "Untagged", false);
		for (int i = 0; i < 4; i++)
		{
			Make<Text>("Text", Make("Button" + i, chat.transform).transform);
		}
		sc.messagepanel = chat;
		sc.Shade = GameObject.Find("GameManager").GetComponent<GameManager>().Ball.GetComponent<BallOnCollisionEnter>().Shade;
	}

	// The menu's way into a quick match: the GameManager's match fields, both characters, then the scene
	// with its demo running (the camera flying in) until the player presses Ready.
	public static SceneController QuickMatch(int reachToWin, bool tutorial = true)
	{
		GameObject kept = GameObject.Find("GameManager");
		GameManager gm = kept == null ? Managers() : kept.GetComponent<GameManager>();
		Frame();
		if (!tutorial)
		{
			PlayerPrefs.SetInt("howtoplay", 0);
		}
		gm.Player1_Name = "You";
		gm.Player2_Name = "Computer";
		gm.reachToWin = reachToWin;
		gm.isPlayer2Computer = true;
		gm.typeOfCourt = 1;
		// The player's saved items: colours 10 (speed), 11 (goal) and 12 (strength); the computer's own.
		PlayerPrefs.SetInt("ColorHair_Player", 10);
		PlayerPrefs.SetInt("ColorHat_Player", 10);
		PlayerPrefs.SetInt("ColorRacket_Player", 10);
		PlayerPrefs.SetInt("ColorShirt_Player", 11);
		PlayerPrefs.SetInt("ColorQuan_Player", 12);
		Characters(gm, new int[] { 0, 2, 4, 1, 0, 1, 1, 0, 0, 1, 2, 0, 0, 0, 0, 1, 7, 1, 5, 1, 3, 0, 0, 0, 0, 1, 1, 1, 1 });
		SceneController sc = OfflineMatch();
		Make<ButtonPress>("Play").PlayAgain();
		Frames(100);
		return sc;
	}

	// The host's player serves once the ball waits in the hand: a tap to toss, a swipe at the ball's top.
	public static void HostServes(SceneControllerOnlineFinal sc)
	{
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		for (int i = 0; i < 1000 && !(sc.atbeginingstage && !sc.click_toss && Time.time - sc.t1 > 0.5f && !gm.displayscore && !gm.displayscore2); i++)
		{
			Frame();
		}
		Finger.Tap(new Vector2(900, 300));
		for (int i = 0; i < 100 && Time.time < sc.PERFECTTIME - 0.02f; i++)
		{
			Frame();
		}
		Finger.Swipe(new Vector2(900, 300), new Vector2(880, 500));
		Frames(20);
	}

	// The matchmaking screen's network object, kept across loads as UNet's NetworkManager is.
	public static NetworkManager Matchmaker()
	{
		GameObject go = Make("Matchmaker", null, "Finish");
		go.AddComponent<DontDestroyOnLoad>();
		NetworkManager manager = go.AddComponent<NetworkManager>();
		manager.matchMaker = go.AddComponent<UnityEngine.Networking.Match.NetworkMatch>();
		return manager;
	}

	// A player's FakePlayer as UNet spawns it on this peer: its network id and roles.
	public static InterfaceDatas FakePlayer(uint netId, bool server, bool local)
	{
		GameObject go = Make("FakePlayer", null, "FakePlayer", false);
		NetworkIdentity id = go.AddComponent<NetworkIdentity>();
		id.netId = netId;
		id.isServer = server;
		id.isClient = true;
		id.isLocalPlayer = local;
		InterfaceDatas messages = go.AddComponent<InterfaceDatas>();
		go.SetActive(true);
		return messages;
	}

	// An online match's start, on the host (player 1, the server) or on the client (player 2): the GameManager
	// as the matchmaking left it, the Datas object, both players' FakePlayers; returns the remote one.
	public static InterfaceDatas OnlinePeer(bool host)
	{
		GameManager gm = Managers();
		Frame();
		PlayerPrefs.SetInt("howtoplay", 0);
		gm.Player1_Name = "Host";
		gm.Player2_Name = "Client";
		gm.reachToWin = 1;
		gm.WhoIAm = host ? 1 : 2;
		Characters(gm, new int[29]);
		Make<ButtonPress>("Play").PlayAgain();
		GameObject go = Make("Datas", null, "Untagged", false);
		NetworkIdentity id = go.AddComponent<NetworkIdentity>();
		id.isServer = host;
		id.isClient = true;
		go.AddComponent<Datas>();
		go.SetActive(true);
		FakePlayer(host ? 1u : 2u, host, true);
		return FakePlayer(host ? 2u : 1u, host, false);
	}

	// The final online match scene: SceneControllerOnlineFinal, with the Canvas and the match's objects; the
	// GameManager online, as the first online scene left it.
	public static SceneControllerOnlineFinal OnlineFinal()
	{
		GameObject.Find("GameManager").GetComponent<GameManager>().isOnline = true;
		GameObject canvas = Canvas();
		GameObject root = Make("Scene");
		GameObject go = Make("SceneController", null, "Untagged", false);
		go.AddComponent<AudioSource>();
		SceneControllerOnlineFinal sc = go.AddComponent<SceneControllerOnlineFinal>();
		Match(sc, canvas, root.transform);
		Fill(sc, canvas.transform);
		go.SetActive(true);
		return sc;
	}

	// The first online match scene: SceneControllerOnline, a NetworkBehaviour that waits for both players.
	public static SceneControllerOnline OnlineFirst()
	{
		GameObject canvas = Canvas();
		GameObject go = Make("OnlineSceneController", null, "Untagged", false);
		go.AddComponent<AudioSource>();
		go.AddComponent<NetworkIdentity>();
		SceneControllerOnline sc = go.AddComponent<SceneControllerOnline>();
		GameObject camera = Make("Main Camera", null, "MainCamera");
		sc.cm = camera.AddComponent<Camera>();
		sc.c1 = Make("Court1", null, "Untagged", false);
		sc.c2 = Make("Court2", null, "Untagged", false);
		sc.c3 = Make("Court3", null, "Untagged", false);
		sc.Ground = Make("Ground", null, "Untagged", false);
		sc.datas = GameObject.Find("Datas").GetComponent<Datas>();
		Image board = Make<Image>("SpeedBoard", canvas.transform);
		board.gameObject.AddComponent<SpeedBoard>();
		sc.SpeedBoard = board;
		Fill(sc, canvas.transform);
		go.SetActive(true);
		return sc;
	}

	// The matchmaking screen: the Matchmaker with EOMO_Manager, beside the connection watcher.
	public static EOMO_Manager Matchmaking()
	{
		Make<InternetChecker>("InternetChecker");
		NetworkManager manager = Matchmaker();
		GameObject go = manager.gameObject;
		go.SetActive(false);
		EOMO_Manager screen = go.AddComponent<EOMO_Manager>();
		Fill(screen, Make("MatchmakingCanvas").transform);
		screen.textwarninternet.gameObject.SetActive(false);
		go.SetActive(true);
		return screen;
	}

	// The offline match scene: SceneController against the computer.
	public static SceneController OfflineMatch()
	{
		GameObject canvas = Canvas();
		GameObject root = Make("Scene");
		GameObject go = Make("SceneController", null, "Untagged", false);
		go.AddComponent<AudioSource>();
		SceneController sc = go.AddComponent<SceneController>();
		Match(sc, canvas, root.transform);
		Fill(sc, canvas.transform);
		go.SetActive(true);
		return sc;
	}
}

// The player of the offline match: watches the screen (the hint hand, the ball coming) and plays a finger.
public class Human
{
	readonly SceneController sc;
	// How early (seconds before the ball is there) the player swipes to return; set per shot.
	public float earliness = 0.1f;

	public Human(SceneController sc) { this.sc = sc; }

	T Seen<T>(string field) { return Scenes.Seen<T>(sc, field); }

	// One step of play: a gesture if one is due, else one frame.
	public void Step()
	{
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		imagemoving hand = sc.howtoplayimage.GetComponent<imagemoving>();
		if (sc.howtoplayimage.gameObject.activeInHierarchy)
		{
			Scenes.Frames(60);
			if (!sc.howtoplayimage.gameObject.activeInHierarchy) return;
			if (hand.type == 0) Finger.Tap(new Vector2(900, 300));
			else if (hand.type == 4) Finger.Swipe(new Vector2(900, 300), new Vector2(900 + hand.w, 300 + hand.h));
			else Finger.Swipe(new Vector2(900, 300), new Vector2(900, 300 + 150 * hand.y));
			return;
		}
		bool serving = gm.Player1Turn && Seen<bool>("atbeginingstage") && !Seen<bool>("click_toss") && !gm.displayscore && !sc.isDemo;
		if (serving && Time.time - Seen<float>("t1") >= 0.5f)
		{
			Finger.Tap(new Vector2(900, 300));
			Scenes.Frames(10);
			Finger.Swipe(new Vector2(900, 300), new Vector2(850 + UnityEngine.Random.Range(0, 100), 500));
			return;
		}
		float perfect = Seen<float>("PERFECTTIME");
		bool coming = Seen<bool>("Player1HittingTurn") && !Seen<bool>("FIRST_STAGE") && perfect > 0;
		if (coming && !Seen<bool>("HAVECLICKEDINNEWPHASE") && Time.time >= perfect - earliness - 0.01f && Time.time <= perfect + 0.1f)
		{
			Finger.Swipe(new Vector2(900, 300), new Vector2(800 + UnityEngine.Random.Range(0, 200), 500), 3);
			return;
		}
		Scenes.Frame();
	}
}

// A finger on the screen, played frame by frame as the host delivers touches.
public static class Finger
{
	public static void Tap(Vector2 at)
	{
		Input.mousePosition = at;
		Input.buttonsDown[0] = true;
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = at });
		Scenes.Frame();
		Input.buttonsDown[0] = false;
		Input.touches[0] = new Touch { phase = TouchPhase.Ended, position = at };
		Scenes.Frame();
		Input.touches.Clear();
	}

	public static void Swipe(Vector2 from, Vector2 to, int frames = 5)
	{
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = from });
		Scenes.Frame();
		for (int i = 1; i <= frames; i++)
		{
			Input.touches[0] = new Touch { phase = i == frames ? TouchPhase.Ended : TouchPhase.Moved, position = new Vector2(from.x + (to.x - from.x) * i / frames, from.y + (to.y - from.y) * i / frames) };
			Scenes.Frame();
		}
		Input.touches.Clear();
	}
}
