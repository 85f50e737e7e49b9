/*
 * Drives each point of a networked two-player tennis match from one NetworkBehaviour. Update
 * copies set, game and point counts from the GameManager into the scoreboard texts, while
 * FixedUpdate runs the rally. FixedUpdate waits for datas.readyforprematch, does a one-time setup,
 * and rebuilds both players and the ball whenever GAMEMANAGER.NewPoint is set. Each physics step
 * it first settles finished points (missed ball, fault, net, out), and only while WhoWinLastPoint
 * is 3 does it read the local peer's toss, swipe and return touches. Helpers turn swipes and
 * timing into Target and BONUSTIME, BallisticVelocity_time turns those into a ball velocity, and
 * each shot is mirrored to the other peer through Interf.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using System;
using UnityEngine.Networking;
/// <summary>
/// Nearly all state is public fields that several stages of FixedUpdate set and test. A flag set in
/// one stage (FAILED, OUT, gonnaToCollideWithNet, DIDANIMATED, Player1HittingTurn) decides which
/// early return a later physics step takes, so changing when one of them is cleared changes the
/// whole point flow.
/// </summary>
public class SceneControllerOnline : NetworkBehaviour {
    public GameObject c1;
    public GameObject c2;
    public GameObject c3;
    public Texture ima;
    public Rigidbody rb;

	/// <summary>
	/// Readouts written when a serve or swing resolves: the click time, the PERFECTTIME it was
	/// judged against, and their difference.
	/// </summary>
	public Text perfectTime;
	public Text timeAtClick;
	public Text deltaTime;

    public Vector3 a1 = Vector3.zero;

    /// <summary>
    /// Per-point instances cloned from GameManager templates at each new point; the previous ones
    /// are destroyed first, so references held elsewhere go stale every point.
    /// </summary>
    public GameObject PLAYER1;
    public GameObject PLAYER2;
    public GameObject BALL;
    public Camera cm;
    public bool phase_begin=false;
    public bool phase_toss=false;
    public bool phase_finish=false;
	/// <summary>
	/// False arms the one-shot vertical correction applied as the ball nears the net plane; it is
	/// set true when that correction fires and again at each new point.
	/// </summary>
	public bool didAdjustBall;
	public bool case3;
	/// <summary>
	/// Marks a shot that must hit the net. The clearance loop then pushes the ball below 0.9 at the
	/// net plane instead of above 1.18, and the net-contact check near the end of FixedUpdate
	/// reflects the ball.
	/// </summary>
	public bool gonnaToCollideWithNet;
	public bool didCollideWithNet;
	public bool toss_ended;
	/// <summary>
	/// Carries a first fault into the next NewPoint setup, which then starts number_of_fail at 1 so
	/// a further fault becomes a double fault.
	/// </summary>
	public bool faultRemember;
    Vector3 offsets;
    public float myTimer;
    /// <summary>
    /// Flight time in seconds from contact to landing at Target. UpT sets it from distance,
    /// BONUSTIME shortens it, and floors keep it positive: 0.35 then 0.1 for player 1's serve, 0.35
    /// for player 2's serve, 0.15 for returns.
    /// </summary>
    public float TIME_TRAVEL;
	public float timeDidCollideWithNet;
    public bool click_toss;
    public bool click_swipe;
    public bool FIRST_STAGE;
    public bool atbeginingstage;
    public bool CLICKED;
    public bool DONE;
    public bool FAILED;
	/// <summary>
	/// First holds the toss time; when a serve launches it is overwritten with the time the ball
	/// needs to reach the net plane z = 0.
	/// </summary>
	public float t1;
	public float t2;
	public float K;
	public float timeatbeginingstage;
	public float TIMEATCLICK;
	/// <summary>
	/// When the swing should start. The ball leaves 0.1667 s after a swing begins, so a swing at
	/// PERFECTTIME makes contact at the predicted DESTINATION. -1 means nothing is pending, which
	/// keeps the missed-ball check from firing.
	/// </summary>
	public float PERFECTTIME;
	public float H1;
	/// <summary>
	/// Subtracted from TIME_TRAVEL, so a larger bonus means a faster, shorter flight; the serve and
	/// return helpers set it from click accuracy and player stats.
	/// </summary>
	public float BONUSTIME;
	public float TIMEDIDANIMATED;
    public float timeToCollide;
    /// <summary>
    /// Static, so the rebound speed after the bounce is shared by every instance of this class.
    /// </summary>
    public static float yCollision;
    public Slider Slider;
    public Vector3 default_position;
    public Vector3 walk_destination;
    public Vector3 shot_destination;
    public Vector3 BEGIN_VELOCITY;
    public Vector3 PLAYER1DESTINATION;
    public Vector3 PLAYER2DESTINATION;
    /// <summary>
    /// Predicted point where the receiver should meet the ball; its y is zeroed before it is used
    /// to place the receiving player.
    /// </summary>
    public Vector3 DESTINATION;
    public Vector3 MoveDirection;
    public Vector3 MoveDirectionPlayer1;
    public Vector3 MoveDirectionPlayer2;
    public Vector2 swipe_beginingpoint;
    public Vector2 swipe_endingpoint;
    public int count_begining_stages;
	/// <summary>
	/// Faults on the current serve; when it reaches 2 the server loses the point.
	/// </summary>
	public int number_of_fail;
	/// <summary>
	/// Selects the winner of an out rally ball: 1 animates and awards PLAYER1, any other value
	/// PLAYER2.
	/// </summary>
	public int persionisgonnatowin;

    /// <summary>
    /// True when player 1 is the one due to hit next. It flips after every launched shot, so right
    /// after player 1 serves it is false.
    /// </summary>
    public bool Player1HittingTurn;
    /// <summary>
    /// Records that the receiver touched within the current window; for a computer player 2 it is
    /// preset together with TIMEATCLICK = PERFECTTIME, which makes the swing land exactly on time.
    /// </summary>
    public bool HAVECLICKEDINNEWPHASE;
    public bool DIDANIMATED;
    /// <summary>
    /// Gates the celebrate and angry animations so each end-of-point branch plays them once; it is
    /// reset to true at each new point.
    /// </summary>
    public bool ANIMATEDWON;
    public bool ANIMATEDLOST;
	public bool computerNetRushing;
	public bool isServe;
	public bool didprepare;
    GameManager GAMEMANAGER;
	public float timetest;

    public float Player2_Speed;
    public float Player1_Speed;
	public Vector3 a2;
    public Vector3 Target;


    public Toggle Player1NetRushing;
    public Toggle PLayer2NetRushing;
    public AudioClip hitball, Out, Point30_40;
    private GameObject court;
    public AudioSource source;


    public float time_detect_out_or_fail;

    public float z;
    /// <summary>
    /// Running maximum (mx, my) and minimum (mix, miy) of the normalized swipe direction. -10 marks
    /// "no sample yet", a value no normalized component in [-1, 1] can take.
    /// </summary>
    public float mx, my, mix, miy;
    public Text fault_text;
    /// <summary>
    /// Accuracy tier of the last serve, 1 to 4; it is only written in this class.
    /// </summary>
    private int previous;
    public bool OUT;
    public bool isDemo;

	public Image SpeedBoard;
	public Text SpeedText;

	public Datas datas;
    public GameObject Ground;
 
	public Text player1name;
	public Text player2name;
	public Text player1set;
	public Text player2set;
	public Text player1game;
	public Text player2game;
	public Text player1point;
	public Text player2point;
	public Slider who;
	public bool isReachedDestination;

    void Awake() {

    }

	public InterfaceDatas Interf;
     
    // Use this for initialization
    void Start () {
    
		// GAMEMANAGER must be found here before FixedUpdate reads it; without a "GameManager"
		// object every later access fails.
		GAMEMANAGER = GameObject.Find ("GameManager").GetComponent(typeof(GameManager)) as GameManager;
	
		didprepare = false;

    }
    /// <summary>
    /// Runs every frame regardless of readiness, so the scoreboard reflects GameManager even before
    /// the match is prepared.
    /// </summary>
    void Update(){
 
		player1set.text = GAMEMANAGER.Player1CurrentWonSets.ToString();
		player2set.text = GAMEMANAGER.Player2CurrentWonSets.ToString();

		player1game.text = GAMEMANAGER.Player1NumberCurrentWonGames.ToString();
		player2game.text = GAMEMANAGER.Player2NumberCurrentWonGames.ToString();

		player1point.text = GAMEMANAGER.Player1CurrentPoint.ToString();
		player2point.text = GAMEMANAGER.Player2CurrentPoint.ToString();

		// A stored point value of 50 is displayed as "A" instead of a number.
		if(player1point.text == "50"){
			player1point.text = "A";
		}
		if(player2point.text == "50"){
			player2point.text = "A";
		}

       
    }

    void FixedUpdate(){

		// Nothing else in FixedUpdate runs until datas.readyforprematch is true; the else below
		// returns immediately.
		if(datas.readyforprematch == true){

			// didprepare makes this block run once per object lifetime; Start clears it.
			if(didprepare == false){
				didprepare = true;

				// Picks the InterfaceDatas of the locally owned "FakePlayer" object. Every Rpc and
				// Cmd call below goes through Interf, so if no local one is found it keeps its
				// earlier value.
				foreach(GameObject g in GameObject.FindGameObjectsWithTag("FakePlayer")){
					if(g.GetComponent<NetworkIdentity>().isLocalPlayer == true){
						Interf =  g.GetComponent<InterfaceDatas>();
					}
				}

				c1.SetActive(false);
				c2.SetActive(false);
				c3.SetActive(false);

	            faultRemember = false;
				didAdjustBall = true;
		        source = GetComponent<AudioSource>();
	               
	             
	            Ground.SetActive(true);

				// The second peer mirrors the camera across z and turns it around, so each peer
				// views the court from its own end.
				if (GAMEMANAGER.WhoIAm == 2){
					cm.transform.position = new Vector3 (cm.transform.position.x, cm.transform.position.y, cm.transform.position.z * -1);
					cm.transform.rotation = Quaternion.Euler (new Vector3 (157, -0.5f, 180f)); 
				}

	            // typeOfCourt of 1 or less picks c1, 2 picks c2, 3 picks c3; any other value
	            // leaves all three hidden, since all were disabled just above.
	            if(GAMEMANAGER.typeOfCourt <= 1){
	                c1.SetActive(true);
	            }
	            if(GAMEMANAGER.typeOfCourt == 2){
	                c2.SetActive(true);
	            }
	            if(GAMEMANAGER.typeOfCourt == 3){
	                c3.SetActive(true);
	            }

				player1name.text = GAMEMANAGER.Player1_Name;
				player2name.text = GAMEMANAGER.Player2_Name;

				// Maps a 0-100 speed stat to 10-20 units per second: stat 50 gives 10 + 0.5·10 =
				// 15, and any stat above 100 is capped at 20 by Mathf.Min.
				Player2_Speed = 10f + (Mathf.Min (1, GAMEMANAGER.Player2_Speed / 100f) * 10f);
				Player1_Speed = 10f + (Mathf.Min (1, GAMEMANAGER.Player1_Speed / 100f) * 10f);  	


				// Match statistics are zeroed once here; the shot code below increments aces,
				// first serves and fastest speeds as the match goes on.
				GAMEMANAGER.p1acecount = 0;
				GAMEMANAGER.p1breakpointcount = 0;
				GAMEMANAGER.p1breakpointsuccesscount = 0;
				GAMEMANAGER.p1fastestspeed = 0;
				GAMEMANAGER.p1firstservecount = 0;
				GAMEMANAGER.p1firstservesuccesscount = 0;
				GAMEMANAGER.p1pointwon = 0 ;
				GAMEMANAGER.reachToWin = 5;

				GAMEMANAGER.p2acecount = 0;
				GAMEMANAGER.p2breakpointcount = 0;
				GAMEMANAGER.p2breakpointsuccesscount = 0;
				GAMEMANAGER.p2fastestspeed = 0;
				GAMEMANAGER.p2firstservecount = 0;
				GAMEMANAGER.p2firstservesuccesscount = 0;
				GAMEMANAGER.p2pointwon = 0;


				// Moves the template character objects away to x = 100; the copies that actually
				// play are instantiated per point.
				GAMEMANAGER.Player1CurrentCharacter.GetComponent<CharacterController> ().transform.position = Vector3.right * 100f;
				GAMEMANAGER.Player2CurrentCharacter.GetComponent<CharacterController> ().transform.position = Vector3.right * 100f;
				// Setting NewPoint makes the block below build the first point in this same step.
				GAMEMANAGER.NewPoint = true;
				GAMEMANAGER.isOnline = true;

				z = -1;
			}


		}
		else{
			return;	
		}
	
 
		// Each new point discards the old players and ball, creates fresh clones, and resets every
		// per-point flag, so no flight state from the previous rally survives.
		if(GAMEMANAGER.NewPoint){

			// Scaling y to 0 hides the speed board until the next serve shows it.
			SpeedBoard.transform.localScale = new Vector3 (1, 0, 1);

			if (PLAYER1 != null) {
				Destroy (PLAYER1);
			}

			if (PLAYER2 != null) {
				Destroy (PLAYER2);
			}

			if (BALL != null) {
				Destroy (BALL);
			}

				PLAYER1= Instantiate(GAMEMANAGER.Player1CurrentCharacter, Vector3.zero, Quaternion.identity);
				PLAYER2 = Instantiate(GAMEMANAGER.Player2CurrentCharacter, Vector3.zero, Quaternion.identity);

				// Both players go on layer 3, which the IgnoreLayerCollision calls below keep from
				// colliding with the other listed layers.
				PLAYER1.layer = 3;
				PLAYER2.layer = 3;

			Quaternion rt = Quaternion.LookRotation (new Vector3 (0, 0, -1));
			// Lerp with t = 1 returns rt exactly, so player 2 ends up facing -z.
			PLAYER2.transform.rotation = Quaternion.Lerp (PLAYER2.transform.rotation, rt, 1);

		
				BALL = Instantiate(GAMEMANAGER.Ball, Vector3.zero, Quaternion.identity);
				rb = BALL.GetComponent<Rigidbody>();



			
			computerNetRushing = false;

			fault_text.enabled = false;
			 PERFECTTIME = -1f;
			 ANIMATEDWON = true;
			 didAdjustBall = true;
			 ANIMATEDLOST = true;
			 didCollideWithNet = false;
			case3 = false;
			time_detect_out_or_fail = -1f;
			 OUT = false;
			 gonnaToCollideWithNet = false;
			number_of_fail = 0;
			// A remembered first fault makes this point a second serve.
			if(faultRemember == true){
				number_of_fail = 1;
			}



			// who works as an indicator: 1 when player 1 serves, 0 otherwise.
			if(GAMEMANAGER.Player1Turn ){
				who.value = 1;
			}
			else{
				who.value = 0;
			}
	        GAMEMANAGER.NewPoint = false;

	        Player1NetRushing.isOn = false;
	        H1 = 0.9f;
	        PERFECTTIME = -1;
			isReachedDestination = false;

	    
	        CLICKED = false;
	        DONE = false;

			// The server stands near its baseline and the ball is placed at height 0.851 beside
			// it; STANDINRIGHT chooses the mirrored x positions, and default_position records the
			// spot the toss and the idle bounce return to.
			if (GAMEMANAGER.Player1Turn){
				if (GAMEMANAGER.STANDINRIGHT){
					PLAYER1.transform.position = new Vector3(0.75f, 0, -12.16f);
					PLAYER2.transform.position = new Vector3(-3.1f, 0, 12.5f);

					PLAYER2.GetComponent<Animator>().SetBool("Idle", true);

					BALL.transform.position = new Vector3(1, 0.851f, -11.435f);
					default_position = BALL.transform.position;
				}

				else{
					PLAYER1.transform.position = new Vector3(-1f, 0, -12.16f);
					PLAYER2.transform.position = new Vector3(3.1f, 0, 12.5f);

					PLAYER2.GetComponent<Animator>().SetBool("Idle", true);
		
					BALL.transform.position = new Vector3(-0.745f, 0.851f, -11.435f);
					default_position = BALL.transform.position;


				}
				// Kinematic so the ball stays where it was placed until the idle bounce or the
				// toss releases it.
				rb.isKinematic = true;
			}

			else{        
				if (GAMEMANAGER.STANDINRIGHT)
				{
					PLAYER1.transform.position = new Vector3(3.1f, 0, -12.5f);
					PLAYER2.transform.position = new Vector3(-0.75f, 0, 12.16f);
					BALL.transform.position = new Vector3(-1, 0.851f, 11.435f);
					PLAYER1.GetComponent<Animator>().SetBool("Idle", true);
					default_position = BALL.transform.position;
				}
				else{
					PLAYER1.transform.position = new Vector3(-3.1f, 0, -12.5f);
					PLAYER2.transform.position = new Vector3(1f, 0, 12.16f);
					BALL.transform.position = new Vector3(0.745f, 0.851f, 11.435f);
					PLAYER1.GetComponent<Animator>().SetBool("Idle", true);
					default_position = BALL.transform.position;
				}
				     
				rb.isKinematic = true;
			}

			Player1HittingTurn = GAMEMANAGER.Player1Turn;
	        atbeginingstage = true;
			timeatbeginingstage = Time.time;
			click_toss = false;
			click_swipe = false;
	        FIRST_STAGE = true;
	        toss_ended = false;
	        FAILED = false;
	        BEGIN_VELOCITY = Vector3.zero;

	        count_begining_stages = 0;
            timetest = 0;

            a1 = Vector3.zero;


			// IgnoreLayerCollision changes the global physics collision matrix, so repeating these
			// calls every point has no effect beyond the first time.
			Physics.IgnoreLayerCollision(0, 10);
			Physics.IgnoreLayerCollision(0, 11);
			Physics.IgnoreLayerCollision(0, 16);
			Physics.IgnoreLayerCollision(0, 12);
			Physics.IgnoreLayerCollision(0, 17);
			Physics.IgnoreLayerCollision(0, 18);
			Physics.IgnoreLayerCollision(0, 3);

			Physics.IgnoreLayerCollision(10, 3);
			Physics.IgnoreLayerCollision(11, 3);
			Physics.IgnoreLayerCollision(16, 3);
			Physics.IgnoreLayerCollision(17, 3);
			Physics.IgnoreLayerCollision(18, 3);
			Physics.IgnoreLayerCollision(12, 3);
			Physics.IgnoreLayerCollision(13, 3);
			Physics.IgnoreLayerCollision(14, 3);

			Physics.IgnoreLayerCollision(13, 0);
			Physics.IgnoreLayerCollision(14, 0);
	        
	        
	        FAILED = false;
	        
	    }
        // Guard for steps before the first point has spawned a ball.
        if (BALL == null) {
            return;
        }
		// Scripted ground bounce: a ball below y = 0 is mirrored back above it and its vertical
		// speed reversed at 75%, e.g. y = -0.02, vy = -8 becomes y = 0.02, vy = 6.
		if (BALL.transform.position.y <= 0) {
			rb.velocity = new Vector3 (rb.velocity.x, rb.velocity.y * (-1) * 0.75f, rb.velocity.z);
			BALL.transform.position = new Vector3 (BALL.transform.position.x, BALL.transform.position.y * (-1), BALL.transform.position.z);

		}

	    // Missed ball: a shot is in flight (PERFECTTIME set, serve stage over), not headed into
	    // the net, not a fault, and 0.6668 s past PERFECTTIME no swing was made, so the player due
	    // to hit loses the point. The return at the end keeps the rally logic idle meanwhile.
	    if(gonnaToCollideWithNet == false && FAILED == false && Time.time >= PERFECTTIME + 0.6668f && DIDANIMATED == false  && PERFECTTIME != -1  && FIRST_STAGE == false){
			if(ANIMATEDWON == true){
				// Player 1 was due to hit and missed, so player 2 celebrates; if the missed shot
				// was a serve it counts as an ace for player 2.
				if(Player1HittingTurn){  
					if(isServe == true){
					GAMEMANAGER.p2acecount++;
					}  

					if(UnityEngine.Random.Range(0, 10) >= 5){
						PLAYER2.GetComponent<Animator>().Play("Fun");
					}else{
						PLAYER2.GetComponent<Animator>().Play("Fun2");
					}

		

					PLAYER1.GetComponent<Animator>().Play("Idle");
					PLAYER1.GetComponent<Animator>().SetFloat("Speed",0);
					
					// Random.Range on ints excludes 10, so >= 5 is a 50% roll; with the second
					// roll Angry2 plays 50%, Angry 25%, and the Idle set above stays 25%. The >= 7
					// rolls for player 2 give 30% and 21%.
					if(UnityEngine.Random.Range(0, 10) >= 5){
						PLAYER1.GetComponent<Animator>().Play("Angry2");
					}
					else if(UnityEngine.Random.Range(0, 10) >= 5){
						PLAYER1.GetComponent<Animator>().Play("Angry");
					}

		

					PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
				}
				else{

					if(isServe == true){
					GAMEMANAGER.p1acecount++;
					}  

					if(UnityEngine.Random.Range(0, 10) >= 5  ){
						PLAYER1.GetComponent<Animator>().Play("Fun");
					}
					else{
						PLAYER1.GetComponent<Animator>().Play("Fun2");
					}


			
					PLAYER2.GetComponent<Animator>().Play("Idle");
					PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);


					if(UnityEngine.Random.Range(0, 10) >= 7){
						PLAYER2.GetComponent<Animator>().Play("Angry2");
					}
					else if(UnityEngine.Random.Range(0, 10) >= 7){
						PLAYER2.GetComponent<Animator>().Play("Angry");
					}

		

			        PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
				}

				ANIMATEDWON = false;
			}

			// The point is awarded 2 s after PERFECTTIME; until then this branch keeps returning
			// so the animations can play out.
			if(Time.time >= PERFECTTIME + 2f){  
				faultRemember = false;
				if(Player1HittingTurn){
					GAMEMANAGER.WhoWinLastPoint = 2;
				}
				else{
					GAMEMANAGER.WhoWinLastPoint = 1;
				}			
			}



			
	        return;
	    }


	    // Fault resolution 2 s after the fault was detected: a second fault gives the point to the
	    // receiver, while a first fault restarts the point with faultRemember set so the server
	    // gets a second serve.
	    if( FAILED && Time.time >= time_detect_out_or_fail + 2f && time_detect_out_or_fail != -1){
	        if (number_of_fail >= 2){
	            faultRemember = false;
	            if (GAMEMANAGER.Player1Turn){
	                GAMEMANAGER.WhoWinLastPoint = 2;
	            }
	            else{
	                GAMEMANAGER.WhoWinLastPoint = 1;
	            }         
	        }
	        else{

	            GAMEMANAGER.NewPoint = true;
	            faultRemember = true;

	        }

	        return;
	    }
		// After the ball has touched the net the player who was due to receive wins: that player
		// celebrates right away and the point is awarded 2.5 s after contact.
		if (gonnaToCollideWithNet == true && didCollideWithNet == true && FAILED == false) {
	        PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
			PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);

			// The time test holds as soon as contact is recorded; ANIMATEDWON limits the
			// animations to a single play.
			if (Time.time >= timeDidCollideWithNet && ANIMATEDWON == true) {
				if(Player1HittingTurn){
					if(UnityEngine.Random.Range(0, 10) >= 5){
						PLAYER1.GetComponent<Animator>().Play("Fun");
					}else{
						PLAYER1.GetComponent<Animator>().Play("Fun2");
					}					
		
					
					PLAYER2.GetComponent<Animator>().Play("Idle");
					PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
					
					if(UnityEngine.Random.Range(0, 10) >= 5){
						PLAYER2.GetComponent<Animator>().Play("Angry2");
					}
					else if(UnityEngine.Random.Range(0, 10) >= 5){
						PLAYER2.GetComponent<Animator>().Play("Angry");
					}
		

		
		
					PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);

				}
				else{

					if(UnityEngine.Random.Range(0, 10) >= 5  ){
						PLAYER2.GetComponent<Animator>().Play("Fun");
					}
					else{
						PLAYER2.GetComponent<Animator>().Play("Fun2");
					}


			
					PLAYER1.GetComponent<Animator>().Play("Idle");
					PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);


					if(UnityEngine.Random.Range(0, 10) >= 7){
						PLAYER1.GetComponent<Animator>().Play("Angry2");
					}
					else if(UnityEngine.Random.Range(0, 10) >= 7){
						PLAYER1.GetComponent<Animator>().Play("Angry");
					}
	

			        PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
				}

				ANIMATEDWON = false;

			}

			if (Time.time >= timeDidCollideWithNet + 2.5) {
				faultRemember = false;
				if(Player1HittingTurn){ 
					GAMEMANAGER.WhoWinLastPoint = 1;
				}
				else{
					GAMEMANAGER.WhoWinLastPoint = 2;
				}

			}

			return;
	    }
     

		// Out ball, checked once 0.1667 s past PERFECTTIME. On a serve (FAILED) it registers one
		// fault, with fault_text.enabled preventing a second count on later steps; on a rally shot
		// the winner named by persionisgonnatowin celebrates and the point is awarded after 3 s.
		if (OUT == true && Time.time >= PERFECTTIME + 0.1667f) {
			if (FAILED == true) {
				if (fault_text.enabled != true) {
					time_detect_out_or_fail = Time.time;
					source.PlayOneShot (Out);

					
					number_of_fail++;

					if(number_of_fail == 2){
						fault_text.text = "Double Fault";
					}
					else{
						fault_text.text = "Fault";
					}
					fault_text.enabled = true;
				}
				return;
			} else {
				if(ANIMATEDWON == true){
					source.PlayOneShot (Out);

				if(persionisgonnatowin == 1){
					PLAYER1.GetComponent<Animator> ().Play ("Fun");
				}else{
					PLAYER2.GetComponent<Animator> ().Play ("Fun");
				}
					ANIMATEDWON = false;
				}

				if(Time.time >= PERFECTTIME + 3f){

					faultRemember = false;
					GAMEMANAGER.WhoWinLastPoint = persionisgonnatowin;
				}

					
	        	return;
				
			}
		} 
         
	    // 3 means the point is still open; any other value means a result is waiting to be taken,
	    // so the serve and rally logic below stops.
	    if (GAMEMANAGER.WhoWinLastPoint != 3) {
	        return;
	    }

        // FIRST_STAGE covers the serve: idle bouncing, toss, swipe and launch.
        if (FIRST_STAGE == true)
        {
			// Idle bounce before the toss: 0.57 s after being placed, the held ball is released
			// downward at 3.5, bounces off the scripted ground, and is caught and held again when
			// it climbs back to 0.851, with count_begining_stages counting the cycles.
			if (atbeginingstage == true) {
				if (rb.isKinematic && Time.time - timeatbeginingstage >= 0.57f)
				{
					rb.isKinematic = false;
					rb.velocity = new Vector3(0, -3.5f, 0);
				}
				else if (!(rb.isKinematic))
				{
					if (BALL.transform.position.y >= 0.851)
					{
						count_begining_stages++;
						rb.isKinematic = true;
						BALL.transform.position = default_position;
						Vector3 t = BALL.transform.position;
						t.y = 0.851f;
						BALL.transform.position = t;
						timeatbeginingstage = Time.time;
					}
				}
			}

            if (GAMEMANAGER.Player1Turn)
            {
				// Only the serving peer reads serve input; the other peer follows the serve
				// through the calls made via Interf.
				if (GAMEMANAGER.WhoIAm == 1) {
				// Toss: an upward impulse of 5.9 from default_position, with PERFECTTIME set 0.602
				// s ahead as the serve-timing reference. Returning here keeps the same click from
				// also starting a swipe in this step.
				if (Input.GetMouseButtonDown (0) && click_toss == false) {
					atbeginingstage = false;
					click_toss = true;
							t1 = Time.time;
					rb.isKinematic = false;
					rb.velocity = Vector3.zero;
					BALL.transform.position = default_position;
					rb.AddForce (new Vector3 (0, 5.9f, 0), ForceMode.Impulse);
							PERFECTTIME = Time.time + 0.852f - 0.25f;
					PLAYER1.GetComponent<Animator> ().SetBool ("Click", true);

					Interf.CallRpcplayer1toss();
					return;
				} else {
					// The toss touch must be released before a new touch can start the swipe.
					if (Input.touchCount > 0) {
						if (Input.GetTouch (0).phase == TouchPhase.Ended && click_toss == true) {
							toss_ended = true;
						}
					}
					if (click_toss == true && toss_ended == true && Input.touchCount > 0) {
						// A swipe must begin at least 0.1 s after the toss; its start point is
						// recorded and the min/max sentinels are reset.
						if (Input.GetTouch (0).phase == TouchPhase.Began && click_swipe == false && Time.time - t1 >= 0.1 ) {
							PLAYER1.GetComponent<Animator> ().SetBool ("Serve", true);
							click_swipe = true;
									TIMEATCLICK = Time.time;
							swipe_beginingpoint = Input.GetTouch (0).position;
							mx = -10;
							my = -10;
            
							Interf.CallRpcplayer1serve ();
						}
					}

					// For 0.25 s after the swipe began, each touch sample updates the min and max
					// of the normalized direction from the swipe start.
					if (click_toss == true && click_swipe == true && Time.time - TIMEATCLICK <= 0.25f && Input.touchCount > 0) {

						if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Stationary
						    || Input.GetTouch (0).phase == TouchPhase.Moved) {
							swipe_endingpoint = Input.GetTouch (0).position;
							Vector2 dif = swipe_endingpoint - swipe_beginingpoint;
							dif = dif.normalized;


							if (mx == -10) {
								mx = dif.x;
								mix = dif.x;
							} else {
								mx = Mathf.Max (mx, dif.x);
								mix = Mathf.Min (mix, dif.x);
							}

							if (my == -10) {
								my = dif.y;
								miy = dif.y;

							} else {
								my = Mathf.Max (my, dif.y);
								miy = Mathf.Min (miy, dif.y);
							}

						}
                       

					}

					// Once the 0.25 s window closes, and only if the swipe began less than 1.32 s
					// after the toss, the ball height decides: at 1.5 or above (including above
					// 2.4) the serve launches, anything lower is a fault.
					if (click_toss == true && click_swipe == true && Time.time - TIMEATCLICK >= 0.25f && TIMEATCLICK - t1 < 1.32f && FAILED == false ) {
						if (BALL.transform.position.y >= 2.4f) {
							FIRST_STAGE = false;

							Interf.CallRpcplayer1serve5();
						} else if (BALL.transform.position.y >= 1.5f) {
							FIRST_STAGE = false;

							Interf.CallRpcplayer1serve5();

						} else {
							// FAILED stops this block from running again and leads to the
							// fault-resolution branch 2 s later.
							source.PlayOneShot (Out, 1);
							FAILED = true;
							time_detect_out_or_fail = Time.time;
							number_of_fail++;

							if(number_of_fail >= 2){
								fault_text.text = "Double Fault";
							}
							else{
								fault_text.text = "Fault";
							}
							fault_text.enabled = true;

							Interf.CallRpcplayer1serve6 ();
						}

						if (FIRST_STAGE == false) {


							timeAtClick.text = TIMEATCLICK.ToString ();
							perfectTime.text = PERFECTTIME.ToString ();
							deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString ();


							PLAYER1.GetComponent<Animator> ().SetBool ("First_Stage", false);
							// PLAYER1SERVE turns the swipe into Target and BONUSTIME, and marks
							// FAILED when OUT is already set.
							PLAYER1SERVE ();




							isServe = true;


							SpeedBoard.GetComponent<SpeedBoard>().time = Time.time + 0.25f;

						

							// A launch with no earlier fault counts as a first serve in the
							// statistics; after a fault the other counter is decremented instead.
							if (number_of_fail == 0) {
								GAMEMANAGER.p1firstservecount++;
							} else {
								GAMEMANAGER.p1firstservesuccesscount--;
							}
							// Flight time is distance / 20 (20 m gives 1 s), floored at 0.35, then
							// shortened by BONUSTIME and floored at 0.1: 18 m gives 0.9, minus a
							// 0.55 bonus gives 0.35.
							UpT ();


							if (TIME_TRAVEL < 0.35f) {
								TIME_TRAVEL = 0.35f;
							}
				            print(TIME_TRAVEL + ", " + BONUSTIME);
							TIME_TRAVEL -= BONUSTIME;
							TIME_TRAVEL = Mathf.Max (TIME_TRAVEL, 0.1f);

							Target.y = 0.07f;

							rb.velocity = BallisticVelocity_time (Target, TIME_TRAVEL);
			

							// Displayed speed is the launch velocity magnitude times 2.25, rounded
							// to 2 decimals; the same figure feeds the fastest-serve statistic for
							// serves that are neither out nor net-bound.
							SpeedText.text = Math.Round((rb.velocity.magnitude * 2.25f), 2) + " mph";

							if(OUT == false && gonnaToCollideWithNet == false   ){
								if(rb.velocity.magnitude * 2.25f > GAMEMANAGER.p1fastestspeed){
									GAMEMANAGER.p1fastestspeed = (float) Math.Round(rb.velocity.magnitude * 2.25f, 2);
									}
							}

							print ("d " + Target);

							// Vertical speed on landing is vy - 9.81·T, and the bounce keeps 75%
							// of it reversed. Example vy = -2, T = 0.5: -6.905 becomes 5.18
							// upward.
							yCollision = rb.velocity.y -9.81f * TIME_TRAVEL;
							yCollision *= -0.75f;

							// H1 is the ball height 0.17 s after the bounce: plain rise if the
							// apex comes later, otherwise rise to the apex then fall for the rest.
							// At 5.18 m/s the apex is 0.53 s away, so H1 = 0.881 - 0.142 + 0.07 =
							// 0.81.
							float timetemp = yCollision / 9.81f;

							if (timetemp > 0.17f) {
								H1 = yCollision * 0.17f - (9.81f * 0.17f * 0.17f / 2) + 0.07f;
							} else {
								H1 = timetemp * yCollision - timetemp * timetemp * 0.5f * 9.81f + 0.07f;
								H1 -= (0.17f - timetemp) * (0.17f - timetemp) * 0.5f * 9.81f;
							}

							timetemp = 0.17f;
							float ditanceupnet = H1;

							// After the bounce the horizontal speed is taken as 75% of the launch
							// speed, carried for 0.17 s.
							float ahorizontal = rb.velocity.x * timetemp * 0.75f;
							float aforward = rb.velocity.z * timetemp * 0.75f;

							DESTINATION = new Vector3 (Target.x + ahorizontal, ditanceupnet, Target.z + aforward);
							// Since 0.17 - 0.1667 = 0.0033, PERFECTTIME falls just after the
							// bounce and contact (PERFECTTIME + 0.1667) falls at bounce + 0.17,
							// matching DESTINATION; timeToCollide is the bounce itself.
							PERFECTTIME = Time.time + TIME_TRAVEL + timetemp - 0.1667f;
							timeToCollide = Time.time + TIME_TRAVEL;

							// Time to reach the net plane z = 0 at the current forward speed.
							t1 = Mathf.Abs (((BALL.transform.position.z) / rb.velocity.z));

							// Net clearance loop: predicts the height at the net plane and
							// rescales vy until a net-bound shot is below 0.9 or a normal shot is
							// above 1.18. Only vy changes, so the landing spot drifts, which the
							// correction near the net then re-aims.
							if(gonnaToCollideWithNet == true){
								while (true){
									timetemp = rb.velocity.y / 9.81f;
									if((timetemp < 0) || (timetemp >= t1)){   
										ditanceupnet = BALL.transform.position.y + rb.velocity.y * (t1) - 9.81f * (t1) * (t1) * 0.5f;  
									}
									else{
										ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
										ditanceupnet -= (t1 - timetemp) * (t1 - timetemp) * 9.81f * 0.5f;

									}
							    	  if(ditanceupnet - 0.9 >= 0){
										if(timetemp > 0){
											rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
										}
										else{
											rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
										}


										// A vy in [0, 0.1) is forced to -0.5 so the net-bound loop
										// keeps lowering the ball.
										if(rb.velocity.y < 0.1f  && rb.velocity.y >= 0 ){
											rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
										}
									}
									else{
										break;
									}
								}
							}
							else{
								while (true){
									timetemp = rb.velocity.y / 9.81f;
									if((timetemp < 0) || (timetemp >= t1)){   
										ditanceupnet = BALL.transform.position.y + rb.velocity.y * (t1) - 9.81f * (t1) * (t1) * 0.5f;  
									}
									else{
										ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp   - 9.81f * timetemp * timetemp * 0.5f;
										ditanceupnet -= (t1 - timetemp) * (t1 - timetemp) * 9.81f * 0.5f;

									}
									if(ditanceupnet - 1.18 <= 0){
										if(timetemp > 0){
											rb.velocity = new Vector3(rb.velocity.x , rb.velocity.y * 1.2f, rb.velocity.z);
										}
										else{
											rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f , rb.velocity.z);
										}


										// A vy in (-0.5, 0) is flipped to 0.5 so repeated scaling
										// can still lift the ball over 1.18.
										if(rb.velocity.y  > -0.5f && rb.velocity.y < 0){
											rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);
										}
									}
									else{
										break;	
									}
								}
							}
							// Arms the one-shot landing correction applied near the net.
							didAdjustBall = false;
							isReachedDestination = false;

							PLAYER2.GetComponent<CharacterController> ().Move (Vector3.zero);
							 
							// Clearing click_toss also disarms the 4 s toss timeout below.
							click_toss = false;
							DESTINATION.y = 0;
							HAVECLICKEDINNEWPHASE = false;
							isReachedDestination = false;
							DIDANIMATED = false;
							DONE = false;
							// The turn passes to the receiver.
							Player1HittingTurn = !(Player1HittingTurn);

							if (GAMEMANAGER.isPlayer2Computer == true) {
								TIMEATCLICK = PERFECTTIME;
								HAVECLICKEDINNEWPHASE = true;

							}

							// The receiver stands beside DESTINATION on the side it approaches
							// from, offset -0.9 or +0.85 in x; the server goes back to its
							// baseline at z = -12, or with net rushing on to z = -1.5.
							if (PLAYER2.GetComponent<CharacterController> ().transform.position.x < DESTINATION.x) {
								PLAYER2DESTINATION = DESTINATION + new Vector3 (-0.9f, 0, 0.8f);
								PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController> ().transform.position.y;			
								if (Player1NetRushing.isOn == false) {
									PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -12);
								} else {
									PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -1.5f);
								}	
							} else {
								PLAYER2DESTINATION = DESTINATION + new Vector3 (0.85f, 0, 0.85f);
								PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController> ().transform.position.y;
								if (Player1NetRushing.isOn == false) {
									PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -12);
								} else {
									PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -1.5f);
								}	

							}

							PLAYER2.transform.rotation = Quaternion.LookRotation (PLAYER2DESTINATION - PLAYER2.transform.position);
							PLAYER1.transform.rotation = Quaternion.LookRotation (PLAYER1DESTINATION - PLAYER1.transform.position);


							// The remaining time to PERFECTTIME is sent as a duration because
							// Time.time counts from each peer's own start.
							Interf.CallRpcplayer1serve7 (TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, PERFECTTIME - Time.time);

							
						}
					}

                }
				}
                // Runs on both peers, outside the input check: if a toss was made and no serve
                // launched within 4 s, the point restarts.
                PLAYER1.GetComponent<Animator>().SetFloat("deltaTime", Time.time - t1);
                if (click_toss == true && Time.time - t1 > 4)
                {
					GAMEMANAGER.NewPoint = true;
                }
			} else {
				// Same serve flow for player 2 on its peer, with ray starts at negative z.
				if (GAMEMANAGER.WhoIAm == 2) {

					if (Input.GetMouseButtonDown (0) && click_toss == false) {
						atbeginingstage = false;
						click_toss = true;
						t1 = Time.time;
						rb.isKinematic = false;
						rb.velocity = Vector3.zero;
						BALL.transform.position = default_position;
						rb.AddForce (new Vector3 (0, 5.9f, 0), ForceMode.Impulse);
						PERFECTTIME = Time.time + 0.852f - 0.25f;
						PLAYER2.GetComponent<Animator> ().SetBool ("Click", true);

						// Player 2's peer reports through Cmd calls, which UNet runs on the
						// server; player 1's flow uses Rpc calls, which run on clients.
						Interf.CallCmdplayer2toss ();
						return;
					} else {
						if (Input.touchCount > 0) {
							if (Input.GetTouch (0).phase == TouchPhase.Ended && click_toss == true) {
								toss_ended = true;
							}
						}
						if (click_toss == true && toss_ended == true && Input.touchCount > 0) {
							if (Input.GetTouch (0).phase == TouchPhase.Began && click_swipe == false && Time.time - t1 >= 0.1) {
								PLAYER2.GetComponent<Animator> ().SetBool ("Serve", true);
								click_swipe = true;
								TIMEATCLICK = Time.time;
								swipe_beginingpoint = Input.GetTouch (0).position;
								mx = -10;
								my = -10;

								Interf.CallCmdplayer2serve ();
							}
						}

						if (click_toss == true && click_swipe == true && Time.time - TIMEATCLICK <= 0.25f && Input.touchCount > 0) {

							if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Stationary
							    || Input.GetTouch (0).phase == TouchPhase.Moved) {
								swipe_endingpoint = Input.GetTouch (0).position;
								Vector2 dif = swipe_endingpoint - swipe_beginingpoint;
								dif = dif.normalized;

								if (mx == -10) {
									mx = dif.x;
									mix = dif.x;
								} else {
									mx = Mathf.Max (mx, dif.x);
									mix = Mathf.Min (mix, dif.x);
								}

								if (my == -10) {
									my = dif.y;
									miy = dif.y;
								} else {
									my = Mathf.Max (my, dif.y);
									miy = Mathf.Min (miy, dif.y);
								}

							}


						}

						if (click_toss == true && click_swipe == true && Time.time - TIMEATCLICK >= 0.25f && TIMEATCLICK - t1 < 1.32f && FAILED == false) {
							if (BALL.transform.position.y >= 2.4f) {
								FIRST_STAGE = false;

								Interf.CallCmdplayer2serve5 ();
							} else if (BALL.transform.position.y >= 1.5f) {
								FIRST_STAGE = false;

								Interf.CallCmdplayer2serve5 ();

							} else {
								source.PlayOneShot (Out, 1);
								FAILED = true;
								time_detect_out_or_fail = Time.time;

								number_of_fail++;

								if(number_of_fail >= 2){
									fault_text.text = "Double Fault";
								}
								else{
									fault_text.text = "Fault";
								}
								fault_text.enabled = true;


								Interf.CallCmdplayer2serve6 ();
							}

							if (FIRST_STAGE == false) {

								timeAtClick.text = TIMEATCLICK.ToString ();
								perfectTime.text = PERFECTTIME.ToString ();
								deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString ();

								PLAYER2.GetComponent<Animator> ().SetBool ("First_Stage", false);
								PLAYER2SERVE ();



								isServe = true;

								SpeedBoard.GetComponent<SpeedBoard>().time = Time.time + 0.25f;

								if (number_of_fail == 0) {
									GAMEMANAGER.p2firstservecount++;
								} else {
									GAMEMANAGER.p2firstservesuccesscount--;
								}
								UpT ();


								// Here BONUSTIME is subtracted before the 0.35 floor, so a player
								// 2 serve never flies in under 0.35 s: 0.6 - 0.55 = 0.05 becomes
								// 0.35.
								TIME_TRAVEL -= BONUSTIME;

								if (TIME_TRAVEL < 0.35f) {
									TIME_TRAVEL = 0.35f;
								}

								Target.y = 0.07f;

								rb.velocity = BallisticVelocity_time (Target, TIME_TRAVEL);
								SpeedText.text = Math.Round((rb.velocity.magnitude * 2.25f), 2) + " mph";

								if(OUT == false && gonnaToCollideWithNet == false   ){
									if(rb.velocity.magnitude * 2.25f > GAMEMANAGER.p2fastestspeed){
										GAMEMANAGER.p2fastestspeed = (float) Math.Round(rb.velocity.magnitude * 2.25f, 2);
									}
								}

								print ("d " + Target);

								yCollision = rb.velocity.y -9.81f * TIME_TRAVEL;
								yCollision *= -0.75f;

								float timetemp = yCollision / 9.81f;

								if (timetemp > 0.17f) {
									H1 = yCollision * 0.17f - (9.81f * 0.17f * 0.17f / 2) + 0.07f;
								} else {
									H1 = timetemp * yCollision - timetemp * timetemp * 0.5f * 9.81f + 0.07f;
									H1 -= (0.17f - timetemp) * (0.17f - timetemp) * 0.5f * 9.81f;
								}

								timetemp = 0.17f;
								float ditanceupnet = H1;

								float ahorizontal = rb.velocity.x * timetemp * 0.75f;
								float aforward = rb.velocity.z * timetemp * 0.75f;

								DESTINATION = new Vector3 (Target.x + ahorizontal, ditanceupnet, Target.z + aforward);
								PERFECTTIME = Time.time + TIME_TRAVEL + timetemp - 0.1667f;
								timeToCollide = Time.time + TIME_TRAVEL;

								t1 = Mathf.Abs (((BALL.transform.position.z) / rb.velocity.z));
								
								if(gonnaToCollideWithNet == true){
									while (true){
										timetemp = rb.velocity.y / 9.81f;
										if((timetemp < 0) || (timetemp >= t1)){   
											ditanceupnet = BALL.transform.position.y + rb.velocity.y * (t1) - 9.81f * (t1) * (t1) * 0.5f;  
										}
										else{
											ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
											ditanceupnet -= (t1 - timetemp) * (t1 - timetemp) * 9.81f * 0.5f;
										}
										if(ditanceupnet - 0.9 >= 0){
											if(timetemp > 0){
												rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
											}
											else{
												rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
											}
											if(rb.velocity.y < 0.1f  && rb.velocity.y >= 0 ){
												rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
											}
										}
										else{
											break;
										}
									}
								}
								else{
									while (true){
										timetemp = rb.velocity.y / 9.81f;
										if((timetemp < 0) || (timetemp >= t1)){   
											ditanceupnet = BALL.transform.position.y + rb.velocity.y * (t1) - 9.81f * (t1) * (t1) * 0.5f;  
										}
										else{
											ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
											ditanceupnet -= (t1 - timetemp) * (t1 - timetemp) * 9.81f * 0.5f;

										}
										if(ditanceupnet - 1.18 <= 0){
											if(timetemp > 0){
												rb.velocity = new Vector3(rb.velocity.x , rb.velocity.y * 1.2f, rb.velocity.z);
											}
											else{
												rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f , rb.velocity.z);
											}


											if(rb.velocity.y  > -0.5f && rb.velocity.y < 0){
												rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);
											}
										}
										else{
											break;	
										}
									}
								}
							
								didAdjustBall = false;
								isReachedDestination = false;

								click_toss = false;
								DESTINATION.y = 0;
								HAVECLICKEDINNEWPHASE = false;
								isReachedDestination = false;
								DIDANIMATED = false;
								DONE = false;
								Player1HittingTurn = !(Player1HittingTurn);

								if (GAMEMANAGER.isPlayer2Computer == true) {
									TIMEATCLICK = PERFECTTIME;
									HAVECLICKEDINNEWPHASE = true;

								}

								// Receiver here is player 1, with the same side offsets; the
								// server, player 2, goes back to z = 12, or 1.5 with net rushing
								// on.
								if (PLAYER1.GetComponent<CharacterController> ().transform.position.x < DESTINATION.x) {
									PLAYER1DESTINATION = DESTINATION + new Vector3 (-0.9f, 0, 0.8f);
									PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController> ().transform.position.y;			
									if (PLayer2NetRushing.isOn == false) {
										PLAYER2DESTINATION = new Vector3 (0, PLAYER2.GetComponent<CharacterController> ().transform.position.y, 12);
									} else {
										PLAYER2DESTINATION = new Vector3 (0, PLAYER2.GetComponent<CharacterController> ().transform.position.y, 1.5f);
									}	
								} else {
									PLAYER1DESTINATION = DESTINATION + new Vector3 (0.85f, 0, 0.85f);
									PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController> ().transform.position.y;
									if (PLayer2NetRushing.isOn == false) {
										PLAYER2DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, 12);
									} else {
										PLAYER2DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, 1.5f);
									}	

								}

								PLAYER2.transform.rotation = Quaternion.LookRotation (PLAYER2DESTINATION - PLAYER2.transform.position);
								PLAYER1.transform.rotation = Quaternion.LookRotation (PLAYER1DESTINATION - PLAYER1.transform.position);


								Interf.CallCmdplayer2serve7 (TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, PERFECTTIME - Time.time);
							}
						}

					}
				}
				// Same 4 s restart as for player 1, also evaluated on both peers.
				PLAYER2.GetComponent<Animator> ().SetFloat ("deltaTime", Time.time - t1);
				if (click_toss == true && Time.time - t1 > 4) {
					GAMEMANAGER.NewPoint = true;
				}
			}
	    }
	else {
	        // Rally with player 1 due to hit: player 2, who just hit, walks at half speed to
	        // PLAYER2DESTINATION, while player 1 runs at full speed to the intercept point.
	        if (Player1HittingTurn == true && didCollideWithNet == false )
	        {
	            CharacterController cc = PLAYER1.GetComponent<CharacterController>();

	            CharacterController c = PLAYER2.GetComponent<CharacterController>();

				float distance = Vector3.Distance (c.transform.position, PLAYER2DESTINATION);


	            if(distance > 0.05) {
	                    MoveDirection = PLAYER2DESTINATION - c.transform.position;
	                    MoveDirection = MoveDirection.normalized * Player2_Speed* Time.deltaTime * 0.5f;
	                    // When the step would overshoot, the player is snapped onto the
	                    // destination and turned to face -z.
	                    if(distance <= MoveDirection.magnitude){
	                        c.transform.position = PLAYER2DESTINATION;
	                        c.transform.rotation = Quaternion.LookRotation(Vector3.back);
	                        c.Move(Vector3.zero);
	                    }
	                    else{
	                        c.Move(MoveDirection);
							if(Vector3.Distance(c.transform.position, PLAYER2DESTINATION) <= 0.05f){
								c.transform.rotation = Quaternion.LookRotation(Vector3.back);
								c.Move(Vector3.zero);
							}
	                    }
	                    // The animator's Speed comes from the controller's actual velocity after
	                    // the move.
	                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", c.velocity.magnitude);
					
	                }
				float distance1 = Vector3.Distance (cc.transform.position, PLAYER1DESTINATION);

	            if (distance1 > 0.01f)
	            {
	                MoveDirection = PLAYER1DESTINATION - cc.transform.position;
	                MoveDirection = Player1_Speed * Time.deltaTime * MoveDirection.normalized;
	                if (MoveDirection.magnitude >= distance1)
	                {
	                    cc.transform.position = PLAYER1DESTINATION;
	                    cc.Move(Vector3.zero);

	                }
	                else
	                {
	                    cc.Move(MoveDirection);
	                    if (distance1 - MoveDirection.magnitude <= 0.01f)
	                    {
	                        cc.transform.rotation = Quaternion.LookRotation(Vector3.forward);
	                        cc.Move(Vector3.zero);
	                    }
	                }
	                PLAYER1.GetComponent<Animator>().SetFloat("Speed", cc.velocity.magnitude);


	                // Once within 0.01 of the intercept, the player faces +z and takes a ready
	                // pose chosen by which side of the ball it stands on.
	                if (Vector3.Distance(cc.transform.position, PLAYER1DESTINATION) <= 0.01f)
	                {
						PLAYER1.GetComponent<Animator>().SetBool("Idle", false);
	                    cc.Move(Vector3.zero);
	                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", cc.velocity.magnitude);
		
						Quaternion rtqq = Quaternion.LookRotation (new Vector3 (0, 0, 1f));
						PLAYER1.transform.rotation = Quaternion.Lerp (PLAYER1.transform.rotation, rtqq, 1);

						// Arriving after PERFECTTIME + 0.1667 leaves isReachedDestination false,
						// so no swing can happen and the missed-ball branch ends the point.
						if(Time.time <= PERFECTTIME + 0.1667f){
							if(PLAYER1.transform.position.x > DESTINATION.x){
								PLAYER1.GetComponent<Animator>().Play("Ready1");
							}
							else{
								PLAYER1.GetComponent<Animator>().Play("Ready2");
							}
							isReachedDestination = true;
						}
						else{
							PLAYER1.GetComponent<Animator>().Play("Idle");
						}

	                }

	            }
			// Only player 1's peer reads player 1's return input.
			if (GAMEMANAGER.WhoIAm == 1) {
				// A touch beginning before the window closes records the click time; a later touch
				// in the same window overwrites it.
				if (DIDANIMATED == false && Time.time <= PERFECTTIME + 0.1667f && Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						TIMEATCLICK = Time.time;
						HAVECLICKEDINNEWPHASE = true;
						swipe_beginingpoint = Input.GetTouch (0).position;
					}
				}

				if (DONE == false && Time.time <= PERFECTTIME + 0.1667f && HAVECLICKEDINNEWPHASE == true && Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Ended
					    || Input.GetTouch (0).phase == TouchPhase.Stationary) {
						swipe_endingpoint = Input.GetTouch (0).position;
						Vector2 dif = swipe_endingpoint - swipe_beginingpoint;
						dif = dif.normalized;

						if (mx == -10) {
							mx = dif.x;
							mix = dif.x;
						} else {
							mx = Mathf.Max (mx, dif.x);
							mix = Mathf.Min (mix, dif.x);
						}

						if (my == -10) {
							my = dif.y;
							miy = dif.y;
						} else {
							my = Mathf.Max (my, dif.y);
							miy = Mathf.Min (miy, dif.y);
						}

					}


				}


				if (isReachedDestination == true && HAVECLICKEDINNEWPHASE == true && DIDANIMATED == false) {
					// The swing fires at whichever is later, PERFECTTIME or the click: a click
					// 0.05 s early swings at PERFECTTIME, a click 0.03 s late swings at the click.
					// && binds before ||.
					if (TIMEATCLICK <= PERFECTTIME && Time.time >= PERFECTTIME || TIMEATCLICK > PERFECTTIME && Time.time >= TIMEATCLICK) {
						DIDANIMATED = true;
						TIMEDIDANIMATED = Time.time;

						timeAtClick.text = TIMEATCLICK.ToString ();
						perfectTime.text = PERFECTTIME.ToString ();
						deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString ();

						// Hit1 or Hit2 depending on whether the player stands right or left of the
						// ball.
						if (PLAYER1.transform.position.x > DESTINATION.x) {

							PLAYER1.GetComponent<Animator> ().Play ("Hit1");


						} else {

							PLAYER1.GetComponent<Animator> ().Play ("Hit2");

						}

						Interf.CallRpcplayer1return ();
					}

				}


				// The ball leaves the racket 0.1667 s after the swing starts.
				if (DIDANIMATED == true && DONE == false && Time.time >= TIMEDIDANIMATED + 0.1667f) {
					// PLAYER1RETURN sets Target, BONUSTIME and the net flag from the swipe and its
					// timing.
					PLAYER1RETURN ();
					DONE = true;

					UpT ();

					TIME_TRAVEL -= BONUSTIME;


					print ("NAT " + BONUSTIME);

					// Returns floor the flight time at 0.15 s.
					TIME_TRAVEL = Mathf.Max (0.15f, TIME_TRAVEL);
					rb.velocity = BallisticVelocity_time (Target, TIME_TRAVEL);
					timeToCollide = Time.time + TIME_TRAVEL;

					yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
					yCollision *= -0.75f;


					isServe = false;




					float timetemp = yCollision / 9.81f;

					if (timetemp > 0.17f) {
						H1 = yCollision * 0.17f - (9.81f * 0.17f * 0.17f / 2) + 0.07f;
					} else {
						H1 = timetemp * yCollision - timetemp * timetemp * 0.5f * 9.81f + 0.07f;
						H1 -= (0.17f - timetemp) * (0.17f - timetemp) * 0.5f * 9.81f;
					}

					timetemp = 0.17f;
					float ditanceupnet = H1;

					float ahorizontal = rb.velocity.x * timetemp * 0.75f;
					float aforward = rb.velocity.z * timetemp * 0.75f;

					DESTINATION = new Vector3 (Target.x + ahorizontal, ditanceupnet, Target.z + aforward);

	               
					isReachedDestination = false;
					PERFECTTIME = Time.time + TIME_TRAVEL + timetemp - 0.1667f;

					// If the predicted hit point lies beyond z = 17.5, the receiver meets the ball
					// where it crosses 17.5 after the bounce instead: Target.z = 12 and vz = 20
					// give 5.5 / 15 = 0.367 s past the bounce.
					if (DESTINATION.z > 17.5f) {
						float z = 17.5f - Target.z;
						float timez = z / Mathf.Abs (rb.velocity.z * 0.75f);


						float time_reach_highest_point = yCollision / 9.81f;

						Vector3 destination;

						if (time_reach_highest_point > timez) {
							destination = new Vector3 (Target.x + rb.velocity.x * timez * 0.75f, yCollision * timez - timez * timez * 9.81f / 2 + 0.07f,
								Target.z + rb.velocity.z * timez * 0.75f);
						} else {
							destination = new Vector3 (Target.x + rb.velocity.x * timez * 0.75f, yCollision * time_reach_highest_point - time_reach_highest_point * time_reach_highest_point * 9.81f / 2 + 0.07f
							- (timez - time_reach_highest_point) * (timez - time_reach_highest_point) * 9.81f / 2, Target.z + rb.velocity.z * timez * 0.75f);
						}


						DESTINATION = destination;
						PERFECTTIME = Time.time + timez - 0.1667f + TIME_TRAVEL;
					}

					// If the receiver cannot reach DESTINATION in time, or computerNetRushing is
					// set, a volley point 0.175 s before the bounce is tried, and kept only if
					// reachable within that time plus 0.1667.
					if ((Vector3.Distance (PLAYER2.transform.position, DESTINATION) / Player2_Speed) > (PERFECTTIME - Time.time) + 0.1667f || computerNetRushing == true) {
						float timenet = TIME_TRAVEL - 0.175f;
						float timehit = rb.velocity.y / 9.81f;
						Vector3 toss = new Vector3 (BALL.transform.position.x + rb.velocity.x * timenet, BALL.transform.position.y + rb.velocity.y * timehit
						               - 0.5f * timehit * timehit * 9.81f - (timenet - timehit) * (timenet - timehit) * 9.81f * 0.5f, BALL.transform.position.z + rb.velocity.z * timenet);

						timehit = (Vector3.Distance (PLAYER2.transform.position, toss) / Player2_Speed);
						if (timehit <= timenet + 0.1667f) {
							DESTINATION = toss;
							PERFECTTIME = Time.time + timenet - 0.1667f;
						}
					}


					float distancehit1;
					float timehit1;

					// Another candidate is where the ball is 0.5 past the net plane on the
					// receiver's side; from z = -12 at vz = 25 that is 12.5 / 25 = 0.5 s. It
					// replaces DESTINATION if nearer to the receiver.
					distancehit1 = (Mathf.Abs (BALL.transform.position.z) + 0.5f);
	             
					timehit1 = distancehit1 / Mathf.Abs (rb.velocity.z);

					float timeh1 = rb.velocity.y / 9.81f;

					float toss1;

					if (timeh1 > timehit1) {
						toss1 = rb.transform.position.y + rb.velocity.y * timehit1 - timehit1 * timehit1 * 0.5f * 9.81f;
					} else {
						toss1 = rb.transform.position.y + rb.velocity.y * timeh1 - timeh1 * timeh1 * 0.5f * 9.81f - (timehit1 - timeh1) * (timehit1 - timeh1) * 0.5f * 9.81f;
					}
					Vector3 hitpoint1 = new Vector3 (rb.transform.position.x + rb.velocity.x * timehit1, toss1, rb.transform.position.z + rb.velocity.z * timehit1);


					if (Vector3.Distance (PLAYER2.transform.position, hitpoint1) < Vector3.Distance (PLAYER2.transform.position, DESTINATION)) {
						DESTINATION = hitpoint1;
						PERFECTTIME = Time.time + timehit1 - 0.1667f;
					}



					float timearrive1;

					// The predictions above use the velocity before the clearance loop below
					// rescales vy.
					timearrive1 = (Mathf.Abs ((BALL.transform.position.z / rb.velocity.z)));

					if(gonnaToCollideWithNet == true){

						while (true){
							timetemp = rb.velocity.y / 9.81f;
							if((timetemp < 0) || (timetemp >= timearrive1)){   
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * (timearrive1) - 9.81f * (timearrive1) * (timearrive1) * 0.5f;  
							}
							else{
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
								ditanceupnet -= (timearrive1 - timetemp) * (timearrive1 - timetemp) * 9.81f * 0.5f;

							}
							if(ditanceupnet - 0.9 >= 0){
								if(timetemp > 0){
									rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
								}
								else{
									rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
								}
								if(rb.velocity.y < 0.1f  && rb.velocity.y >= 0 ){
									rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
								}
							}
							else{

								break;
							}
						}


					}
					else{



						while (true){
							timetemp = rb.velocity.y / 9.81f;
							if((timetemp < 0) || (timetemp >= timearrive1)){   
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * (timearrive1) - 9.81f * (timearrive1) * (timearrive1) * 0.5f;  
							}
							else{
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
								ditanceupnet -= (timearrive1 - timetemp) * (timearrive1 - timetemp) * 9.81f * 0.5f;

							}
							if(ditanceupnet - 1.18 <= 0){


								if(timetemp > 0){
									rb.velocity = new Vector3(rb.velocity.x , rb.velocity.y * 1.2f, rb.velocity.z);
								}
								else{
									rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f , rb.velocity.z);
								}


								if(rb.velocity.y  > -0.5f && rb.velocity.y < 0){
									rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);
								}
							}
							else{


								break;	
							}
						}
					}
					DESTINATION.y = 0;
					// Reset the sentinels so the next swipe starts fresh.
					mx = -10;
					my = -10;
					HAVECLICKEDINNEWPHASE = false;
					didCollideWithNet = false;
					didAdjustBall = false;
					isReachedDestination = false;
					DIDANIMATED = false;
					DONE = false;
					Player1HittingTurn = !(Player1HittingTurn);

					if (GAMEMANAGER.isPlayer2Computer == true) {
						TIMEATCLICK = PERFECTTIME;
						HAVECLICKEDINNEWPHASE = true;
					}

					if (PLAYER2.GetComponent<CharacterController> ().transform.position.x < DESTINATION.x) {
						PLAYER2DESTINATION = DESTINATION + new Vector3 (-0.9f, 0, 0.8f);
						PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController> ().transform.position.y;
						if (Player1NetRushing.isOn == false) {
							PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -12f);
						} else {

							PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -1.5f);
						}
					} else {
						PLAYER2DESTINATION = DESTINATION + new Vector3 (0.85f, 0, 0.85f);
						PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController> ().transform.position.y;
						if (Player1NetRushing.isOn == false) {						
							PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -12f);
						} else {
							PLAYER1DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, -1.5f);
						}
					}
	            
					PLAYER2.transform.rotation = Quaternion.LookRotation (PLAYER2DESTINATION - PLAYER2.transform.position);
					PLAYER1.transform.rotation = Quaternion.LookRotation (PLAYER1DESTINATION - PLAYER1.transform.position);



					// Shot data sent to the other peer, in the same form as the serve call.
					Interf.CallRpcplayer1return2 (TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, PERFECTTIME - Time.time);
				}
			}


	        }
			else if(didCollideWithNet == false && Player1HittingTurn == false && didCollideWithNet == false){

	            CharacterController cc = PLAYER1.GetComponent<CharacterController>();

	            CharacterController c = PLAYER2.GetComponent<CharacterController>();

				float distance = Vector3.Distance (cc.transform.position, PLAYER1DESTINATION);
				if(distance > 0.05) {
					MoveDirection = PLAYER1DESTINATION - cc.transform.position;
					MoveDirection = MoveDirection.normalized * Player1_Speed * Time.deltaTime * 0.5f;
					if(distance <= MoveDirection.magnitude){
						cc.transform.position = PLAYER1DESTINATION;
						cc.transform.rotation = Quaternion.LookRotation(Vector3.forward);
						cc.Move(Vector3.zero);
					}
					else{
						cc.Move(MoveDirection);
						if(Vector3.Distance(cc.transform.position, PLAYER1DESTINATION) <= 0.05f){
							cc.transform.rotation = Quaternion.LookRotation(Vector3.forward);
							cc.Move(Vector3.zero);
						}
					}
					PLAYER1.GetComponent<Animator>().SetFloat("Speed", cc.velocity.magnitude);
					
				}

				float distance1 = Vector3.Distance (c.transform.position, PLAYER2DESTINATION);


	            // The player due to hit uses a tighter 0.01 arrival threshold than the 0.05 used
	            // for the walking hitter.
	            if (distance1 > 0.01f)
	            {
	                MoveDirection = PLAYER2DESTINATION - c.transform.position;
	                MoveDirection = Player2_Speed * Time.deltaTime * MoveDirection.normalized;
	                if (MoveDirection.magnitude >= distance1)
	                {
	                    c.transform.position = PLAYER2DESTINATION;
	                    c.Move(Vector3.zero);

	                }
	                else
	                {
	                    c.Move(MoveDirection);
	                    if (distance1 - MoveDirection.magnitude <= 0.01f)
	                    {
	                        c.transform.rotation = Quaternion.LookRotation(Vector3.back);
	                        c.Move(Vector3.zero);
	                    }
	                }
	                PLAYER2.GetComponent<Animator>().SetFloat("Speed", c.velocity.magnitude);

					
	                if (Vector3.Distance(c.transform.position, PLAYER2DESTINATION) <= 0.01f)
	                {
						PLAYER2.GetComponent<Animator>().SetBool("Idle", false);
	                    c.Move(Vector3.zero);
	                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", c.velocity.magnitude);

						Quaternion rtqq = Quaternion.LookRotation (new Vector3 (0, 0, -1f));
						PLAYER2.transform.rotation = Quaternion.Lerp (PLAYER2.transform.rotation, rtqq, 1);

						if(Time.time <= PERFECTTIME + 0.1667f){
							if(PLAYER2.transform.position.x > DESTINATION.x){
								PLAYER2.GetComponent<Animator>().Play("Ready2");
							}
							else{
								PLAYER2.GetComponent<Animator>().Play("Ready1");
							}
							isReachedDestination = true;
						}
						else{
							PLAYER2.GetComponent<Animator>().Play("Idle");
						}


	                }

	            }
			if (GAMEMANAGER.WhoIAm == 2) {
				if (DIDANIMATED == false && Time.time <= PERFECTTIME + 0.1667f && Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Began) {
						TIMEATCLICK = Time.time;
						HAVECLICKEDINNEWPHASE = true;
						swipe_beginingpoint = Input.GetTouch (0).position;
					}
				}

				if (DONE == false && Time.time <= PERFECTTIME + 0.1667f && HAVECLICKEDINNEWPHASE == true && Input.touchCount > 0) {
					if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Ended
					    || Input.GetTouch (0).phase == TouchPhase.Stationary) {
						swipe_endingpoint = Input.GetTouch (0).position;
						Vector2 dif = swipe_endingpoint - swipe_beginingpoint;
						dif = dif.normalized;

						if (mx == -10) {
							mx = dif.x;
							mix = dif.x;
						} else {
							mx = Mathf.Max (mx, dif.x);
							mix = Mathf.Min (mix, dif.x);
						}

						if (my == -10) {
							my = dif.y;
							miy = dif.y;
						} else {
							my = Mathf.Max (my, dif.y);
							miy = Mathf.Min (miy, dif.y);
						}

					}


				}


				if (isReachedDestination == true && HAVECLICKEDINNEWPHASE == true && DIDANIMATED == false) {
					if (TIMEATCLICK <= PERFECTTIME && Time.time >= PERFECTTIME || TIMEATCLICK > PERFECTTIME && Time.time >= TIMEATCLICK) {
						DIDANIMATED = true;
						TIMEDIDANIMATED = Time.time;

						timeAtClick.text = TIMEATCLICK.ToString ();
						perfectTime.text = PERFECTTIME.ToString ();
						deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString ();

						if (PLAYER2.transform.position.x > DESTINATION.x) {

							PLAYER2.GetComponent<Animator> ().Play ("Hit2");


						} else {

							PLAYER2.GetComponent<Animator> ().Play ("Hit1");


						}

						// Reports the swing through the server.
						Interf.CallCmdplayer2return ();


					}

				}


				// Player 2's launch 0.1667 s after the swing, with the same computations as player
				// 1's and z mirrored.
				if (DIDANIMATED == true && DONE == false && Time.time >= TIMEDIDANIMATED + 0.1667f) {
					PLAYER2RETURN ();
					DONE = true;

					UpT ();


					TIME_TRAVEL -= BONUSTIME;

					TIME_TRAVEL = Mathf.Max (0.15f, TIME_TRAVEL);
					rb.velocity = BallisticVelocity_time (Target, TIME_TRAVEL);
					timeToCollide = Time.time + TIME_TRAVEL;

					yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
					yCollision *= -0.75f;


					isServe = false;




					float timetemp = yCollision / 9.81f;

					if (timetemp > 0.17f) {
						H1 = yCollision * 0.17f - (9.81f * 0.17f * 0.17f / 2) + 0.07f;
					} else {
						H1 = timetemp * yCollision - timetemp * timetemp * 0.5f * 9.81f + 0.07f;
						H1 -= (0.17f - timetemp) * (0.17f - timetemp) * 0.5f * 9.81f;
					}

					timetemp = 0.17f;
					float ditanceupnet = H1;

					float ahorizontal = rb.velocity.x * timetemp * 0.75f;
					float aforward = rb.velocity.z * timetemp * 0.75f;

					DESTINATION = new Vector3 (Target.x + ahorizontal, ditanceupnet, Target.z + aforward);

	               
					isReachedDestination = false;
					PERFECTTIME = Time.time + TIME_TRAVEL + timetemp - 0.1667f;

					// Mirror of the 17.5 check: 17.5 + Target.z is the distance left to z = -17.5.
					if (DESTINATION.z < -17.5f) {
						float z = 17.5f + Target.z;
						float timez = z / Mathf.Abs (rb.velocity.z * 0.75f);


						float time_reach_highest_point = yCollision / 9.81f;

						Vector3 destination;

						if (time_reach_highest_point > timez) {
							destination = new Vector3 (Target.x + rb.velocity.x * timez * 0.75f, yCollision * timez - timez * timez * 9.81f / 2 + 0.07f,
								Target.z + rb.velocity.z * timez * 0.75f);
						} else {
							destination = new Vector3 (Target.x + rb.velocity.x * timez * 0.75f, yCollision * time_reach_highest_point - time_reach_highest_point * time_reach_highest_point * 9.81f / 2 + 0.07f
							- (timez - time_reach_highest_point) * (timez - time_reach_highest_point) * 9.81f / 2, Target.z + rb.velocity.z * timez * 0.75f);
						}


						DESTINATION = destination;
						PERFECTTIME = Time.time + timez - 0.1667f + TIME_TRAVEL;
					}

					if ((Vector3.Distance (PLAYER1.transform.position, DESTINATION) / Player1_Speed) > (PERFECTTIME - Time.time) + 0.1667f || computerNetRushing == true) {
						float timenet = TIME_TRAVEL - 0.175f;
						float timehit = rb.velocity.y / 9.81f;
						Vector3 toss = new Vector3 (BALL.transform.position.x + rb.velocity.x * timenet, BALL.transform.position.y + rb.velocity.y * timehit
						               - 0.5f * timehit * timehit * 9.81f - (timenet - timehit) * (timenet - timehit) * 9.81f * 0.5f, BALL.transform.position.z + rb.velocity.z * timenet);

						timehit = (Vector3.Distance (PLAYER1.transform.position, toss) / Player1_Speed);
						if (timehit <= timenet + 0.1667f) {
							DESTINATION = toss;
							PERFECTTIME = Time.time + timenet - 0.1667f;
						}
					}


					float distancehit1;
					float timehit1;

					distancehit1 = (Mathf.Abs (BALL.transform.position.z) + 0.5f);
	             
					timehit1 = distancehit1 / Mathf.Abs (rb.velocity.z);

					float timeh1 = rb.velocity.y / 9.81f;

					float toss1;

					if (timeh1 > timehit1) {
						toss1 = rb.transform.position.y + rb.velocity.y * timehit1 - timehit1 * timehit1 * 0.5f * 9.81f;
					} else {
						toss1 = rb.transform.position.y + rb.velocity.y * timeh1 - timeh1 * timeh1 * 0.5f * 9.81f - (timehit1 - timeh1) * (timehit1 - timeh1) * 0.5f * 9.81f;
					}
					Vector3 hitpoint1 = new Vector3 (rb.transform.position.x + rb.velocity.x * timehit1, toss1, rb.transform.position.z + rb.velocity.z * timehit1);


					if (Vector3.Distance (PLAYER1.transform.position, hitpoint1) < Vector3.Distance (PLAYER1.transform.position, DESTINATION)) {
						DESTINATION = hitpoint1;
						PERFECTTIME = Time.time + timehit1 - 0.1667f;
					}



					float timearrive1;

					timearrive1 = (Mathf.Abs ((BALL.transform.position.z / rb.velocity.z)));

					if(gonnaToCollideWithNet == true){

						while (true){
							timetemp = rb.velocity.y / 9.81f;
							if((timetemp < 0) || (timetemp >= timearrive1)){   
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * timearrive1 - 9.81f * timearrive1 * timearrive1 * 0.5f;  
							}
							else{
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
								ditanceupnet -= (timearrive1 - timetemp) * (timearrive1 - timetemp) * 9.81f * 0.5f;

							}


							if(ditanceupnet - 0.9 >= 0){
								if(timetemp > 0){
									rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
								}
								else{
									rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
								}
								if(rb.velocity.y < 0.1f  && rb.velocity.y >= 0 ){
									rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
								}
							}
							else{


								break;
							}
						}


					}
					else{




						while (true){
							timetemp = rb.velocity.y / 9.81f;
							if((timetemp < 0) || (timetemp >= timearrive1)){   
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * timearrive1 - 9.81f * timearrive1 * timearrive1 * 0.5f;  
							}
							else{
								ditanceupnet = BALL.transform.position.y + rb.velocity.y * timetemp  - 9.81f * timetemp * timetemp * 0.5f;
								ditanceupnet -= (timearrive1 - timetemp) * (timearrive1 - timetemp) * 9.81f * 0.5f;

							}
							if(ditanceupnet - 1.18 <= 0){


								if(timetemp > 0){
									rb.velocity = new Vector3(rb.velocity.x , rb.velocity.y * 1.2f, rb.velocity.z);
								}
								else{
									rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f , rb.velocity.z);
								}


								if(rb.velocity.y  > -0.5f && rb.velocity.y < 0){
									rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);
								}
							}
							else{


								break;	
							}
						}
					}
					DESTINATION.y = 0;
					mx = -10;
					my = -10;
					HAVECLICKEDINNEWPHASE = false;
					didCollideWithNet = false;
					didAdjustBall = false;
					isReachedDestination = false;
					DIDANIMATED = false;
					DONE = false;
					Player1HittingTurn = !(Player1HittingTurn);


					if (PLAYER1.GetComponent<CharacterController> ().transform.position.x < DESTINATION.x) {
						PLAYER1DESTINATION = DESTINATION + new Vector3 (-0.9f, 0, 0.8f);
						PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController> ().transform.position.y;
						if (PLayer2NetRushing.isOn == false) {
							PLAYER2DESTINATION = new Vector3 (0, PLAYER2.GetComponent<CharacterController> ().transform.position.y, 12);
						} else {

							PLAYER2DESTINATION = new Vector3 (0, PLAYER2.GetComponent<CharacterController> ().transform.position.y, 1.5f);
						}
					} else {
						PLAYER1DESTINATION = DESTINATION + new Vector3 (0.85f, 0, 0.85f);
						PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController> ().transform.position.y;
						if (PLayer2NetRushing.isOn == false) {
							PLAYER2DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, 12);
						} else {
							PLAYER2DESTINATION = new Vector3 (0, PLAYER1.GetComponent<CharacterController> ().transform.position.y, 1.5f);
						}
					}


					PLAYER2.transform.rotation = Quaternion.LookRotation (PLAYER2DESTINATION - PLAYER2.transform.position);
					PLAYER1.transform.rotation = Quaternion.LookRotation (PLAYER1DESTINATION - PLAYER1.transform.position);



					Interf.CallCmdplayer2return2 (TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, PERFECTTIME - Time.time);
				}
			}
	        }


	        // Net contact: within 0.14 of the net plane the ball is reflected back along z at
	        // speed 2, and a serve already marked FAILED registers its fault here.
	        if (gonnaToCollideWithNet == true)
	        {
				if (Mathf.Abs (BALL.transform.position.z) <= 0.14f && didCollideWithNet == false) {
	                if (Player1HittingTurn)
	                {
	                    // Player 2 hit into the net: player 1 faces the net and the ball's z
	                    // velocity is flipped back toward player 2's side.
	                    PLAYER1.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
	                   
	                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
	                    rb.velocity = Vector3.Reflect(rb.velocity, Vector3.forward).normalized * 2f;
	                }
	                else
	                {
						PLAYER2.transform.rotation = Quaternion.LookRotation (new Vector3 (0, 0, 1));

						PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
						rb.velocity = Vector3.Reflect(rb.velocity, Vector3.back).normalized * 2f;
	                }
	                // Starts the timer used by the net branch near the top of FixedUpdate.
	                didCollideWithNet = true;
	                timeDidCollideWithNet = Time.time;

					if (FAILED == true)
					{
					    time_detect_out_or_fail = Time.time;
						source.PlayOneShot (Out);

					
						number_of_fail++;

						if(number_of_fail == 2){
							fault_text.text = "Double Fault";
						}
						else{
							fault_text.text = "Fault";
						}
						fault_text.enabled = true;
					}
	            }


	        }
	        else
	        {
	            // One-shot correction as the ball passes within 0.2 of the net: vy is recomputed
	            // so the ball reaches height 0.07 exactly at timeToCollide. With 0.3 s left at y =
	            // 1.2: 0.441 ≤ 1.13, so vy = -(1.13 - 0.441) / 0.3 = -2.30.
	            if (didAdjustBall == false)
	            {
	                if( Mathf.Abs(BALL.transform.position.z) <= 0.2f)
	                {
						print ("YESYES");
	                    didAdjustBall = true;
						float tmp = (timeToCollide - Time.time) * (timeToCollide - Time.time) * 0.5f * 9.81f;
	                    float b;
						if (tmp <= BALL.transform.position.y - 0.07f)
	                    {
							b = -((BALL.transform.position.y - 0.07f - (timeToCollide - Time.time) * (timeToCollide - Time.time) * 0.5f * 9.81f) / (timeToCollide - Time.time));
	                        rb.velocity = new Vector3(rb.velocity.x, b, rb.velocity.z);
	                    }
	                    else
	                    {
							float fallTerm = (timeToCollide - Time.time) * (timeToCollide - Time.time) * 9.81f;
							float heightFactor = 2f;
							b = (fallTerm - heightFactor * (BALL.transform.position.y - 0.07f)) / (19.62f * (timeToCollide - Time.time));
	                        rb.velocity = new Vector3(rb.velocity.x, b * 9.81f, rb.velocity.z);
	                    }
	                }

	            }

	        }

	}
	}

	/// <summary>
	/// Flight time at 20 units per second over the straight distance to Target.
	/// </summary>
	void UpT(){
		TIME_TRAVEL = Vector3.Distance (Target, BALL.transform.position) / 20;
	}
	/// <summary>
	/// Turns player 1's swipe into a return target across the net: the midpoint of the swipe's x
	/// and y ranges gives a ground direction, cast from (0, 0, 6.35) against one of two layer
	/// masks.
	/// </summary>
	void PLAYER1RETURN(){



		BONUSTIME = 0;

		// Example: swipe x ranging -0.2 to 0.4 and y 0.8 to 1.0 give (0.1, 0, 0.9), normalized to
		// about (0.11, 0, 0.99).
		Vector3 PLAYER1TARGET = new Vector3 ((mx + mix) / 2, 0, (my + miy) / 2);

		PLAYER1TARGET = PLAYER1TARGET.normalized;


		Vector3 start,finish;
		RaycastHit hit;
		 

		// A swipe pointing strongly backward (z < -0.7) casts against mask 13; otherwise backward
		// z is clamped to 0 and mask 12 is used.
		if (PLAYER1TARGET.z < -0.7f) {
			start = new Vector3 (0, 0, 6.35f);
			finish = start + PLAYER1TARGET;
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 13);
		} else {
			if (PLAYER1TARGET.z <= 0) {
				PLAYER1TARGET.z = 0;
			}
			start = new Vector3 (0, 0, 6.35f);
			finish = PLAYER1TARGET + start;
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 12);
		}

		// Clicks more than 0.1667 s early are clamped to 0.1667 s early; then the Goal stat moves
		// the click toward PERFECTTIME without passing it: Goal 60 moves it 0.1 s, so 0.12 s early
		// becomes 0.02 s early.
		if (PERFECTTIME - TIMEATCLICK >= 0.1667f) {
			TIMEATCLICK = PERFECTTIME - 0.1667f;
		}

		if (TIMEATCLICK <= PERFECTTIME) {
			TIMEATCLICK += Mathf.Min (1f, GAMEMANAGER.Player1_Goal / 100f * 0.1667f);
			if (TIMEATCLICK > PERFECTTIME) {
				TIMEATCLICK = PERFECTTIME;
			}
		} else {
			TIMEATCLICK -= Mathf.Min (1f, GAMEMANAGER.Player1_Goal / 100f * 0.1667f);
			if (TIMEATCLICK < PERFECTTIME) {
				TIMEATCLICK = PERFECTTIME;
			}
		}

		gonnaToCollideWithNet = false;
		OUT = false;

		float diff = PERFECTTIME - TIMEATCLICK;

		// Accuracy tiers: within 0.005 s earns 0.55, under 0.01 0.35, under 0.1 0.15; beyond that
		// a late click sends the ball into the net and an early one sets OUT.
		if (Mathf.Abs (diff) <= 1 / 200F) {
			BONUSTIME = 0.55f;
		} else if (Mathf.Abs (diff) < 1 / 100F) {
			BONUSTIME = 0.35f;
		} else if (Mathf.Abs (diff) < 1 / 10F) {
			BONUSTIME = 0.15f;
		} else {
			BONUSTIME = 0;
			if (TIMEATCLICK > PERFECTTIME) {
				gonnaToCollideWithNet = true;
			} else {
				OUT = true;
			}
		}




	

		// Scatter pulls the target back toward (0, 0, 5.4) by a random 0 to 3·(1 - Goal/100): Goal
		// 100 lands on the ray point exactly, Goal 40 strays up to 1.8.
		Vector3 aimdirection = hit.point - new Vector3 (0, 0, 5.4f);

		aimdirection = aimdirection.normalized;

		Vector3 bonusdirection = aimdirection * UnityEngine.Random.Range (0f, 1f - Mathf.Min (1f, GAMEMANAGER.Player1_Goal / 100f)) * 3;

		Target = hit.point - bonusdirection;

		// Strong/150 is added and capped at 0.75: Strong 90 adds 0.6, and with a 0.55 tier that
		// makes 1.15, capped to 0.75.
		BONUSTIME += GAMEMANAGER.Player1_Strong / 150f;

		BONUSTIME = Mathf.Min (BONUSTIME, 3 / 4F);

		// OUT is cleared again, so only gonnaToCollideWithNet leaves this method set.
		OUT = false;

		Target.y = 0.07f;


			// Exact float comparison with 3.5; when it holds, the bonus shrinks by the ball's
			// distance from the net divided by 15.
			if (Target.z == 3.5f) {
				BONUSTIME -= Mathf.Abs (rb.transform.position.z) / 15;
			}
	}

    /// <summary>
    /// Turns player 1's serve swipe into a Target: swipe z is forced non-negative, and the ray
    /// starts on the side opposite the ball's x.
    /// </summary>
    void PLAYER1SERVE()
    {
        BONUSTIME = 0;
        Vector3 PLAYER1TARGET = new Vector3((mx + mix) / 2, 0, (my + miy) / 2);

		if (PLAYER1TARGET.z < 0) {
			PLAYER1TARGET.z *= -1;
		}
		PLAYER1TARGET = PLAYER1TARGET.normalized;


        Vector3 start, finish;
        RaycastHit hit;


		if (BALL.transform.position.x > 0) {
			start = new Vector3(-1f, 0, 5);
			finish = start + PLAYER1TARGET;
			Debug.DrawRay(start, (finish - start) * 100, Color.yellow, 20f);
			// Mask 11 when the ball is at positive x, mask 16 at negative x.
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 11);
		
			Target = hit.point;
			print(Target.z);
			// PLAYER1TARGET.y is built as 0, so this first branch is the one that runs.
			if (PLAYER1TARGET.y >= 0) {

				// Off z = 6.47 the hit point shifts by -0.06762 in x and -0.01792 in z; exactly on
				// it, z moves back 0.07; y is set to the landing height 0.07 either way.
				if (Mathf.Abs (Target.z - 6.47f) > 0.00001f) {
					Target.x = Target.x - 0.06762f;
					Target.z = Target.z - 0.01792f;

					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;

					Target.y = 0.07f;
				}
			} else {
				if (Mathf.Abs (Target.z - 6.47f) < 0.00001f) {
					Target.x = Target.x + 0.06762f;
					Target.z = Target.z - 0.01792f;

					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;

					Target.y = 0.07f;
				}
			}


			// Target x is clamped into a band: below -4.159 becomes -4.059, above 0.12 becomes
			// 0.05.
			if (Target.x < -4.159f) {
				Target.x = -4.059f;
			}

			if (Target.x > 0.12f) {
				Target.x = 0.05f;
			}
		} else {

			start = new Vector3(1f, 0, 5);
			finish = start + PLAYER1TARGET;
			Debug.DrawRay(start, (finish - start) * 100, Color.yellow, 20f);
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 16);



				Target = hit.point;


			if (PLAYER1TARGET.y >= 0) {
				
				if (Mathf.Abs (Target.z - 6.47f) < 0.00001f) {
					Target.x = Target.x - 0.06762f;
					Target.z = Target.z - 0.01792f;
					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;
					Target.y = 0.07f;
				}
			} else {
				if (Mathf.Abs (Target.z - 6.47f) < 0.00001f) {
					Target.x = Target.x + 0.06762f;
					Target.z = Target.z - 0.01792f;
					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;
					Target.y = 0.07f;
				}
			}

			if (Target.x > 4.159f) {
				Target.x = 4.059f;
			}

			if (Target.x < -0.12f) {
				Target.x = -0.05f;
			}
		}





		// Serve tiers are stricter than return tiers: under 0.002 s earns 0.55, under 0.01 0.35,
		// under 0.1 0.15; when OUT is set BONUSTIME stays 0.
		float diff = PERFECTTIME - TIMEATCLICK;
		if (Mathf.Abs (diff) < 0.002f && OUT == false) {
			previous = 4;
			BONUSTIME = 11 / 20F;
		} else if (Mathf.Abs (diff) < 0.01f && OUT == false) {
			BONUSTIME = 7 / 20f;
			previous = 3;
		} else if (Mathf.Abs (diff) < 0.1f && OUT == false) {
			BONUSTIME = 3/20f;
			previous = 2;
		} else if (OUT == false) {
			previous = 1;
			BONUSTIME = 0;
		}

		// Caps the serve bonus at 0.55.
		BONUSTIME = Mathf.Min (BONUSTIME, 11 / 20F);

		Target.y = 0.07f;

		print ("this target " + Target);

		// FAILED makes the out-ball branch treat this serve as a fault rather than a rally point.
		if (OUT == true) {
			FAILED = true;
		}




    }

	/// <summary>
	/// Mirror of PLAYER1SERVE for player 2: rays start at z = -5, swipe x and z are negated so a
	/// forward swipe aims toward negative z, and masks 17 and 18 are used.
	/// </summary>
	void PLAYER2SERVE(){

		BONUSTIME = 0;
		Vector3 PLAYER1TARGET = new Vector3((mx + mix) / 2, 0, (my + miy) / 2);

		if (PLAYER1TARGET.z < 0) {
			PLAYER1TARGET.z *= -1;
		}
		PLAYER1TARGET = PLAYER1TARGET.normalized;

		Vector3 start, finish;
		RaycastHit hit;


		if (BALL.transform.position.x > 0) {


			start = new Vector3(-1f, 0, -5);

			PLAYER1TARGET.z *= -1;
			PLAYER1TARGET.x *= -1;

			finish = start + PLAYER1TARGET;
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 17);


			Target = hit.point;

			print("SAFSADFSADFsadfs" + Target);
			if (PLAYER1TARGET.y >= 0) {

				if (Mathf.Abs (Target.z + 6.47f) > 0.00001f) {
					Target.x = Target.x - 0.06762f;
					Target.z = Target.z - 0.01792f;

					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;

					Target.y = 0.07f;
				}
			} else {
				if (Mathf.Abs (Target.z + 6.47f) < 0.00001f) {
					Target.x = Target.x + 0.06762f;
					Target.z = Target.z - 0.01792f;

					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;

					Target.y = 0.07f;
				}
			}


			if (Target.x < -4.159f) {
				Target.x = -4.059f;
			}

			if (Target.x > 0.12f) {
				Target.x = 0.05f;
			}
			print("SAFSADFSADFsadfs" + " " + Target);

		} else {
			start = new Vector3(1f, 0, -5);

			PLAYER1TARGET.z *= -1;
			PLAYER1TARGET.x *= -1;

			finish = start + PLAYER1TARGET;
			Debug.DrawRay(start, (finish - start) * 100, Color.yellow, 20f);
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 18);

			Target = hit.point;


			if (PLAYER1TARGET.y >= 0) {

				if (Mathf.Abs (Target.z + 6.47f) < 0.00001f) {
					Target.x = Target.x - 0.06762f;
					Target.z = Target.z - 0.01792f;
					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;
					Target.y = 0.07f;
				}
			} else {
				if (Mathf.Abs (Target.z + 6.47f) < 0.00001f) {
					Target.x = Target.x + 0.06762f;
					Target.z = Target.z - 0.01792f;
					Target.y = 0.07f;
				} else {
					Target.z = Target.z - 0.07f;
					Target.y = 0.07f;
				}
			}

			if (Target.x > 4.159f) {
				Target.x = 4.059f;
			}

			if (Target.x < -0.12f) {
				Target.x = -0.05f;
			}
		}





		float diff = PERFECTTIME - TIMEATCLICK;
		if (Mathf.Abs (diff) < 0.002f && OUT == false) {
			previous = 4;
			BONUSTIME = 11 / 20F;
		} else if (Mathf.Abs (diff) < 0.01f && OUT == false) {
			BONUSTIME = 7 / 20f;
			previous = 3;
		} else if (Mathf.Abs (diff) < 0.1f && OUT == false) {
			BONUSTIME = 3/20f;
			previous = 2;
		} else if (OUT == false) {
			previous = 1;
			BONUSTIME = 0;
		}

		BONUSTIME = Mathf.Min (BONUSTIME, 11 / 20F);

		Target.y = 0.07f;

		print ("this target " + Target);

		if (OUT == true) {
			FAILED = true;
		}
	}

	/// <summary>
	/// Mirror of PLAYER1RETURN for player 2: rays start at z = -6.35, swipe x and z are negated,
	/// masks 14 and 10 are used, and Player2_Goal and Player2_Strong drive the timing and scatter.
	/// </summary>
	void PLAYER2RETURN(){



		BONUSTIME = 0;

		Vector3 PLAYER1TARGET = new Vector3 ((mx + mix) / 2, 0, (my + miy) / 2);

		PLAYER1TARGET = PLAYER1TARGET.normalized;


		Vector3 start,finish;
		RaycastHit hit;


		if (PLAYER1TARGET.z < -0.7f) {
			start = new Vector3 (0, 0, -6.35f);
            PLAYER1TARGET.z *= -1;
            PLAYER1TARGET.x *= -1;
			finish = start + PLAYER1TARGET;
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 14);
		} else {
			if (PLAYER1TARGET.z <= 0) {
				PLAYER1TARGET.z = 0;
			}
			start = new Vector3 (0, 0, -6.35f);
            PLAYER1TARGET.z = PLAYER1TARGET.z * -1;
            PLAYER1TARGET.x *= -1;

            finish = PLAYER1TARGET + start;
			Physics.Raycast (start, finish - start, out hit, 100, 1 << 10);
		}

		if (PERFECTTIME - TIMEATCLICK >= 0.1667f) {
			TIMEATCLICK = PERFECTTIME - 0.1667f;
		}

		if (TIMEATCLICK <= PERFECTTIME) {
			TIMEATCLICK += Mathf.Min (1f, GAMEMANAGER.Player2_Goal / 100f * 0.1667f);
			if (TIMEATCLICK > PERFECTTIME) {
				TIMEATCLICK = PERFECTTIME;
			}
		} else {
			TIMEATCLICK -= Mathf.Min (1f, GAMEMANAGER.Player2_Goal / 100f * 0.1667f);
			if (TIMEATCLICK < PERFECTTIME) {
				TIMEATCLICK = PERFECTTIME;
			}
		}

		gonnaToCollideWithNet = false;
		OUT = false;

		float diff = PERFECTTIME - TIMEATCLICK;

		if (Mathf.Abs (diff) <= 1 / 200F) {
			BONUSTIME = 0.55f;
		} else if (Mathf.Abs (diff) < 1 / 100F) {
			BONUSTIME = 0.35f;
		} else if (Mathf.Abs (diff) < 1 / 10F) {
			BONUSTIME = 0.15f;
		} else {
			BONUSTIME = 0;
			if (TIMEATCLICK > PERFECTTIME) {
				gonnaToCollideWithNet = true;
			} else {
				OUT = true;
			}
		}




	

		Vector3 aimdirection = hit.point - new Vector3 (0, 0, 5.4f);

		aimdirection = aimdirection.normalized;

		Vector3 bonusdirection = aimdirection * UnityEngine.Random.Range (0f, 1f - Mathf.Min (1f, GAMEMANAGER.Player2_Goal / 100.0f)) * (3f);

		Target = hit.point - bonusdirection;

		BONUSTIME += GAMEMANAGER.Player2_Strong / 150f;

		BONUSTIME = Mathf.Min (BONUSTIME, 3 / 4F);

		OUT = false;

		Target.y = 0.07f;
			

		if (Target.z == 3.5f) {
			BONUSTIME -= Mathf.Abs (rb.transform.position.z) / 15;
		}
	}


    /// <summary>
    /// Launch velocity for a fixed elevation angle: the direction keeps horizontal distance d and
    /// rises by d·tan(a), the range is adjusted by h/tan(a), and the speed is sqrt(d·g / sin 2a).
    /// At 45° over 10 m of level ground: sqrt(98.1) = 9.9.
    /// </summary>
    public Vector3 BallisticVelocity_angle(Vector3 target, float angle) {
        Vector3 direction = target - BALL.transform.position;
        float h = direction.y;
        direction.y = 0;
        float distance = direction.magnitude;
        float a = angle * Mathf.Deg2Rad;
        direction.y = distance * Mathf.Tan(a);
        distance += h / Mathf.Tan(a);
        float velocity = Mathf.Sqrt(distance * Physics.gravity.magnitude / Mathf.Sin(2 * a));
        return velocity * direction.normalized;

	}
	/// <summary>
	/// Maps a value to a bonus tier: below 0.1 gives 0.5, 0.25 gives 0.3, 0.35 gives 0.4, 0.45
	/// gives 0, 0.6 gives -0.2, and 0.7 or more gives -0.17.
	/// </summary>
	void UPDATEBONUS(float tmp){
		if(tmp < 0.1){
			BONUSTIME = 0.5f;
		}
		else if(tmp < 0.2){
			BONUSTIME = 0.4f;
		}
		else if(tmp < 0.3){
			BONUSTIME = 0.3f;
		}
		else if(tmp < 0.4){
			BONUSTIME = 0.4f;
		}
		else if(tmp < 0.5){
			BONUSTIME = 0;
		}
		else if(tmp < 0.7){
			BONUSTIME = -0.2f; 
		}
		else {
			BONUSTIME = -0.17f;
		}
	}

    /// <summary>
    /// Velocity that carries the ball from its position to target in time seconds, landing at
    /// height 0.07. Horizontal parts are displacement / time; both vertical branches reduce to vy =
    /// 9.81·t/2 - h/t. Ball at 0.851, t = 0.5: h = 0.781, vy = 2.45 - 1.56 = 0.89; 10 m in z gives
    /// vz = 20.
    /// </summary>
    public Vector3 BallisticVelocity_time(Vector3 target, float time) {
        float vy;
        float h = BALL.transform.position.y - 0.07f; 
        if (time * time * 0.5f * 9.81f <= h) {
            vy = -((h - time * time * 0.5f*9.81f)/time);
        }
        else{
            vy = ((time * time)*9.81f - 2 *h)/(19.62f*time);
            vy *= 9.81f;
        }

        return  new Vector3 ((target.x - BALL.transform.position.x) / time, vy, (target.z - BALL.transform.position.z) / time);

    }


    void LateUpdate()
    {
    }
    void UNetVersion()
    {
    }

	/// <summary>
	/// Returning false tells UNet nothing was written, so no fields of this behaviour are
	/// synchronized this way; shot data travels through the Interf calls instead.
	/// </summary>
	public override bool OnSerialize (NetworkWriter writer, bool forceAll)
	{
		return false;
	}

	/// <summary>
	/// Reads nothing, matching OnSerialize.
	/// </summary>
	public override void OnDeserialize (NetworkReader reader, bool initialState)
	{
	}


}
