/*
 * Runs one persistent match controller that scores a tennis-style match, announces the score on
 * screen and with audio, and keeps statistics. Other code sets WhoWinLastPoint to report a point.
 * LateUpdate then advances the point, game and break-point counters, starts the display or
 * display2 coroutine, and resets WhoWinLastPoint to 3 so the point is handled once. When a side
 * reaches reachToWin games, Show fills the statistics panel and writes lifetime totals, coins,
 * rating or bonuses to PlayerPrefs; in tournaments, UpdateTournaments pays a prize or builds the
 * next bracket round. Awake seeds PlayerPrefs with defaults on the first launch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;



public class GameManager : MonoBehaviour
{
	//For UI SCORE BOARD
	public string bellatix;

	public string Player1_Name;
	public string Player2_Name;

	public string Player1_Country;
	public string Player2_Country;

	public float Player1_Strong;
	public float Player1_Speed;
	public float Player1_Goal;

	public float Player2_Strong;
	public float Player2_Speed;
	public float Player2_Goal;

	public bool isPlayer2Computer;
	/// <summary>
	/// Flipped after every finished game. Break-point counting treats a game won by player 1 while
	/// this is false, or by player 2 while it is true, as a break.
	/// </summary>
	public bool Player1Turn;
	/// <summary>
	/// Flipped after every processed point, including points that end a game.
	/// </summary>
	public bool STANDINRIGHT;
	public bool isOnTournaments;

	/// <summary>
	/// Number of games either side must win to end the match; display2, Show and UpdateTournaments
	/// all compare the game counts against it by equality.
	/// </summary>
	public int reachToWin;
	public int currentRoundTournament;


	public int typeOfCourt;
	public int WhoIAm;


	public int Player1CurrentWonSets;
	public int Player2CurrentWonSets;

	public int Player1NumberCurrentWonGames;
	public int Player2NumberCurrentWonGames;

	public int Player1CurrentWonPointTieBreak;
	/// <summary>
	/// Point scores run 0, 15, 30, 40, with 50 meaning advantage; display shows 50 as "A".
	/// </summary>
	public int Player1CurrentPoint;
	public int Player2CurrentPoint;

	public int Player2CurrentWonPointTieBreak;
	/// <summary>
	/// Point report: 1 means player 1 won the last point, 3 means nothing is pending, and
	/// LateUpdate scores any other value for player 2.
	/// </summary>
	public int WhoWinLastPoint;

	public bool isTieBreak;
	public bool NewPoint;

	public bool isOnline;
	public bool fakeOnline;


	public GameObject Player1CurrentCharacter;
	public GameObject Player2CurrentCharacter;

	public GameObject Ball;

	public GameObject Court;

	//Matchstatistic
	public int p1firstservecount;
	public int p1firstservesuccesscount;
	public int p2firstservecount;
	public int p2firstservesuccesscount;
	public int p1breakpointcount;
	public int p1breakpointsuccesscount;
	public int p2breakpointcount;
	public int p2breakpointsuccesscount;
	public int p1pointwon;
	public int p2pointwon;
	public int p1acecount;
	public int p2acecount;
	/// <summary>
	/// Counts every point that LateUpdate processes; it is added to the lifetime numberofpoints
	/// total when the match ends.
	/// </summary>
	public int totalpoint;
	public float p1fastestspeed;
	public float p2fastestspeed;

	public float timedisplay;

	public float Player1_Strong_TMP;
	public float Player1_Speed_TMP;
	public float Player1_Goal_TMP;

	public float Player2_Strong_TMP;
	public float Player2_Speed_TMP;
	public float Player2_Goal_TMP;

	public bool displayscore;
	/// <summary>
	/// Set true while display or display2 runs, and cleared when that coroutine finishes.
	/// </summary>
	public bool displayscore2;



	void Awake()
	{
		// Keeps this object across scene loads, so match state and counters survive scene changes.
		DontDestroyOnLoad(this);
		int isFirstTime = PlayerPrefs.GetInt("isFirstTime");
		// Any stored value other than the marker written at the end of this block means the
		// defaults are not written yet; a missing key reads as 0, so a fresh install takes this
		// branch.
		if (isFirstTime != 34)
		{
			// Random.Range with int bounds excludes the upper bound, so the id lies between 0 and
			// int.MaxValue - 1.
			PlayerPrefs.SetInt("myid", Random.Range(0, int.MaxValue));
			PlayerPrefs.SetFloat("musicvolume", 1.0f);
			PlayerPrefs.SetString("myoldnamemmr", string.Empty);

			PlayerPrefs.SetInt("howtoplay", 1);

			PlayerPrefs.SetFloat("musicvolume", 1.0f);
			PlayerPrefs.SetFloat("soundvolume", 1.0f);


			PlayerPrefs.SetInt("mymmr", 2000);
			PlayerPrefs.SetInt("mycoins", 0);
			PlayerPrefs.SetString("myname", string.Empty);
			PlayerPrefs.SetString("mycountry", string.Empty);
			PlayerPrefs.SetInt("myenergy", 3000);

			PlayerPrefs.SetInt("BotsLevel", 0);
			PlayerPrefs.SetInt("currentpointlevel", 0);
			PlayerPrefs.SetInt("isBoy_Player", 1);

			PlayerPrefs.SetInt("Hair_Player", 1);
			PlayerPrefs.SetInt("ColorHair_Player", 2);

			PlayerPrefs.SetInt("Hat_Player", 0);
			PlayerPrefs.SetInt("ColorHat_Player", 2);

			PlayerPrefs.SetInt("Eye_Player", 1);
			PlayerPrefs.SetInt("ColorEye_Player", 1);

			PlayerPrefs.SetInt("Glass_Player", 0);
			PlayerPrefs.SetInt("ColorGlass_Player", 1);

			PlayerPrefs.SetInt("Body_Player", 1);
			PlayerPrefs.SetInt("ColorBody_Player", 1);

			PlayerPrefs.SetInt("LeftHandThing_Player", 0);
			PlayerPrefs.SetInt("ColorLeftHandThing_Player", 1);

			PlayerPrefs.SetInt("RightHandThing_Player", 1);
			PlayerPrefs.SetInt("ColorRightHandThing_Player", 1);

			PlayerPrefs.SetInt("Racket_Player", 1);
			PlayerPrefs.SetInt("ColorRacket_Player", 1);

			PlayerPrefs.SetInt("Shirt_Player", 1);
			PlayerPrefs.SetInt("ColorShirt_Player", 1);

			PlayerPrefs.SetInt("Quan_Player", 1);
			PlayerPrefs.SetInt("ColorQuan_Player", 1);

			PlayerPrefs.SetInt("TatLeft_Player", 1);
			PlayerPrefs.SetInt("ColorTatLeft_Player", 1);

			PlayerPrefs.SetInt("TatRight_Player", 1);
			PlayerPrefs.SetInt("ColorTatRight_Player", 1);

			PlayerPrefs.SetInt("ShoeRight_Player", 1);
			PlayerPrefs.SetInt("ColorShoeRight_Player", 1);

			PlayerPrefs.SetInt("ShoeLeft_Player", 1);
			PlayerPrefs.SetInt("ColorShoeLeft_Player", 1);

			//The last Task:
			PlayerPrefs.SetInt("isFirstTime", 34);
		}

	}

	void Start()
	{
		// Show calls UpdateTournaments only when this is true, so a tournament match has to set it
		// after Start has run.
		isOnTournaments = false;
        
        
	}

	void Update()
	{
	}

	/// <summary>
	/// Shows the running point score in the Canvas child named INFO for one second and plays the
	/// matching score clip, then fades the panel out and hides it.
	/// </summary>
	IEnumerator display()
	{
		displayscore2 = true;
		GameObject can = GameObject.Find("Canvas");
		foreach (Transform child in can.transform)
		{
			if (child.name == "INFO")
			{
				string a, b;
				// 50 is the advantage state and is shown as "A".
				if (Player1CurrentPoint == 50) { a = "A"; }
				else { a = Player1CurrentPoint.ToString(); }

				if (Player2CurrentPoint == 50) { b = "A"; }
				else { b = Player2CurrentPoint.ToString(); }

				child.GetChild(0).GetComponent<Text>().text = a + " - " + b;

				// Each listed score pair has its own clip; a pair not listed here plays no clip.
				if (Player1CurrentPoint == 0 && Player2CurrentPoint == 15)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score0_15);
				}
				if (Player1CurrentPoint == 0 && Player2CurrentPoint == 30)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score0_30);
				}
				if (Player1CurrentPoint == 0 && Player2CurrentPoint == 40)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score0_40);
				}

				if (Player1CurrentPoint == 15 && Player2CurrentPoint == 0)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score15_0);
				}
				if (Player1CurrentPoint == 15 && Player2CurrentPoint == 15)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score15_15);
				}
				if (Player1CurrentPoint == 15 && Player2CurrentPoint == 30)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score15_30);
				}
				if (Player1CurrentPoint == 15 && Player2CurrentPoint == 40)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score15_40);
				}

				if (Player1CurrentPoint == 30 && Player2CurrentPoint == 0)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score30_0);
				}
				if (Player1CurrentPoint == 30 && Player2CurrentPoint == 15)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score30_15);
				}
				if (Player1CurrentPoint == 30 && Player2CurrentPoint == 30)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score30_30);
				}
				if (Player1CurrentPoint == 30 && Player2CurrentPoint == 40)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score30_40);
				}

				if (Player1CurrentPoint == 40 && Player2CurrentPoint == 0)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score40_0);
				}
				if (Player1CurrentPoint == 40 && Player2CurrentPoint == 15)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score40_15);
				}
				if (Player1CurrentPoint == 40 && Player2CurrentPoint == 30)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score40_30);
				}
				if (Player1CurrentPoint == 40 && Player2CurrentPoint == 40)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score40_40);
				}

				if (Player1CurrentPoint == 50 && Player2CurrentPoint == 40)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score50_40);
				}
				if (Player1CurrentPoint == 40 && Player2CurrentPoint == 50)
				{
					AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.score40_50);
				}
				// Equal scores at 40 replace the "40 - 40" text set above.
				if (Player1CurrentPoint == 40 && Player2CurrentPoint == 40)
				{
					child.GetChild(0).GetComponent<Text>().text = "DUECE";
				}

				child.gameObject.SetActive(true);
			}
		}

		yield return new WaitForSeconds(1);

		foreach (Transform child in can.transform)
		{
			if (child.name == "INFO")
			{
				// Fades both the panel image and its text to transparent over 0.3 seconds,
				// ignoring Time.timeScale.
				child.gameObject.GetComponent<Image>().CrossFadeAlpha(0f, 0.3f, true);
				child.GetChild(0).GetComponent<Text>().CrossFadeAlpha(0f, 0.3f, true);
			}
		}

		yield return new WaitForSeconds(0.1f);
		foreach (Transform child in can.transform)
		{
			if (child.name == "INFO")
			{
				child.gameObject.SetActive(false);
				// After the panel is deactivated, alpha is restored instantly so the next display
				// call shows it opaque again.
				child.gameObject.GetComponent<Image>().CrossFadeAlpha(1f, 0f, true);
				child.GetChild(0).GetComponent<Text>().CrossFadeAlpha(1f, 0f, true);
			}
		}
		displayscore2 = false;

	}

	/// <summary>
	/// Announces a finished game in INFO and switches the text to the match-end message when either
	/// side has reachToWin games. After a pause it opens the statistics panel through Show.
	/// </summary>
	IEnumerator display2()
	{
		bool finish = false;
		bool game = false;
		displayscore2 = true;
		GameObject can = GameObject.Find("Canvas");
		foreach (Transform child in can.transform)
		{
			if (child.name == "INFO")
			{
				AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.game);
				if (WhoWinLastPoint == 1)
				{
					child.GetChild(0).GetComponent<Text>().text = "Game  " + Player1_Name;
				}
				else { child.GetChild(0).GetComponent<Text>().text = "Game  " + Player2_Name; }

				game = true;

				child.gameObject.SetActive(true);

				if (Player1NumberCurrentWonGames == reachToWin || Player2NumberCurrentWonGames == reachToWin)
				{
					child.GetChild(0).GetComponent<Text>().text = "Game Set Match";
					finish = true;
				}
			}
		}
		// game is set only if an INFO child exists, so without one the shorter 2.5-second pause is
		// used.
		if (!game)
		{
			yield return new WaitForSeconds(2.5F);
		}
		else
		{
			yield return new WaitForSeconds(4.5F);
		}
		// Offline, Show runs after every game; it activates the winorlose text only when the match
		// is over.
		if (!isOnline)
		{
			Show();
		}

		// Online, the statistics appear only at match end, after every Canvas child named Panel is
		// hidden.
		if (isOnline && finish)
		{
			GameObject can2 = GameObject.Find("Canvas");
			foreach (Transform child2 in can2.transform)
			{
				if (child2.gameObject.name == "Panel")
				{
					child2.gameObject.SetActive(false);
				}
			}
			Show();
		}


		displayscore2 = false;

	}

	/// <summary>
	/// Runs after the frame's Update calls, so a WhoWinLastPoint value set during Update is scored
	/// in the same frame. Returning early on 3 makes each report count once.
	/// </summary>
	void LateUpdate()
	{
		if (WhoWinLastPoint == 3)
		{
			return;
		}

		totalpoint++;


		if (WhoWinLastPoint == 1)
		{
			p1pointwon++;
			// Example: 15 becomes 30 through += 15, while 30 jumps to 40 in the next branch.
			if (Player1CurrentPoint == 0 || Player1CurrentPoint == 15)
			{
				Player1CurrentPoint += 15;
				StartCoroutine("display");
			}
			else if (Player1CurrentPoint == 30)
			{
				Player1CurrentPoint = 40;
				StartCoroutine("display");
			}
			else if (Player1CurrentPoint == 40)
			{
				// At 40, three cases follow. If the opponent holds advantage, the score returns to
				// deuce with both at 40. If the opponent is also at 40, this side gains advantage
				// (50). Otherwise the game is won.
				if (Player2CurrentPoint == 50)
				{
					Player2CurrentPoint = 40;
					StartCoroutine("display");
				}
				else if (Player2CurrentPoint == 40)
				{
					Player1CurrentPoint = 50;
					StartCoroutine("display");
				}
				else
				{
					// A game won by player 1 while Player1Turn is false counts as a converted
					// break point.
					if (!Player1Turn)
					{
						p1breakpointsuccesscount++;
					}

					Player1Turn = !Player1Turn;
					Player1NumberCurrentWonGames += 1;
					Player1CurrentPoint = 0; Player2CurrentPoint = 0;
					StartCoroutine("display2");
				}
			}
			else
			{
				// Reached only from advantage (50), so this point wins the game.
				if (!Player1Turn)
				{
					p1breakpointsuccesscount++;
				}
				Player1NumberCurrentWonGames += 1;
				Player1Turn = !Player1Turn;
				Player1CurrentPoint = 0; Player2CurrentPoint = 0;
				StartCoroutine("display2");
			}

			// Checked after the score update. Player 1 holding 40 against less than 40, or holding
			// advantage, counts as a break-point chance when Player1Turn is false. Example:
			// reaching 40-15 with this point adds one p1 break point.
			if ((Player1CurrentPoint == 40 && Player2CurrentPoint != 50 && Player2CurrentPoint != 40) || Player1CurrentPoint == 50)
			{
				if (!Player1Turn)
				{
					p1breakpointcount++;
				}
			}

			// Same check for player 2, with Player1Turn true. It can fire even when player 1 wins
			// the point: 15-40 becoming 30-40 counts again.
			if ((Player2CurrentPoint == 40 && Player1CurrentPoint != 50 && Player1CurrentPoint != 40) || Player2CurrentPoint == 50)
			{
				if (Player1Turn)
				{
					p2breakpointcount++;
				}
			}
		}
		else
		{
			// Mirrors the player 1 branch with the roles swapped.
			p2pointwon++;
			if (Player2CurrentPoint == 0 || Player2CurrentPoint == 15)
			{
				Player2CurrentPoint += 15;
				StartCoroutine("display");
			}
			else if (Player2CurrentPoint == 30)
			{
				Player2CurrentPoint = 40;
				StartCoroutine("display");
			}
			else if (Player2CurrentPoint == 40)
			{
				if (Player1CurrentPoint == 50)
				{
					Player1CurrentPoint = 40;
					StartCoroutine("display");
				}
				else if (Player1CurrentPoint == 40)
				{
					Player2CurrentPoint = 50;
					StartCoroutine("display");
				}
				else
				{
					if (Player1Turn)
					{
						p2breakpointsuccesscount++;
					}

					Player1Turn = !Player1Turn;
					Player2NumberCurrentWonGames += 1;
					Player1CurrentPoint = 0; Player2CurrentPoint = 0;
					StartCoroutine("display2");
				}
			}
			else
			{
				if (Player1Turn)
				{
					p2breakpointsuccesscount++;
				}
				Player1Turn = !Player1Turn;
				Player2NumberCurrentWonGames += 1;
				Player1CurrentPoint = 0; Player2CurrentPoint = 0;
				StartCoroutine("display2");
			}

			if ((Player1CurrentPoint == 40 && Player2CurrentPoint != 50 && Player2CurrentPoint != 40) || Player1CurrentPoint == 50)
			{
				if (!Player1Turn)
				{
					p1breakpointcount++;
				}
			}

			if ((Player2CurrentPoint == 40 && Player1CurrentPoint != 50 && Player1CurrentPoint != 40) || Player2CurrentPoint == 50)
			{
				if (Player1Turn)
				{
					p2breakpointcount++;
				}
			}
		}

		// Marks the report as consumed, so the next LateUpdate returns early.
		WhoWinLastPoint = 3;
		NewPoint = true;
		STANDINRIGHT = !STANDINRIGHT;
	}

	/// <summary>
	/// Fills the MATCHSTATISTIC panel from the match counters. When the match is decided, it also
	/// records lifetime totals and rewards in PlayerPrefs.
	/// </summary>
	private void Show()
	{
		AdmobMIRETRA._showBanner();
		GameObject can = GameObject.Find("Canvas");
		foreach (Transform child in can.transform)
		{
			if (child.gameObject.name == "MATCHSTATISTIC")
			{
				foreach (Transform child2 in child.transform)
				{
					if (child2.name == "p1firstserve")
					{
						// Mathf.Max(1, ...) keeps the divisor at least 1 when no first serve was
						// counted, and the result is rounded to two decimals.
						child2.GetComponent<Text>().text = System.Math.Round((double)((p1firstservecount + p1firstservesuccesscount) * 100) / (double)Mathf.Max(1, p1firstservecount), 2).ToString();
					}
					if (child2.name == "p2firstserve")
					{
						child2.GetComponent<Text>().text = System.Math.Round((double)((p2firstservecount + p2firstservesuccesscount) * 100) / (double)Mathf.Max(1, p2firstservecount), 2).ToString();
					}
					if (child2.name == "p2fastestspeed")
					{
						child2.GetComponent<Text>().text = p2fastestspeed.ToString();
					}
					if (child2.name == "p1fastestspeed")
					{
						child2.GetComponent<Text>().text = p1fastestspeed.ToString();
					}
					if (child2.name == "p2ace")
					{
						child2.GetComponent<Text>().text = p2acecount.ToString();
					}
					if (child2.name == "p1ace")
					{
						child2.GetComponent<Text>().text = p1acecount.ToString();
					}
					if (child2.name == "p2pointwon")
					{
						child2.GetComponent<Text>().text = p2pointwon.ToString();
					}
					if (child2.name == "p1pointwon")
					{
						child2.GetComponent<Text>().text = p1pointwon.ToString();
					}
					if (child2.name == "p2breakpointconverted")
					{
						// Shown as converted/chances, for example 2/5.
						child2.GetComponent<Text>().text = p2breakpointsuccesscount.ToString() + "/" + p2breakpointcount.ToString();
					}
					if (child2.name == "p1breakpointconverted")
					{
						child2.GetComponent<Text>().text = p1breakpointsuccesscount.ToString() + "/" + p1breakpointcount.ToString();
					}
					if (child2.name == "p1namepanel")
					{
						child2.GetComponent<Text>().text = Player1_Name;
					}
					if (child2.name == "p2namepanel")
					{
						child2.GetComponent<Text>().text = Player2_Name;
					}

					if (child2.name == "p1gamepanel")
					{
						child2.GetComponent<Text>().text = Player1NumberCurrentWonGames.ToString();
					}
					if (child2.name == "p2gamepanel")
					{
						child2.GetComponent<Text>().text = Player2NumberCurrentWonGames.ToString();
					}

					if (child2.name == "winorlose")
					{
						//DEM MATCH SO MAY DA CHOI
						if (reachToWin == Player1NumberCurrentWonGames || reachToWin == Player2NumberCurrentWonGames)
						{
							// Lifetime totals are counted from player 1's side only: games,
							// points, aces and break points won by player 1, plus match-wide game
							// and point counts. Missing keys start from 0.
							int temp = PlayerPrefs.GetInt("numberofmatches");
							temp += 1;
							PlayerPrefs.SetInt("numberofmatches", temp);

							temp = PlayerPrefs.GetInt("numberofmatcheswon");
							if (reachToWin == Player1NumberCurrentWonGames) { temp += 1; }
							PlayerPrefs.SetInt("numberofmatcheswon", temp);

							temp = PlayerPrefs.GetInt("numberofgames");
							temp += Player1NumberCurrentWonGames + Player2NumberCurrentWonGames;
							PlayerPrefs.SetInt("numberofgames", temp);

							temp = PlayerPrefs.GetInt("numberofgameswon");
							temp += Player1NumberCurrentWonGames;
							PlayerPrefs.SetInt("numberofgameswon", temp);

							temp = PlayerPrefs.GetInt("numberofpoints");
							temp += totalpoint;
							PlayerPrefs.SetInt("numberofpoints", temp);

							temp = PlayerPrefs.GetInt("numberofpointswon");
							temp += p1pointwon;
							PlayerPrefs.SetInt("numberofpointswon", temp);

							temp = PlayerPrefs.GetInt("numberofaces");
							temp += p1acecount;
							PlayerPrefs.SetInt("numberofaces", temp);

							// The fastest-speed record keeps the larger of the stored value and
							// this match's value.
							float temp2 = PlayerPrefs.GetFloat("thefastestspeed");
							temp2 = Mathf.Max(temp2, p1fastestspeed);
							PlayerPrefs.SetFloat("thefastestspeed", temp2);

							temp = PlayerPrefs.GetInt("numberofbreakingpoint");
							temp += p1breakpointcount;
							PlayerPrefs.SetInt("numberofbreakingpoint", temp);

							temp = PlayerPrefs.GetInt("numberofbreakingpointwon");
							temp += p1breakpointsuccesscount;
							PlayerPrefs.SetInt("numberofbreakingpointwon", temp);
							child2.gameObject.SetActive(true);


							if (Player1NumberCurrentWonGames == reachToWin)
							{
								child2.GetComponent<Text>().text = "You Won!";
							}
							else
							{
								child2.GetComponent<Text>().text = "You Lost!";
							}

							if (isOnTournaments)
							{
								UpdateTournaments();
							}

							// Online wins credit mycoins by the stored whichbet tier, from 100 for
							// tier 1 up to 1000000 for tier 7; an unknown tier credits nothing.
							if (isOnline && (Player1NumberCurrentWonGames == reachToWin))
							{
								int coinearn = 0;
								int coinearn2 = 0;
								switch (PlayerPrefs.GetInt("whichbet"))
								{
									case 1:
										coinearn += 200;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 100);
										coinearn2 = 100;
										break;
									case 2:
										coinearn += 600;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 300);
										coinearn2 = 300;
										break;
									case 3:
										coinearn += 1000;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 500);
										coinearn2 = 500;
										break;
									case 4:
										coinearn += 2000;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 1000);
										coinearn2 = 1000;
										break;
									case 5:
										coinearn += 20000;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 10000);
										coinearn2 = 10000;
										break;
									case 6:
										coinearn += 200000;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 100000);
										coinearn2 = 100000;
										break;
									case 7:
										coinearn += 2000000;
										PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + 1000000);
										coinearn2 = 1000000;
										break;
									default:
										break;
								}
							}

							// The online rating moves by 25 either way, win or loss.
							if (isOnline)
							{
								int ppmr;
								ppmr = PlayerPrefs.GetInt("mymmr");
								if (Player1NumberCurrentWonGames == reachToWin) { ppmr += 25; }
								else { ppmr -= 25; }
								PlayerPrefs.SetInt("mymmr", ppmr);
							}
							// Offline, non-tournament matches store pending bonuses. A win sets
							// bonuscoins to qmg and bonusexp to qme times reachToWin, so qme 10
							// and reachToWin 6 give 60. A loss stores -qmg and zero experience.
							if (!isOnline && !isOnTournaments)
							{
								if (Player1NumberCurrentWonGames == reachToWin)
								{
									child2.GetComponent<Text>().text = "You Won!";
									PlayerPrefs.SetInt("bonuscoins", PlayerPrefs.GetInt("qmg"));
									PlayerPrefs.SetInt("bonusexp", PlayerPrefs.GetInt("qme") * reachToWin);
									PlayerPrefs.Save();
								}
								else
								{
									child2.GetComponent<Text>().text = "You Lost!";
									PlayerPrefs.SetInt("bonuscoins", -PlayerPrefs.GetInt("qmg"));
									PlayerPrefs.SetInt("bonusexp", 0);
									PlayerPrefs.Save();
								}
							}

						}
						else
						{
							// The result text stays hidden while the match is still in progress.
							child2.gameObject.SetActive(false);
						}


					}
				}
				child.gameObject.SetActive(true);

				
				
			}
			// Setting Time.timeScale to 0 stops time-scaled updates and WaitForSeconds delays.
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// After a match, either advances the stored tournament bracket, or ends the tournament and
	/// pays out when player 2 won or round 4 is reached.
	/// </summary>
	void UpdateTournaments()
	{
		int currentround = PlayerPrefs.GetInt("CurrentRound");
		if (currentround == 4 || reachToWin == Player2NumberCurrentWonGames)
		{
			int prize = PlayerPrefs.GetInt("Prize");
			// Only winning round 4 keeps the full prize and marks the tournament named by
			// whichtour as won; any other ending pays a share.
			if (!(currentround == 4 && reachToWin == Player1NumberCurrentWonGames))
			{
				switch (currentround)
				{
					case 1:
						prize = 0;
						break;
					case 2:
						// Integer arithmetic truncates. A 1000 prize pays 50 in round 2, 250 in
						// round 3 and 550 in round 4.
						prize = (prize * 5) / 100;
						break;
					case 3:
						prize = (prize * 25) / 100;
						break;
					case 4:
						prize = (prize * 55) / 100;
						break;
				}
			}
			else
			{
				PlayerPrefs.SetInt(PlayerPrefs.GetInt("whichtour").ToString() + "won", 1);
			}

			int mymoney = PlayerPrefs.GetInt("mymoney");
			mymoney += prize;
			int moneyearned = PlayerPrefs.GetInt("moneyearned");
			moneyearned += prize;
			PlayerPrefs.SetInt("moneyearned", moneyearned);
			PlayerPrefs.SetInt("mymoney", mymoney);
			// Resetting to round 1 prepares the next tournament.
			PlayerPrefs.SetInt("CurrentRound", 1);

		}
		else
		{
			// Bracket arrays are 1-based, and slot 0 is unused.
			int[] RoundPlayerFirstPlace = PlayerPrefsX.GetIntArray("r" + currentround.ToString());
			currentround++;
			// Example: finishing round 1 makes currentround 2, so 16 / 2 = 8 players move into
			// slots 1..8 of a 9-element array.
			int playersInNextRound = 16 / (int)Mathf.Pow(2, currentround - 1);
			int[] nextRound = new int[playersInNextRound + 1];
			// The loop bound is the finished round's size (16 in round 1). It walks the pairs
			// (1,2), (3,4) and so on, writing each winner to slot (i+1)/2.
			for (int i = 1; i <= 16 / (int)Mathf.Pow(2, currentround - 2); i = i + 2)
			{
				// This branch runs only when player 2 did not reach reachToWin, so the pair
				// holding MyPlace always sends MyPlace on.
				if (RoundPlayerFirstPlace[i] != PlayerPrefs.GetInt("MyPlace") && RoundPlayerFirstPlace[i + 1] != PlayerPrefs.GetInt("MyPlace"))
				{
					// Random.Range(0, 100) yields 0..99, so values 51..99 (49 of 100) advance the
					// first player, and the rest advance the second.
					if (Random.Range(0, 100) > 50)
					{
						nextRound[(i + 1) / 2] = RoundPlayerFirstPlace[i];
					}
					else
					{
						nextRound[(i + 1) / 2] = RoundPlayerFirstPlace[i + 1];
					}
				}
				else
				{
					nextRound[(i + 1) / 2] = PlayerPrefs.GetInt("MyPlace");
				}
			}

			PlayerPrefs.SetInt("CurrentRound", currentround);
			PlayerPrefsX.SetIntArray("r" + (currentround).ToString(), nextRound);
		}
	}

}
