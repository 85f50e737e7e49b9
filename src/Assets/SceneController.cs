/*
 * Runs one tennis match scene. Start reads saved preferences and the GameManager's settings;
 * FixedUpdate is a flag-driven state machine that resets a point, bounces the ball in the server's
 * hand, handles the serve toss and swipe, moves both characters toward predicted contact points,
 * launches each shot and settles faults, outs, net balls and missed balls. PLAYER1SERVE,
 * PLAYER1RETURN, COMPUTER2SERVE and COMPUTERTURN mainly choose Target, BONUSTIME and the OUT and
 * net flags; FixedUpdate then turns Target into a velocity through UpT and BallisticVelocity_time
 * and predicts where the receiver must stand. PERFECTTIME, TIMEATCLICK, DESTINATION and the phase
 * flags are shared state, so each step must run in the order FixedUpdate uses them. The rally
 * logic runs only while GAMEMANAGER.WhoWinLastPoint is 3, FixedUpdate ends a point by writing 1 or
 * 2 there, and a fresh point is built whenever GAMEMANAGER.NewPoint is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using UnityEngine.UI;

public class SceneController : MonoBehaviour {

    /// <summary>
    /// Parent canvas for every floating grade text and chat bubble spawned during play; canvas2 is
    /// switched on only by the attract-mode reset and switched off again in ready.
    /// </summary>
    public GameObject canvas1;
    public GameObject canvas2;
    public Texture ima;
    Vector3 a1=Vector3.zero;
    Rigidbody rb;

    public Text perfectTime;
    public Text timeAtClick;
    public Text deltaTime;

    public GameObject Shade;
    public GameObject PLAYER1;
    public GameObject PLAYER2;
    public GameObject BALL;
    public Camera cm;
    bool phase_begin;
    bool phase_toss;
    bool phase_finish;
    /// <summary>
    /// False from each shot launch until the ball first reaches the net plane. While it is false,
    /// FixedUpdate re-solves the vertical velocity once at the net so the ball still lands at
    /// Target exactly at timeToCollide. The NewPoint reset sets it true, so the ball resting in the
    /// server's hand is never adjusted.
    /// </summary>
    bool didAdjustBall = false;
    bool case3=false;
    /// <summary>
    /// Set by the shot helpers when the current shot is meant to strike the net. It switches the
    /// net-height loop from "raise until above 1.18" to "lower until below 0.9", and it makes the
    /// ball bounce back at the net plane instead of getting the landing adjustment.
    /// </summary>
    bool gonnaToCollideWithNet=false;
    /// <summary>
    /// Becomes true when the ball reaches |z| ≤ 0.3 on a net shot; it blocks both movement branches
    /// and selects the net-ball outcome branch until the next shot or point resets it.
    /// </summary>
    bool didCollideWithNet;
    bool toss_ended;
    /// <summary>
    /// True while a first-serve fault is being replayed. The next NewPoint reset then skips
    /// refreshing the score labels, speeds and boosted stats, and starts number_of_fail at 1, so a
    /// second fault is counted as a double fault.
    /// </summary>
    bool faultRemember=false;
    /// <summary>
    /// Tutorial mode, read from the saved "howtoplay" value; it is cleared and saved as 0 when the
    /// tutorial reaches its last phase.
    /// </summary>
    bool howtoplay=false;
    Vector3 offsets;
    float myTimer;
    /// <summary>
    /// Seconds the current shot spends in the air from launch to Target. UpT sets it from distance,
    /// BONUSTIME is subtracted, a floor is applied, and BallisticVelocity_time then uses it to
    /// build the launch velocity.
    /// </summary>
    float TIME_TRAVEL;
    /// <summary>
    /// Moment the ball reached the net plane; the net-ball outcome celebrates from then on and
    /// awards the point 2 s later.
    /// </summary>
    float timeDidCollideWithNet;
    float timehowtoplay;
    /// <summary>
    /// Static flag set at every launch and cleared when the landing shadow is spawned, so each shot
    /// produces at most one shadow.
    /// </summary>
    public static bool hitted = false;
    /// <summary>
    /// Time of the last toss click, used for the 0.3 s click debounce, the 0.6 s tutorial pause,
    /// the swipe delay, the animator's deltaTime value and the 4 s idle restart. After a player 1
    /// serve is launched it is overwritten with the ball's time to the net.
    /// </summary>
    float t1, t2;
    /// <summary>
    /// click_toss is set by the toss, click_swipe by the touch that starts the serve swipe;
    /// toss_ended (below) records that the toss touch was lifted in between.
    /// </summary>
    bool click_toss;
    bool click_swipe;
    /// <summary>
    /// True during the serve stage of a point; the first launched serve clears it, and from then on
    /// the rally branches run instead.
    /// </summary>
    bool FIRST_STAGE;
    /// <summary>
    /// True while the ball is still bouncing in the server's hand before the toss; the toss clears
    /// it.
    /// </summary>
    bool atbeginingstage;
    float K;
    float timeatbeginingstage;
    /// <summary>
    /// Resting spot of the ball beside the server for this point, used to snap the ball back after
    /// each in-hand bounce and at the toss.
    /// </summary>
    Vector3 default_position;
    Vector3 walk_destination;
    Vector3 shot_destination;
    Vector3 BEGIN_VELOCITY;
    /// <summary>
    /// Moment the current hitter's input counted: for player 1 the start of the swipe touch, for
    /// the computer a time set by the code. The shot helpers pull it toward PERFECTTIME and grade
    /// the shot by the gap between the two.
    /// </summary>
    float TIMEATCLICK;
    /// <summary>
    /// Ideal moment to start a hit. It is set 0.1667 s before the ball reaches DESTINATION; the hit
    /// animation starts at PERFECTTIME and the shot is launched 0.1667 s after that, so a perfectly
    /// timed swing launches just as the ball arrives. A value of −1 means no shot is pending and
    /// disables the missed-ball check.
    /// </summary>
    float PERFECTTIME;
    /// <summary>
    /// Height of the predicted contact point, stored in DESTINATION.y. It starts each point at 0.9
    /// and is recomputed after a player 1 serve and after every rally shot.
    /// </summary>
    float H1;
    bool CLICKED;
    bool DONE;
    /// <summary>
    /// Seconds removed from TIME_TRAVEL, so a larger value gives a faster shot and a negative one a
    /// slower shot. The shot helpers set it from the timing grade, the swipe direction and the
    /// hitter's strength.
    /// </summary>
    float BONUSTIME;
    /// <summary>
    /// True once the current serve is a fault (toss too low, out or into the net); FixedUpdate then
    /// counts the fault and either replays the serve or ends the point.
    /// </summary>
    bool FAILED;
    /// <summary>
    /// Where each character walks to after a launch; DESTINATION is the predicted contact point,
    /// kept with y 0 once the destinations are derived.
    /// </summary>
    Vector3 PLAYER1DESTINATION, PLAYER2DESTINATION, DESTINATION;
    float TIMEDIDANIMATED;
    Vector3 MoveDirection, MoveDirectionPlayer1, MoveDirectionPlayer2;
    Vector2 swipe_beginingpoint, swipe_endingpoint;
    /// <summary>
    /// Number of in-hand bounces before the toss; the offline computer tosses after the third.
    /// </summary>
    int count_begining_stages;
    /// <summary>
    /// Faults on the current point's serve. The reset sets it to 0, or to 1 when a fault is being
    /// replayed; reaching 2 is a double fault.
    /// </summary>
    int number_of_fail = 0;
    /// <summary>
    /// Player (1 or 2) who wins the point being decided. It is set when a shot is judged out,
    /// missed or stopped by the net, and it is read by the celebrations, the chat messages and the
    /// final WhoWinLastPoint write.
    /// </summary>
    int persionisgonnatowin = 0;
    /// <summary>
    /// Tutorial step, from 0 up to 10: odd steps advance when a helper or a touch reaches them, and
    /// steps 2, 4 and 7 pause the ball for an instruction.
    /// </summary>
    int phasehowtoplay = 0;
    /// <summary>
    /// Time at which the current shot reaches Target; it drives the landing shadow and the vertical
    /// adjustment at the net.
    /// </summary>
    float timeToCollide=0;
    /// <summary>
    /// Tutorial time reference: the time a pause is due to start, then the time the pause began, so
    /// resuming can shift PERFECTTIME by the length of the pause.
    /// </summary>
    float thowtoplay = 0f;
    /// <summary>
    /// Online only: seconds from the point reset until the computer tosses. Random.Range with int
    /// arguments excludes the maximum, so this is 1 to 6.
    /// </summary>
    float timeOnline=0f;
    /// <summary>
    /// True when player 1 is the next to hit. It is flipped after each launch, so after a player 1
    /// shot the computer branch of FixedUpdate runs, and the other way round.
    /// </summary>
    bool Player1HittingTurn;
    /// <summary>
    /// True once the receiver's swing input is registered for the incoming ball. The computer gets
    /// it set automatically when a player 1 shot is launched.
    /// </summary>
    bool HAVECLICKEDINNEWPHASE;
    /// <summary>
    /// One-shot guard: re-armed at each point reset and cleared after the first celebration, so the
    /// cheer and animations play once per point.
    /// </summary>
    bool ANIMATEDWON;
    bool ANIMATEDLOST;
    /// <summary>
    /// Set when player 1 swipes backward; it makes the computer look for a volley before the bounce
    /// and move to z 1.5 instead of its baseline after its own hit.
    /// </summary>
    bool computerNetRushing = false;
    /// <summary>
    /// True when the receiver cannot reach the contact point in time; within 0.2 s of PERFECTTIME
    /// it triggers the "return123" animation once and is cleared.
    /// </summary>
    bool cant=false;
    /// <summary>
    /// Static upward vertical speed just after the bounce: the landing vertical speed multiplied by
    /// −0.75.
    /// </summary>
    public static float yCollision=0f;

    GameManager GAMEMANAGER;
    /// <summary>
    /// Static flag: the receiver's hit animation has started for the incoming ball. It gates the
    /// launch 0.1667 s later and the missed-ball check.
    /// </summary>
    public static bool DIDANIMATED = false;
    public Slider Slider;
    float timetest;
    /// <summary>
    /// Movement speed of each character in units per second: 2 + min(1, stat/100)·15, so from 2 to
    /// 17.
    /// </summary>
    float Player2_Speed;
    float Player1_Speed;
    /// <summary>
    /// Threshold for the online boost: a draw of Random.Range(0, 100) at or below it sets BONUSTIME
    /// to 0.5666 for a computer shot.
    /// </summary>
    float chance;
    Vector3 a2;
    /// <summary>
    /// Landing point chosen by the shot helpers, with y fixed at 0.07. During a tutorial pause it
    /// temporarily holds the ball's saved velocity instead.
    /// </summary>
    Vector3 Target;
    public Toggle Player1NetRushing;
    public Toggle PLayer2NetRushing;
    public AudioClip hitball;
    public AudioClip Out;
    public AudioClip Point30_40;
    GameObject court;
    AudioSource source;
    /// <summary>
    /// Time a fault was detected; −1 means none, which keeps the fault-resolution branch idle.
    /// </summary>
    float time_detect_out_or_fail = 0f;
    float z ;
    /// <summary>
    /// Running maximum (mx, my) and minimum (mix, miy) of the normalized swipe x and y. −10 marks
    /// "no sample yet", since normalized components lie in [−1, 1]; the shot helpers average max
    /// and min on each axis to get the aim.
    /// </summary>
    float mx;
    float my;
    float mix;
    float miy;
    float increse;
    public Image INFO;
    public Text fault_text;
    public Text energy;
    /// <summary>
    /// Static flag: the shot in flight lands out. It is set by the shot helpers and read by the out
    /// branch of FixedUpdate.
    /// </summary>
    public static bool OUT =false;
    /// <summary>
    /// Static flag: the shot in flight is a serve; set at serve launch and cleared by every rally
    /// shot.
    /// </summary>
    public static bool isServe = false;
    /// <summary>
    /// Attract mode: the ball bounces in hand, no input is read, and FixedUpdate returns before the
    /// rally logic. Start sets it and ready clears it.
    /// </summary>
    public bool isDemo=false;
    public bool audience=false;
    public bool delete=false;
    /// <summary>
    /// True after a player 1 serve and false after a player 1 rally shot; COMPUTERTURN uses it to
    /// choose its service-return targets.
    /// </summary>
    public bool isthisfromserve = false;
    /// <summary>
    /// Timing grade of player 1's last shot: 1 PERFECT, 2 GOOD, 3 NOT BAD, 4 anything else.
    /// </summary>
    public int whatkindofreturn = 0;
    public Image SpeedBoard;
    public Image howtoplayimage;
    public Image howtoplayimage2;

    public Image howtoplayimage3;
    public Text SpeedText;
    public Image p1speed;
    public Image p1goal;
    public Image p1strong;
    public Image p2speed;
    public Image p2goal;
    public Image p2strong;
    public Text howgood;
    public Text howtoplaytext;
    public Image message;
    public GameObject messagepanel;
    public GameObject panelhowtoplay;
    public Text player1name;
    public Text player2name;
    public Text player1set;
    public Text player2set;
    public Text player1game;
    public Text player2game;
    public Text player1point;
    public Text player2point;
    public Text tmp;
    public Slider who;

    public GameObject c1;
    public GameObject c2;
    public GameObject c3;
    public GameObject c;
    public GameObject AudienceController;
    /// <summary>
    /// True once the receiver stands at its destination in time to swing; the hit animation cannot
    /// start without it.
    /// </summary>
    bool isReachedDestination = false;
    /// <summary>
    /// Chat personality drawn in Start: talkative speaks after every decided point, quite never
    /// speaks, and neither speaks 60% of the time.
    /// </summary>
    bool talkative,quite;
    public Button mainmenu;
    public GameObject ADS;
    private void Awake()
    {

    }
    public void joke()
    {
        ADS.gameObject.SetActive(true);
    }
    // Use this for initialization
    void Start()
    {

        // Net rushing is switched off at the start; every point reset switches it off again.
        Player1NetRushing.isOn = false;

        // Picks the online boost threshold from the saved "whichbet" index. Indices 0 and 1 draw
        // from 0–99, and higher indices raise the minimum up to 90. Because Random.Range with int
        // arguments excludes the maximum, index 7 gives 90–99, so a later draw of Random.Range(0,
        // 100) ≤ chance succeeds at least 91 times in 100. An index outside 0–7 leaves chance at
        // 0, which still succeeds when the draw is 0.
        if (PlayerPrefs.GetInt("whichbet") == 0)
        {
            chance = UnityEngine.Random.Range(0, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 1)
        {
            chance = UnityEngine.Random.Range(0, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 2)
        {
            chance = UnityEngine.Random.Range(20, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 3)
        {
            chance = UnityEngine.Random.Range(30, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 4)
        {
            chance = UnityEngine.Random.Range(60, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 5)
        {
            chance = UnityEngine.Random.Range(70, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 6)
        {
            chance = UnityEngine.Random.Range(80, 100);
        }
        else if (PlayerPrefs.GetInt("whichbet") == 7)
        {
            chance = UnityEngine.Random.Range(90, 100);
        }
        if (PlayerPrefs.GetInt("howtoplay")==1)
        {
            howtoplay = true;
        }
        else
        {
            howtoplay = false;
        }

        // The scene opens in attract mode; ready later switches to real play.
        isDemo = true;

        faultRemember = false;
        //get the game manager in the game
        didAdjustBall = true;
        source = GetComponent<AudioSource>();
        // The scene must hold an object named GameManager with that component, or this chained
        // call throws and the rest of Start is skipped.
        GAMEMANAGER = GameObject.Find("GameManager").GetComponent(typeof(GameManager)) as GameManager;
        // The second player of an online match sees the court from the other end: the camera's z
        // is mirrored and a matching rotation is applied.
        if (GAMEMANAGER.WhoIAm == 2 && GAMEMANAGER.isOnline)
        {


            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y, cm.transform.position.z * -1);
            cm.transform.rotation = Quaternion.Euler(new Vector3(157, -0.5f, 180));

        }

        // Hides children with these tags on the GameManager's character objects. The players are
        // cloned from those objects with Instantiate, which copies each child's active state, so
        // every copy inherits the hidden parts.
        foreach (Transform child in GAMEMANAGER.Player1CurrentCharacter.transform)
        {
            if (child.gameObject.tag == "Untagged" || child.gameObject.tag == "Eye"  )
            {
                child.gameObject.SetActive(false);
            }
        }
        foreach (Transform child in GAMEMANAGER.Player2CurrentCharacter.transform)
        {
            if (child.gameObject.tag == "Untagged" || child.gameObject.tag == "Eye" || child.gameObject.tag == "TatLeft" || child.gameObject.tag == "TatRight"|| child.gameObject.tag == "LeftHandThing")
            {
                child.gameObject.SetActive(false);
            }
        }
        // Activates one court variant and keeps it in c: types 0 and 1 (and anything lower) use
        // c1, 2 uses c2, and 3 uses c3. Any other value activates none and leaves c as assigned in
        // the Inspector.
        if (GAMEMANAGER.typeOfCourt <= 1)
        {
            c1.SetActive(true);
            c = c1;
        }
        if (GAMEMANAGER.typeOfCourt == 2)
        {
            c2.SetActive(true);
            c = c2;
        }
        if (GAMEMANAGER.typeOfCourt == 3)
        {
            c3.SetActive(true);
            c = c3;
        }
        talkative = false;
        quite = false;
        // A local z shadows the field of the same name. With z uniform in [0, 4.5], about a third
        // of matches are talkative (z ≤ 1.5), a third are quiet (z ≥ 3), and the rest are neither.
        float z = UnityEngine.Random.Range(0f, 4.5f);
        if (z <= 1.5f)
        {
            talkative = true;
        }
        if (z >= 3f)
        {
            quite = true;
        }

        // Maps stats of 0–100 to speeds of 2–17; for example a stat of 60 gives 2 + 0.6·15 = 11
        // units per second, and anything above 100 is capped at 17.
        Player2_Speed = 2f + Mathf.Min(1f, GAMEMANAGER.Player2_Speed / 100f) * 15f;
        Player1_Speed = 2f + Mathf.Min(1f, GAMEMANAGER.Player1_Speed / 100f) * 15f;
        // Clears both players' match statistics; serve launches, aces and speed records update
        // them later in this class.
        GAMEMANAGER.p1acecount = 0;
        GAMEMANAGER.p1breakpointcount = 0;
        GAMEMANAGER.p1breakpointsuccesscount = 0;
        GAMEMANAGER.p1fastestspeed = 0;
        GAMEMANAGER.p1firstservecount = 0;
        GAMEMANAGER.p1firstservesuccesscount = 0;
        GAMEMANAGER.p1pointwon = 0;

        GAMEMANAGER.p2acecount = 0;
        GAMEMANAGER.p2breakpointcount = 0;
        GAMEMANAGER.p2breakpointsuccesscount = 0;
        GAMEMANAGER.p2fastestspeed = 0;
        GAMEMANAGER.p2firstservecount = 0;
        GAMEMANAGER.p2firstservesuccesscount = 0;
        GAMEMANAGER.p2pointwon = 0;

        player1name.text = GAMEMANAGER.Player1_Name;
        player2name.text = GAMEMANAGER.Player2_Name;


        // Moves the GameManager's own character objects 100 units along x, away from the court
        // area used below (|x| under 4), while the clones play.
        GAMEMANAGER.Player1CurrentCharacter.GetComponent<CharacterController>().transform.position = Vector3.right * 100;
        GAMEMANAGER.Player2CurrentCharacter.GetComponent<CharacterController>().transform.position = Vector3.right * 100;


        p2speed.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player2_Speed / 100), 1, 1);
        p2goal.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100), 1, 1);
        p2strong.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player2_Strong / 100), 1, 1);
        // The field z is set to −1 here; the computer serve later overwrites it.
        this.z = -1;
        //Instantiate the players

        PLAYER1 = Instantiate(GAMEMANAGER.Player1CurrentCharacter, Vector3.zero, Quaternion.identity);
        PLAYER1.layer = 3;
        PLAYER2 = Instantiate(GAMEMANAGER.Player2CurrentCharacter, Vector3.zero, Quaternion.identity);
        PLAYER2.layer = 3;


    }

    // Update is called once per frame
    void Update()
    {
        energy.text= PlayerPrefs.GetInt("myenergy").ToString();
        if (GAMEMANAGER.Player1_Speed != GAMEMANAGER.Player1_Speed_TMP)
        {
            p1speed.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player1_Speed_TMP / 100), 1, 1);

        }
        if (GAMEMANAGER.Player1_Goal != GAMEMANAGER.Player1_Goal_TMP)
        {
            p1goal.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100), 1, 1);

        }
        if (GAMEMANAGER.Player1_Strong != GAMEMANAGER.Player1_Strong_TMP)
        {
            p1strong.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player1_Strong_TMP / 100), 1, 1);

        }
    }

    void Scale(Image tmp)
    {
        tmp.transform.localScale = new Vector3(tmp.transform.localScale.x, tmp.transform.localScale.y, tmp.transform.localScale.z);
    }
    public void runshowplayer2()
    {
        
        // Starts messagep2 by name, so it only works while that coroutine method keeps this exact
        // name.
        StartCoroutine("messagep2");
    }
    /// <summary>
    /// Shows player 2's chat bubble after a decided point, from player 2's side: it draws from the
    /// lose list when player 1 is winning and from the win list otherwise.
    /// </summary>
    IEnumerator messagep2()
    {
        if (quite)
        {
            yield break;
        }
        string[] winmessage = new string[] { "Ohhhhh", "perfect", "i am so good", "that was my real skill", "you are unlucky", "better next time", "sorry", "i am crazy", "you should play more", "i am very good", "my shot is unbelieveable", "it is unreturnable", "you need more level bro", "i am the champion", "i am the best", "your fault", "not my fault bro","don't give up","you are very chicken bro","you are too easy bro" };
        string[] losemessage = new string[] { "Hmnmmmmmmmmmm", "it was a nice shot", "it was close", "i am unlucky", "i will try next time", "it was bad", "why u so good bro", "i should play more", "you are good bro", "your shot is unbelievealbe bro", "my bad", "i need more level", "i am never the loser", "this is not easy bro", "it is my fault", "not my fault bro", "i never give up","not me for now","it was too hard bro","nothing is impossible bro" };
        // A player who is neither talkative nor quiet stays silent when Random.Range(0, 10), which
        // gives 0–9, exceeds 5; it speaks 6 times in 10.
        if (!talkative)
        {
            int a = UnityEngine.Random.Range(0, 10);
            if (a > 5)
            {
                yield break;
            }
        }
        // Waits 0.5–3 s before speaking, so the bubble does not appear with the cheer.
        float z = UnityEngine.Random.Range(0.5f, 3f);
        yield return new WaitForSeconds(z);
        Image msg = Instantiate(message, Vector3.zero, Quaternion.identity);
        msg.gameObject.transform.SetParent(canvas1.transform);
        if (persionisgonnatowin == 1)
        {
            // Casting Random.Range(0f, 19.99f) to int gives an index from 0 to 19, matching the
            // twenty entries.
            msg.gameObject.transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)UnityEngine.Random.Range(0f, 19.99f)];
        }
        else
        {
            msg.gameObject.transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)UnityEngine.Random.Range(0f, 19.99f)];
        }
        // Projects player 2's world position to screen pixels and places the bubble 140 px toward
        // the middle (left when the player is at positive x) and 50 px up; it is destroyed after
        // 2.5 s.
        Vector2 tmp = (Vector2)Camera.main.WorldToScreenPoint(PLAYER2.transform.position);
        if (PLAYER2.transform.position.x>0)
        {
            msg.transform.position = new Vector3(tmp.x - 140  , tmp.y + 50);
        }
        else
        {
            msg.transform.position = new Vector3(tmp.x + 140  , tmp.y + 50);
        }
       

        Destroy(msg.gameObject, 2.5f);
    }

    /// <summary>
    /// Physics-step state machine. Each step it may rebuild the point, run the in-hand bounce,
    /// mirror the ball off the floor, apply tutorial pauses, then check the outcome branches
    /// (missed ball, fault, net ball, out), each of which returns. Only after those does it run the
    /// serve or rally logic.
    /// </summary>
    void FixedUpdate()
    {
        // Everything stops while the score is shown or either player has reached the number of
        // games to win.
        if (GAMEMANAGER.displayscore2 || GAMEMANAGER.reachToWin == GAMEMANAGER.Player1NumberCurrentWonGames || GAMEMANAGER.reachToWin == GAMEMANAGER.Player2NumberCurrentWonGames)
        {
            return;
        }
        // Final tutorial step: one second after the last computer shot, the tutorial flag is
        // cleared and saved, and a normal point begins.
        if (howtoplay && phasehowtoplay == 10 && Time.time - thowtoplay>=1)
        {
            howtoplay = false;
            PlayerPrefs.SetInt("howtoplay", 0);
            GAMEMANAGER.NewPoint = true;
            panelhowtoplay.gameObject.SetActive(true);
            howtoplaytext.gameObject.SetActive(false);
        }
        // Point reset: wipes all per-point flags, re-creates both characters and the ball at the
        // serve layout, and re-arms every timer. It clears NewPoint, so it runs once per request.
        if (GAMEMANAGER.NewPoint)
        {
            increse = 0f;
            Player1NetRushing.isOn = false;
            timeOnline = UnityEngine.Random.Range(1, 7);
            messagepanel.gameObject.SetActive(false);
            INFO.gameObject.SetActive(false);


            // A fault replay skips this block, so speeds, boosts and score labels stay as they
            // were for the second serve.
            if (!faultRemember)
            {
                Player1_Speed = 2f + Mathf.Min(1f, GAMEMANAGER.Player1_Speed / 100f) * 15f;
                if (howtoplay)
                {
                    // In the tutorial the computer moves at a fixed 15 units per second, whatever
                    // its stat is.
                    Player2_Speed = 15f;

                }
                else
                {
                    Player2_Speed = 2f + Mathf.Min(1f, GAMEMANAGER.Player2_Speed / 100f) * 15f;

                }
                // Boosted stats fall back to their base values at every fresh point, so a boost
                // bought with Increase lasts one point (plus a replayed serve).
                GAMEMANAGER.Player1_Speed_TMP = GAMEMANAGER.Player1_Speed;
                GAMEMANAGER.Player1_Goal_TMP = GAMEMANAGER.Player1_Goal;
                GAMEMANAGER.Player1_Strong_TMP = GAMEMANAGER.Player1_Strong;

                p1speed.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player1_Speed_TMP / 100), 1, 1);
                p1goal.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100), 1, 1);
                p1strong.transform.localScale = new Vector3(Mathf.Min(1, GAMEMANAGER.Player1_Strong_TMP / 100), 1, 1);

                player1set.text = GAMEMANAGER.Player1CurrentWonSets.ToString();
                player2set.text = GAMEMANAGER.Player2CurrentWonSets.ToString();
                player1game.text = GAMEMANAGER.Player1NumberCurrentWonGames.ToString();
                player2game.text = GAMEMANAGER.Player2NumberCurrentWonGames.ToString();
                player1point.text = GAMEMANAGER.Player1CurrentPoint.ToString();
                player2point.text = GAMEMANAGER.Player2CurrentPoint.ToString();

            }
            if (player1point.text == "50")
            {
                player1point.text = "A";
            }
            if (player2point.text == "50")
            {
                player2point.text = "A";
            }


            audience = false;
            // Turns off every audience child, then turns back on only those named "audience".
            foreach (Transform child in AudienceController.transform)
            {
                child.gameObject.SetActive(false);
                if (child.name == "audience")
                {
                    child.gameObject.SetActive(true);
                }



            }

            // A y scale of 0 hides the speed board until a serve sets its timer.
            SpeedBoard.transform.localScale = new Vector3(1, 0, 1);

            // Destroy runs at the end of the frame, so the old objects still exist while the new
            // ones are created below.
            if (PLAYER1 != null)
            {
                Destroy(PLAYER1);
            }
            if (PLAYER2 != null)
            {
                Destroy(PLAYER2);
            }
            if (BALL != null)
            {
                Destroy(BALL);
            }
            PLAYER1 = Instantiate(GAMEMANAGER.Player1CurrentCharacter, Vector3.zero, Quaternion.identity);
            PLAYER1.layer = 3;
            PLAYER2 = Instantiate(GAMEMANAGER.Player2CurrentCharacter, Vector3.zero, Quaternion.identity);
            PLAYER2.layer = 3;
            Quaternion targetRotation = Quaternion.LookRotation(new Vector3(0, 0, -1));

            // Lerp with t = 1 returns the target rotation, so player 2 simply faces −z.
            PLAYER2.transform.rotation = Quaternion.Lerp(PLAYER2.transform.rotation, targetRotation, 1);

            BALL = Instantiate(GAMEMANAGER.Ball, Vector3.zero, Quaternion.identity);


            rb = BALL.GetComponent<Rigidbody>();
            computerNetRushing = false;
            // −1 disables the missed-ball check until the first shot sets a real time.
            PERFECTTIME = -1;
            ANIMATEDWON = true;
            didAdjustBall = true;
            ANIMATEDLOST = true;
            didCollideWithNet = false;
            case3 = false;
            time_detect_out_or_fail = -1f;
            OUT = false;
            gonnaToCollideWithNet = false;
            number_of_fail =0;
            // A replayed serve starts with one fault already counted.
            if (faultRemember)
            {   number_of_fail = 1;   }
            if (GAMEMANAGER.Player1Turn)
            {
                who.value = 1;
            }
            else
            {
                who.value = 0;
            }
            GAMEMANAGER.NewPoint = false;
            H1 = 0.9f;
            PERFECTTIME = -1;
            // Base time for the online computer's toss delay (timeOnline).
            TIMEATCLICK = Time.time;

            isReachedDestination = false;
            CLICKED = false;
            DONE = false;
            // Normal play and the attract mode use one of four layouts chosen by the server and
            // STANDINRIGHT. The ball is held kinematic at height 0.851 beside the server, and that
            // spot is saved in default_position. The tutorial always uses the first layout with
            // player 1 serving.
            if (isDemo || !howtoplay)
            {
                if (GAMEMANAGER.Player1Turn)
                {
                    if (GAMEMANAGER.STANDINRIGHT)
                    {
                        PLAYER1.transform.position = new Vector3(0.75f, 0, -12.16f);
                        PLAYER2.transform.position = new Vector3(-3.1f, 0, 12.5f);
                        PLAYER2.GetComponent<Animator>().SetBool("Idle", true);

                        BALL.transform.position = new Vector3(1, 0.851f, -11.435f);
                        default_position = BALL.transform.position;
                    }
                    else
                    {
                        PLAYER1.transform.position = new Vector3(-1f, 0, -12.16f);
                        PLAYER2.transform.position = new Vector3(3.1f, 0, 12.5f);
                        PLAYER2.GetComponent<Animator>().SetBool("Idle", true);

                        BALL.transform.position = new Vector3(-0.745f, 0.851f, -11.435f);
                        default_position = BALL.transform.position;
                    }

                    rb.isKinematic = true;
                }
                else
                {
                    if (GAMEMANAGER.STANDINRIGHT)
                    {
                        PLAYER1.transform.position = new Vector3(3.1f, 0, -12.5f);
                        PLAYER2.transform.position = new Vector3(-0.75f, 0, 12.16f);

                        BALL.transform.position = new Vector3(-1, 0.851f, 11.435f);

                        PLAYER1.GetComponent<Animator>().SetBool("Idle", true);
                        default_position = BALL.transform.position;
                    }
                    else
                    {
                        PLAYER1.transform.position = new Vector3(-3.1f, 0, -12.5f);
                        PLAYER2.transform.position = new Vector3(1, 0, 12.16f);

                        BALL.transform.position = new Vector3(0.745f, 0.851f, 11.435f);

                        PLAYER1.GetComponent<Animator>().SetBool("Idle", true);
                        default_position = BALL.transform.position;
                    }
                    rb.isKinematic = true;
                }
                // The server is the first hitter of the point.
                Player1HittingTurn = GAMEMANAGER.Player1Turn;
            }
            else
            {
                PLAYER1.transform.position = new Vector3(0.75f, 0, -12.16f);
                PLAYER2.transform.position = new Vector3(-3.1f, 0, 12.5f);
                PLAYER2.GetComponent<Animator>().SetBool("Idle", true);

                BALL.transform.position = new Vector3(1, 0.851f, -11.435f);
                default_position = BALL.transform.position;
                Player1HittingTurn = true;
            }
            

            // Arms the serve stage: the in-hand bounce restarts, both serve clicks are cleared and
            // the bounce count goes back to 0.
            atbeginingstage = true;
            timeatbeginingstage = Time.time;
            click_toss = false;
            click_swipe = false;
            FIRST_STAGE = true;
            toss_ended = false;
            FAILED = false;
            BEGIN_VELOCITY = Vector3.zero;
            count_begining_stages = 0;
            timetest = 0f;
            a1 = Vector3.zero;


            // Turns off physics contacts between these layer pairs (the characters are on layer
            // 3). The raycasts in the shot helpers pass explicit layer masks and are not governed
            // by this collision matrix.
            Physics.IgnoreLayerCollision(0, 9);
            Physics.IgnoreLayerCollision(0, 10);
            Physics.IgnoreLayerCollision(0, 11);
            Physics.IgnoreLayerCollision(0, 16);
            Physics.IgnoreLayerCollision(0, 12);


            Physics.IgnoreLayerCollision(0, 3);
            Physics.IgnoreLayerCollision(0, 15);
            Physics.IgnoreLayerCollision(10, 3);
            Physics.IgnoreLayerCollision(10, 15);
            Physics.IgnoreLayerCollision(11, 3);
            Physics.IgnoreLayerCollision(16, 3);

            Physics.IgnoreLayerCollision(11, 15);
            Physics.IgnoreLayerCollision(16, 15);
            Physics.IgnoreLayerCollision(9, 3);
            Physics.IgnoreLayerCollision(9, 15);
            Physics.IgnoreLayerCollision(12, 3);
            Physics.IgnoreLayerCollision(12, 15);

            Physics.IgnoreLayerCollision(13, 3);
            Physics.IgnoreLayerCollision(13, 15);
            Physics.IgnoreLayerCollision(14, 3);
            Physics.IgnoreLayerCollision(14, 15);
            Physics.IgnoreLayerCollision(13, 0);
            Physics.IgnoreLayerCollision(14, 0);

            t1 = Time.time;

            FAILED = false;
            // Attract mode: crowd audio instead of music, the server plays "Prepare", the other
            // player idles, and the camera motor gets its start point, look-at point and a 10 s
            // transition.
            if (isDemo)
            {
                audience = true;


                AudioManager.instance.MUSIC.Stop();
                AudioManager.instance.CROWD.Play();

                canvas2.SetActive(true);
                if (GAMEMANAGER.Player1Turn)
                {
                    PLAYER1.GetComponent<Animator>().Play("Prepare");
                    PLAYER2.GetComponent<Animator>().Play("Idle");
                }
                else
                {
                    PLAYER2.GetComponent<Animator>().Play("Prepare");
                    PLAYER1.GetComponent<Animator>().Play("Idle");

                }
                timeatbeginingstage = Time.time;
                cm.transform.position = new Vector3(0, 2, -21.7f);
                cm.transform.LookAt(Vector3.zero);
                cm.GetComponent<CameraMotor>().Begin = cm.transform.position;
                cm.GetComponent<CameraMotor>().lookAt = new Vector3(0f, 4f, 0.9f);
                cm.GetComponent<CameraMotor>().transition = 0f;
                cm.GetComponent<CameraMotor>().animationDuration = 10f;
                cm.GetComponent<CameraMotor>().Offset = new Vector3(0, 25.18f, -85.44f);

            }
        }

        // In-hand bounce for the attract mode and the score display. The ball is held for 0.637 s,
        // dropped at 3.5 units/s, sent back up by the floor mirror below, and frozen and snapped
        // back to default_position once it climbs to 0.851.
        if (isDemo || GAMEMANAGER.displayscore)
        {

            if (rb.isKinematic && Time.time - timeatbeginingstage >= 0.637f)
            {
                rb.isKinematic = false;
                rb.velocity = new Vector3(0, -3.5f, 0);
               
            }
            else if (!rb.isKinematic)
            {
                Vector3 t = BALL.transform.position;
                if (t.y >= 0.851f)
                {
                    rb.isKinematic = true;
                    BALL.transform.position = default_position;
                    Vector3 ballposition = BALL.transform.position;
                    ballposition.y = 0.851f;
                    BALL.transform.position = ballposition;
                    timeatbeginingstage = Time.time;
              
                }
            }

        }
        // Drops a 0.5 s shadow marker at Target 0.05 s after the ball lands. It skips net shots,
        // and the tag check stops a second marker while one exists.
        if (Time.time >= timeToCollide + 0.05f && !gonnaToCollideWithNet && hitted && GameObject.FindGameObjectWithTag("Shade") == null)
        { hitted = false;
            GameObject tmp = Instantiate(Shade, new Vector3(Target.x, 0.02f, Target.z), Quaternion.Euler(Vector3.up));
            Destroy(tmp, 0.5f);
        }
        if (BALL == null)return;
        Vector3 t2 = BALL.transform.position;
        // Floor bounce: below y = 0 the vertical speed is reversed and scaled by 0.75 (−8 becomes
        // +6) and the height is mirrored above the floor. The predictions use the same 0.75 factor
        // through yCollision *= −0.75.
        if (t2.y <= 0)
        {
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * -1f  * 0.75f, rb.velocity.z);
            BALL.transform.position = new Vector3(BALL.transform.position.x, BALL.transform.position.y * -1f, BALL.transform.position.z);
        }
        // Attract mode and score display go no further than the bounce.
        if (isDemo || GAMEMANAGER.displayscore)
        {

            return;
        }


        // Tutorial pause before the first return: the hint shows and both animators freeze. The
        // ball's velocity is saved in Target and the ball is made kinematic; the touch that
        // resumes the tutorial restores the velocity.
        if (howtoplay && phasehowtoplay == 4 && Time.time >= thowtoplay)
        {
            howtoplaytext.gameObject.SetActive(true);
            howtoplayimage2.gameObject.SetActive(true);
            howtoplayimage.gameObject.SetActive(true);
            howtoplayimage2.transform.rotation =Quaternion.Euler(new Vector3(-5f, 0, 75));
            howtoplayimage2.transform.position = new Vector3(howtoplayimage2.transform.position.x+30, howtoplayimage2.transform.position.y, howtoplayimage2.transform.position.z);
            howtoplayimage.GetComponent<imagemoving>().type = 5;
            howtoplaytext.text = "Type 1 of return: SWIPE FORWARD THE DIRECTION TO HIT THE BALL";
            phasehowtoplay = 5;
            thowtoplay = Time.time;


            PLAYER1.GetComponent<Animator>().speed = 0;
            PLAYER2.GetComponent<Animator>().speed = 0;
            Target = rb.velocity;
            rb.isKinematic = true;
        }
        // Tutorial pause before the second return, set up the same way with the backward-swipe
        // hint.
        if (howtoplay && phasehowtoplay == 7 && Time.time >= thowtoplay)
        {
            howtoplaytext.gameObject.SetActive(true);
            howtoplayimage2.gameObject.SetActive(true);
            howtoplayimage.gameObject.SetActive(true);
            howtoplayimage2.transform.rotation = Quaternion.Euler(new Vector3(-5f, 0, 250));
            howtoplayimage.transform.position = new Vector3(howtoplayimage.transform.position.x , howtoplayimage.transform.position.y+70, howtoplayimage.transform.position.z);
            howtoplayimage.GetComponent<imagemoving>().y = -1;

            howtoplayimage.GetComponent<imagemoving>().type = 6;
            howtoplayimage.GetComponent<imagemoving>().origin = howtoplayimage.transform.position;


            howtoplaytext.text = "Type 2 of return: SWIPE BACKWARD THE DIRECTION TO HIT THE BALL";
            phasehowtoplay = 8;
            thowtoplay = Time.time;
            PLAYER1.GetComponent<Animator>().speed = 0;
            PLAYER2.GetComponent<Animator>().speed = 0;
            Target = rb.velocity;
            rb.isKinematic = true;
        }


        // Missed ball: 0.3334 s after PERFECTTIME (0.1667 s after the ball reached the contact
        // point) no hit animation has started. This check is skipped for outs, net shots, faults
        // and the serve stage, and the side that should have hit loses.
        if (!OUT && !gonnaToCollideWithNet && !FAILED && Time.time >= PERFECTTIME + 0.3334f && !DIDANIMATED && PERFECTTIME != -1 && !FIRST_STAGE)
        {
            // In the tutorial a miss is ignored until its last phase.
            if (!howtoplay || howtoplay && phasehowtoplay == 10)
            {
                if (ANIMATEDWON)
                {
                    audience = true;
                    // Player1HittingTurn still names the player who missed, so the other one wins.
                    if (Player1HittingTurn)
                    {
                        persionisgonnatowin = 2;
                    }
                    else
                    {
                        persionisgonnatowin = 1;
                    }
                    AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                       // Online, each decided point offers player 1 the four chat buttons and may
                       // show player 2's bubble.
                       if (GAMEMANAGER.isOnline)
                    {
                        showmessagebutton();
                    }
                    if (GAMEMANAGER.isOnline)
                    {
                        runshowplayer2();
                    }
                    if (Player1HittingTurn)
                    {
                        howgood.gameObject.SetActive(true);
                        howgood.text = "LATE";

                        howgood.color = Color.black;
                        // The grade text is cloned at its own place, parented to canvas1 and
                        // destroyed after 0.75 s; the template is hidden again at once.
                        Text myview = Instantiate<Text>(howgood, howgood.transform.position, howgood.transform.rotation);
                        Destroy(myview.gameObject, 0.75f);
                        myview.transform.SetParent(canvas1.transform);
                        howgood.gameObject.SetActive(false);
                        // A serve nobody returned counts as an ace for the server.
                        if (isServe)
                        {
                            GAMEMANAGER.p2acecount++;
                        }
                        // Random.Range(0, 10) gives 0–9, so the winner plays "Fun" or "Fun2" with
                        // equal odds.
                        if (UnityEngine.Random.Range(0, 10) >= 5)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Fun");
                        }
                        else
                        {
                            PLAYER2.GetComponent<Animator>().Play("Fun2");

                        }
                        PLAYER1.GetComponent<Animator>().Play("Idle");
                        PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                        // Two independent draws: "Angry2" half the time, "Angry" a quarter, and
                        // nothing extra otherwise.
                        if (UnityEngine.Random.Range(0, 10) >= 5)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Angry2");
                        }
                        else if (UnityEngine.Random.Range(0, 10) >= 5)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Angry");
                        }
                        PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);

                    }
                    else
                    {
                        if (isServe)
                        {
                            GAMEMANAGER.p1acecount++;
                        }
                        if (UnityEngine.Random.Range(0, 10) >= 5)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Fun");
                        }
                        else
                        {
                            PLAYER1.GetComponent<Animator>().Play("Fun2");

                        }
                        PLAYER2.GetComponent<Animator>().Play("Idle");
                        PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                        // With a threshold of 7 the loser plays "Angry2" 30% of the time, "Angry"
                        // 21% (0.7 × 0.3), and nothing extra 49%.
                        if (UnityEngine.Random.Range(0, 10) >= 7)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Angry2");
                        }
                        else if (UnityEngine.Random.Range(0, 10) >= 7)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Angry");
                        }
                        PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);

                    }
                    ANIMATEDWON = false;
                }



                // Two seconds after the ideal hit time the point is awarded, which stops the rally
                // logic; returning every step keeps the rally branches idle until then.
                if (Time.time >= PERFECTTIME + 2f)
                {
                    faultRemember = false;
                    if (Player1HittingTurn)
                    {
                        GAMEMANAGER.WhoWinLastPoint = 2;
                    }
                    else
                    {
                        GAMEMANAGER.WhoWinLastPoint = 1;
                    }
                }
                return;
            }
        }

        // Two seconds after a fault: a second fault gives the point to the receiver; a first fault
        // requests a reset with faultRemember set, so the serve is replayed.
        if (FAILED && Time.time >= time_detect_out_or_fail + 2f && time_detect_out_or_fail != -1f)
        {
            if (number_of_fail >= 2)
            {
                faultRemember = false;
                if (GAMEMANAGER.Player1Turn)
                {
                    GAMEMANAGER.WhoWinLastPoint = 2;

                }
                else
                {
                    GAMEMANAGER.WhoWinLastPoint = 1;

                }
            }
            else
            {
                GAMEMANAGER.NewPoint = true;
                faultRemember = true;
            }
            return;

        }

        // Net ball in a rally: both characters turn toward the net, the receiver celebrates once,
        // and 2 s later the receiver, named by Player1HittingTurn after the flip at launch, wins.
        if (gonnaToCollideWithNet && didCollideWithNet && !FAILED)
        {
            PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
            if (Time.time >= timeDidCollideWithNet && ANIMATEDWON)
            {
                audience = true;
                AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);

                if (Player1HittingTurn)
                {
                    persionisgonnatowin = 1;
                }
                else
                {
                    persionisgonnatowin = 2;
                }
                if (GAMEMANAGER.isOnline)
                {
                    showmessagebutton();
                }
                if (GAMEMANAGER.isOnline)
                {
                    runshowplayer2();
                }
                if (Player1HittingTurn)
                {

                    if (UnityEngine.Random.Range(0, 10) >= 5)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Fun");
                    }
                    else
                    {
                        PLAYER1.GetComponent<Animator>().Play("Fun2");

                    }
                    PLAYER2.GetComponent<Animator>().Play("Idle");
                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                    if (UnityEngine.Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Angry2");
                    }
                    else if (UnityEngine.Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Angry");
                    }
                    PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                    
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Fun");
                    }
                    else
                    {
                        PLAYER2.GetComponent<Animator>().Play("Fun2");

                    }
                    PLAYER1.GetComponent<Animator>().Play("Idle");
                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                    if (UnityEngine.Random.Range(0, 10) >= 7)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Angry2");
                    }
                    else if (UnityEngine.Random.Range(0, 10) >= 7)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Angry");
                    }
                    PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
                  
                }
                ANIMATEDWON = false;

            }
            if (Time.time >= timeDidCollideWithNet + 2f)
            {
                faultRemember = false;
                if (Player1HittingTurn)
                {
                    GAMEMANAGER.WhoWinLastPoint = 1;
                }
                else
                {
                    GAMEMANAGER.WhoWinLastPoint = 2;
                }
            }

            return;
        }
        // Out ball, checked from 0.1667 s after the ideal hit time onward.
        if (OUT && Time.time >= PERFECTTIME + 0.1667f)
        {
            if (FAILED)
            {
                // The INFO panel doubles as a guard: the fault is counted and announced only on
                // the step where the panel is still hidden.
                if (!INFO.gameObject.activeInHierarchy)
                {
                    time_detect_out_or_fail = Time.time;
                    number_of_fail++;
                    if (number_of_fail == 2)
                    {
                        audience = true;

                        if (GAMEMANAGER.Player1Turn)
                        {
                            persionisgonnatowin = 2;
                        }
                        else
                        {
                            persionisgonnatowin = 1;
                        }
                        AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                        if (GAMEMANAGER.isOnline)
                        {
                            showmessagebutton();
                        }
                        if (GAMEMANAGER.isOnline)
                        {
                            runshowplayer2();
                        }
                        fault_text.text = "Double Fault";
                    }
                    else
                    {
                        AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.Out);
                        fault_text.text = "Fault";
                    }
                    INFO.gameObject.SetActive(true);
                }
                return;
            }

            else
            {

                // A rally shot that lands out: the winner chosen by the shot helper celebrates
                // once, and after 2 s persionisgonnatowin becomes the point result.
                if (ANIMATEDWON)
                {
                    PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                    PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
                    audience = true;
                    AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                    if (GAMEMANAGER.isOnline)
                    {
                        showmessagebutton();
                    }
                    if (GAMEMANAGER.isOnline)
                    {
                        runshowplayer2();
                    }

                    if (persionisgonnatowin == 1)
                    {
                        PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                        PLAYER1.GetComponent<Animator>().Play("Fun");
                        if (UnityEngine.Random.Range(0, 10) >= 7)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Angry2");
                        }
                        else if (UnityEngine.Random.Range(0, 10) >= 7)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Angry");
                        }

                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 10) >= 7)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Angry2");
                        }
                        else if (UnityEngine.Random.Range(0, 10) >= 7)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Angry");
                        }
                        PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                        PLAYER2.GetComponent<Animator>().Play("Fun");

                    }
                    

                    ANIMATEDWON = false;
                }
                if (Time.time >= PERFECTTIME + 2f)
                {
                    faultRemember = false;
                    GAMEMANAGER.WhoWinLastPoint = persionisgonnatowin;
                }
                return;
            }

        }
        // The rally logic runs only while WhoWinLastPoint is 3; every outcome branch above ends a
        // point by writing 1 or 2 there.
        if (GAMEMANAGER.WhoWinLastPoint == 3)
        {
            //first stage, second stage,Serve: Player 1 turn ( toss,serve the ball)
            if (FIRST_STAGE)
            {
                if (atbeginingstage)
                {
                    // Same in-hand bounce as the attract mode, except that it counts each
                    // completed bounce.
                    if (rb.isKinematic && Time.time - timeatbeginingstage >= 0.637f)
                    {
                        rb.isKinematic = false;
                        rb.velocity = new Vector3(0, -3.5f, 0);

                    }
                    else if (!rb.isKinematic)
                    {

                        if (BALL.transform.position.y >= 0.851f)
                        {
                            count_begining_stages++;

                            rb.isKinematic = true;
                            BALL.transform.position = default_position;
                            Vector3 ballposition = BALL.transform.position;
                            ballposition.y = 0.851f;
                            BALL.transform.position = ballposition;
                            timeatbeginingstage = Time.time;
                            
                        }
                    }
                }
                // Computer serve, outside the tutorial.
                if (!howtoplay && !GAMEMANAGER.Player1Turn)
                {
                    // Offline the toss comes after the third bounce; online it comes timeOnline
                    // seconds after the reset.
                    if (!GAMEMANAGER.isOnline && count_begining_stages == 3 || GAMEMANAGER.isOnline && Time.time - TIMEATCLICK >= timeOnline)
                    {
                        if (!click_toss)
                        {
                            atbeginingstage = false;
                            click_toss = true;
                            
                            PLAYER2.GetComponent<Animator>().SetBool("Click", true);
                            rb.isKinematic = false;
                            BALL.transform.position = default_position;
                            rb.velocity = Vector3.zero;
                            // An upward impulse of 5.9 tosses the ball. PERFECTTIME is set 0.6042
                            // s later (0.8122 − 0.208).
                            rb.AddForce(new Vector3(0, 5.9f, 0), ForceMode.Impulse);

                            PERFECTTIME = Time.time + 0.8122f-0.208f;
                            float t = 0;


                            // The computer's input time equals the ideal time, so its serve is
                            // always timed perfectly.
                            TIMEATCLICK = PERFECTTIME + t;
                            isReachedDestination = true;


                        }
                    }

                    // The serve animation starts at the input time; the ball leaves 0.208 s later.
                    if (Time.time >= TIMEATCLICK && !CLICKED && click_toss)
                    {
                        CLICKED = true;
                        PLAYER2.GetComponent<Animator>().SetBool("Serve", true);
                        AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.serve);


                    }


                    // Launches the computer serve once and ends the serve stage.
                    if (Time.time >= TIMEATCLICK + 0.208f && !DONE && click_toss)
                    {
                       
                        timeAtClick.text = TIMEATCLICK.ToString();
                        perfectTime.text = PERFECTTIME.ToString();
                        DONE = true;
                        FIRST_STAGE = false;
                     
                        PLAYER2.GetComponent<Animator>().SetBool("Idle", true);
                        TIME_TRAVEL = 1;

                        // COMPUTER2SERVE picks Target and the OUT, net and FAILED flags before the
                        // velocity is built.
                        COMPUTER2SERVE();
                        isServe = true;
                        hitted = true;

                        SpeedBoard.GetComponent<SpeedBoard>().time = Time.time + 0.25f;
                        // Counts a first serve, or adjusts the first-serve tally when this is the
                        // replayed second serve.
                        if (number_of_fail == 0)
                        {
                            GAMEMANAGER.p2firstservecount++;
                        }
                        else
                        {
                            GAMEMANAGER.p2firstservesuccesscount--;
                        }

                        // BONUSTIME is set to 0.75 here, so TIME_TRAVEL becomes 1 − 0.75 = 0.25
                        // and the floor below raises it to 0.3 s.
                        BONUSTIME =0.75f;



                        TIME_TRAVEL -= BONUSTIME;

                        if (TIME_TRAVEL < 0.3f)
                        {
                            TIME_TRAVEL = 0.3f;
                        }
                        rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);

                        // Speed display: the velocity magnitude times 2.25, rounded to two
                        // decimals and labelled mph; for example 20 units/s shows "45 mph".
                        SpeedText.text = Math.Round(rb.velocity.magnitude * 2.25f, 2).ToString() + " mph";



                        // Only serves that are neither out nor into the net can set a
                        // fastest-serve record.
                        if (!OUT && !gonnaToCollideWithNet)
                        {
                            if ((rb.velocity.magnitude * 2.25f) > GAMEMANAGER.p2fastestspeed)
                            {
                                GAMEMANAGER.p2fastestspeed = (float)Math.Round(rb.velocity.magnitude * 2.25f, 2);
                            }

                        }

                        // Vertical speed just after the bounce: the landing speed v_y − g·T,
                        // reversed and damped by 0.75. For example v_y = −3.15 and T = 0.5 give a
                        // landing speed of −8.05 and a rebound of 6.04.
                        yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
                        yCollision *= -0.75f;
                        // Solves yCollision·t − g·t²/2 = H1 for the earlier root, the first time
                        // the rebound rises to H1. With yCollision 6 and H1 0.9: a = √(36 − 17.66)
                        // ≈ 4.28 and t = (−6 + 4.28)/−9.81 ≈ 0.175 s.
                        float a  = yCollision * yCollision - H1 * 9.81f * 2;
                        a = Mathf.Sqrt(a);
                        float timepass = (-yCollision + a) / -9.81f;
                        float newH = H1;
                        // After the bounce the horizontal travel is also damped by 0.75 to place
                        // the contact point.
                        float destinationx = rb.velocity.x * timepass *0.75f;
                        float destinationy = rb.velocity.z * timepass* 0.75f;
                        DESTINATION = new Vector3(Target.x+ destinationx, newH, Target.z + destinationy);
                        


                        // The ball reaches DESTINATION at now + TIME_TRAVEL + timepass;
                        // PERFECTTIME sits 0.1667 s before that.
                        PERFECTTIME = Time.time + TIME_TRAVEL + timepass - 0.1667f;
                        z = PERFECTTIME + 0.1667f;

                        timeToCollide = Time.time + TIME_TRAVEL;
                        // Reach test: if walking to the offset contact point (realtarget) takes
                        // longer than the time left until the ball arrives there, the contact
                        // point is moved to player 1's own depth instead.
                        if (Vector3.Distance(PLAYER1.transform.position, realtarget(PLAYER1.transform.position, DESTINATION,1)) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f)
                        {
                            // Time after the bounce for the ball to cover the gap between Target's
                            // depth and the player's depth, using |z| of both.
                            float test = Mathf.Abs(PLAYER1.transform.position.z) - Mathf.Abs(Target.z);
                            float timepass2 = test/ Mathf.Abs(rb.velocity.z);
                            float time3 = yCollision / 9.81f;
                            Vector3 target3;
                            // Both branches give the rebound height yCollision·t − g·t²/2; the
                            // second one computes it as the rise to the apex at time3 followed by
                            // the fall. The extra 0.07 is the same lift used for Target.y.
                            if (time3 > timepass2)
                            {
                                float myx =Target.x + rb.velocity.x * timepass2 * 0.75f;
                                float myy =yCollision*timepass2 - timepass2* timepass2*9.81f / 2+0.07f;
                                float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                                target3 = new Vector3(myx, myy, myz);
                            }
                            else
                            {
                                float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                                float myy =yCollision*time3 - time3*time3*9.81f / 2 + 0.07f - (timepass2 - time3)* (timepass2 - time3) * 9.81f / 2;
                                float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                                target3 = new Vector3(myx, myy , myz);
                            }

                            DESTINATION = target3;
                            PERFECTTIME = Time.time + timepass2 - 0.1667f + TIME_TRAVEL;
                        }




                        // Time for the ball to reach the net plane (z = 0) from its current z.
                        float maxTime2 = Mathf.Abs(BALL.transform.position.z / rb.velocity.z);
                        gonnaToCollideWithNet = false;

                        if (gonnaToCollideWithNet)
                        {
                            while (true)
                            {
                                timepass = rb.velocity.y / 9.81f;
                                if (timepass < 0 || timepass >= maxTime2)
                                {
                                    newH = BALL.transform.position.y + rb.velocity.y * maxTime2 - 9.81f * maxTime2 * maxTime2 * 0.5f;
                                }
                                else
                                {
                                    newH = BALL.transform.position.y + rb.velocity.y * timepass - 9.81f * timepass * timepass * 0.5f - (maxTime2 - timepass) * (maxTime2 - timepass) * 9.81f * 0.5f;
                                }
                                if (newH - 0.9 >= 0)
                                {
                                    if (timepass > 0)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
                                    }
                                    else
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                    }
                                    if (rb.velocity.y < 0.1f)
                                    {
                                        if (rb.velocity.y >= 0f)
                                        {
                                            rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Raises the arc until its height at the net plane is above 1.18: a
                            // rising vertical speed is multiplied by 1.2, a falling one by 0.8,
                            // and a small fall between −0.5 and 0 jumps to +0.5. For example, a
                            // ball at y 2.5 and z −12 with v_y −2 and v_z 20 reaches the net in
                            // 0.6 s at about −0.47, so v_y becomes −1.6 and the height is
                            // recomputed. The landing is corrected later by the net-plane
                            // adjustment.
                            while (true)
                            {
                                timepass = rb.velocity.y / 9.81f;
                                // Both branches equal y + v_y·t − g·t²/2 at the net time; the
                                // split only separates the rise to the apex from the fall.
                                if (timepass < 0 || timepass >= maxTime2)
                                {
                                    newH = BALL.transform.position.y + rb.velocity.y * maxTime2 - 9.81f * maxTime2 * maxTime2 * 0.5f;
                                }
                                else
                                {
                                    newH = BALL.transform.position.y + rb.velocity.y * timepass - 9.81f * timepass * timepass * 0.5f - (maxTime2 - timepass) * (maxTime2 - timepass) * 9.81f * 0.5f;
                                }
                                if (newH - 1.18 <= 0)
                                {
                                    if (timepass > 0)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 1.2f, rb.velocity.z);
                                    }
                                    else
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f, rb.velocity.z);
                                    }
                                    if (rb.velocity.y > -0.5f)
                                    {
                                        if (rb.velocity.y < 0)
                                        {
                                            rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);

                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }





                        // Resets the swipe extremes to the "no sample" marker for the receiver's
                        // swing.
                        mx = -10;
                        my = -10;
                        
                        isReachedDestination = false;
                        // Player 1 is now the receiver, which routes FixedUpdate into the
                        // player-1-receiving branch.
                        Player1HittingTurn = true;
                        didAdjustBall = false;
                        // Player 1 stands behind and beside the contact point, with the same
                        // offsets as realtarget for player 1; player 2 recovers to the middle of
                        // its baseline at z 12.
                        if (PLAYER1.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                        {
                            PLAYER1DESTINATION = DESTINATION - new Vector3(0.85f, 0f, 0.85f);
                            PLAYER1DESTINATION.y = PLAYER1.transform.position.y;
                            PLAYER2DESTINATION = new Vector3(0, PLAYER2.transform.position.y, 12f);

                        }
                        else
                        {
                            PLAYER1DESTINATION = DESTINATION + new Vector3(0.9f, 0f, -0.8f);
                            PLAYER1DESTINATION.y = PLAYER1.transform.position.y;
                            PLAYER2DESTINATION = new Vector3(0, PLAYER2.transform.position.y, 12f);
                        }

                        // Editor-only debug rays marking the contact point.
                        Debug.DrawRay(new Vector3(DESTINATION.x, -H1, DESTINATION.z), new Vector3(0, 10, 0) * 10, Color.blue, 1.5f);
                        Debug.DrawRay(new Vector3(DESTINATION.x, H1, DESTINATION.z), new Vector3(0, 10, 0) * 10, Color.green, 0.5f);
                        PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);

                        PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);




                        // Marks a contact point that cannot be reached, so the player lunges with
                        // "return123" near the ideal time.
                        if (Vector3.Distance(PLAYER1DESTINATION, PLAYER1.transform.position) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f)
                        {
                            cant = true;
                        }
                        else
                        {
                            cant = false;
                        }

                        // DESTINATION keeps only its ground position from here on; its height went
                        // into H1 and the offsets above.
                        DESTINATION.y = 0;
                        HAVECLICKEDINNEWPHASE = false;
                        DIDANIMATED = false;
                        DONE = false;



                    }
                }
                else if (howtoplay || GAMEMANAGER.Player1Turn)
                {
                    // Human toss: the first click at least 0.3 s after the last toss click throws
                    // the ball up.
                    if (Input.GetMouseButtonDown(0) && !click_toss && Time.time - t1 >= 0.3)
                    {
                        // Clicks with x ≤ 320 and y ≥ 400 screen pixels are ignored and end the
                        // step, so that screen area cannot start a toss.
                        if (Input.mousePosition.x <= 320f)
                            if (Input.mousePosition.y >= 400f)
                                return;
                        atbeginingstage = false;
                        click_toss = true;
                        t1 = Time.time;
                        rb.isKinematic = false;
                        rb.velocity = Vector3.zero;
                        BALL.transform.position = default_position;
                        rb.AddForce(new Vector3(0, 5.9f, 0), ForceMode.Impulse);

                        // PERFECTTIME for the swipe is 0.602 s after the toss (0.852 − 0.25).
                        PERFECTTIME = Time.time + 0.852f-0.25f;

                        PLAYER1.GetComponent<Animator>().SetBool("Click", true);
                        if (howtoplay)
                        {
                            howtoplaytext.gameObject.SetActive(false);
                            howtoplayimage.gameObject.SetActive(false);

                        }
                        // Ends the step so the toss click cannot also count as the swipe.
                        return;
                    }
                    if (howtoplay)
                    {
                        // Tutorial: 0.6 s after the toss the ball freezes, its velocity is saved
                        // in Target, and the swipe hint for phase 2 appears.
                        if (click_toss && Time.time - t1 >= 0.6 && phasehowtoplay == 1)
                        {
                            phasehowtoplay = 2;
                            howtoplaytext.gameObject.SetActive(true);
                            howtoplayimage2.gameObject.SetActive(true);
                            howtoplayimage.gameObject.SetActive(true);
                            howtoplayimage.GetComponent<imagemoving>().w = -150;
                            howtoplayimage.GetComponent<imagemoving>().h = 150;
                            howtoplayimage.GetComponent<imagemoving>().type = 4;
                            howtoplaytext.text = "Step2 of Serve: SWIPE THE DIRECTION TO HIT THE BALL";


                            PLAYER1.GetComponent<Animator>().speed = 0;
                            PLAYER2.GetComponent<Animator>().speed = 0;
                            Target = rb.velocity;
                            rb.isKinematic = true;
                        }
                    }
                    // The toss touch must be lifted before a fresh touch can start the serve
                    // swipe.
                    if (Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Ended && click_toss)
                        {
                            toss_ended = true;

                        }
                    }



                    if (click_toss && toss_ended && Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began && !click_swipe)
                        {
                            
                            // A new touch starts the swipe no sooner than 0.2 s after the toss, or
                            // 1 s in the tutorial.
                            if ((!howtoplay && Time.time - t1 >= 0.2f) || (howtoplay && Time.time - t1 >= 1))
                            {
                                if (howtoplay)
                                {
                                    if (phasehowtoplay == 2)
                                    {
                                        howtoplaytext.gameObject.SetActive(false);
                                        howtoplayimage2.gameObject.SetActive(false);
                                        howtoplayimage.gameObject.SetActive(false);

                                        // Tutorial resume: the pause began 0.6 s after the toss,
                                        // so PERFECTTIME is rebased on the current time (now − 0.6
                                        // + 0.825 − 0.25) and the saved velocity is restored.
                                        PERFECTTIME = Time.time - 0.6f + 0.825f - 0.25f;
                                        phasehowtoplay = 3;
                                        PLAYER1.GetComponent<Animator>().speed = 1;
                                        PLAYER2.GetComponent<Animator>().speed = 1;
                                        rb.isKinematic = false;
                                        rb.velocity = Target;
                                    }

                                }
                                PLAYER1.GetComponent<Animator>().SetBool("Serve", true);
                                AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.serve);

                                click_swipe = true;

                                TIMEATCLICK = Time.time;
                                swipe_beginingpoint = Input.GetTouch(0).position;

                                mx = -10;
                                my = -10;
                            }


                        }
                    }

                    // For 0.25 s after the swipe starts, every moved, held or lifted touch updates
                    // the extremes of the normalized swipe direction.
                    if (click_toss && click_swipe && Time.time - TIMEATCLICK <= 0.25f && Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
                        {
                            swipe_endingpoint = Input.GetTouch(0).position;
                            Vector2 tmp = swipe_endingpoint - swipe_beginingpoint;
                            tmp = tmp.normalized;
                            if (mx == -10)
                            {
                                mx = tmp.x;
                                mix = tmp.x;
                            }
                            else
                            {
                                mx = Mathf.Max(mx, tmp.x);
                                mix = Mathf.Min(mix, tmp.x);
                            }
                            if (my == -10)
                            {
                                my = tmp.y;
                                miy = tmp.y;
                            }
                            else
                            {
                                my = Mathf.Max(my, tmp.y);
                                miy = Mathf.Min(miy, tmp.y);
                            }



                        }
                    }



                    // Launches 0.25 s after the swipe starts. A ball still at or above 1.5 is hit
                    // (both height branches do the same); a lower ball is a fault and no serve is
                    // launched.
                    if (click_toss && click_swipe && Time.time - TIMEATCLICK >= 0.25f && !FAILED)
                    {
                        if (BALL.transform.position.y >= 2.4f)
                        {
                            FIRST_STAGE = false;
                        }
                        else if (BALL.transform.position.y >= 1.5f)
                        {
                            FIRST_STAGE = false;
                        }
                        else
                        {

                            // A toss let fall below 1.5 counts as a fault and shows the INFO panel
                            // straight away; the fault-resolution branch acts 2 s later.
                            FAILED = true;
                            time_detect_out_or_fail = Time.time;
                            number_of_fail++;
                            if (number_of_fail >= 2)
                            {

                                audience = true;

                                AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                                fault_text.text = "Double Fault";
                            }
                            else
                            {
                                fault_text.text = "Fault";
                            }
                            INFO.gameObject.SetActive(true);
                        }

                        if (!FIRST_STAGE)
                        {

                            timeAtClick.text = TIMEATCLICK.ToString();

                            perfectTime.text = PERFECTTIME.ToString();
                            deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString();

                            PLAYER1.GetComponent<Animator>().SetBool("First_Stage", false);

                      
                            // PLAYER1SERVE grades the timing, picks Target and may mark the serve
                            // as out or into the net (FAILED).
                            PLAYER1SERVE();
                            isServe = true;
                            SpeedBoard.GetComponent<SpeedBoard>().time = Time.time+0.25f;

                            if (number_of_fail == 0)
                            {
                                GAMEMANAGER.p1firstservecount++;
                            }
                            else
                            {
                                GAMEMANAGER.p1firstservesuccesscount--;
                            }
                            // Serve flight time: distance/25 with a floor of 0.35, minus
                            // BONUSTIME, then a floor of 0.17. For example 17.5 units gives 0.7 s,
                            // and a PERFECT bonus of 0.5 cuts it to 0.2 s.
                            UpT();
                            if (TIME_TRAVEL < 0.35f)
                            {
                                TIME_TRAVEL = 0.35f;
                            }

                            TIME_TRAVEL -= BONUSTIME;
                            TIME_TRAVEL = Mathf.Max(TIME_TRAVEL, 0.17f);

                            hitted = true;
                            rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);
                            SpeedText.text = Math.Round(rb.velocity.magnitude * 2.25f, 2).ToString() + " mph";



                            if (!OUT && !gonnaToCollideWithNet)
                            {

                                if ((rb.velocity.magnitude *2.25f) > GAMEMANAGER.p1fastestspeed)
                                {
                                    GAMEMANAGER.p1fastestspeed = (float)Math.Round(rb.velocity.magnitude * 2.25f, 2);
                                }

                            }

                            //fly from mat to destination!
                            yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
                            yCollision *= -0.75f;
                           
                            // H1 is the rebound height 0.17 s after the bounce. 0.14175451 is
                            // g·0.17²/2, and the second branch reaches the same value by splitting
                            // at the apex.
                            float timepass1 = yCollision / 9.81f;
                            if (timepass1 > 0.17f)
                            {
                                H1 = yCollision* 0.17f - 0.14175451f;
                            }
                            else
                            {
                                H1 = timepass1 * yCollision - timepass1 * timepass1 * 0.5f * 9.81f;
                                H1 -= (0.17f - timepass1)* (0.17f - timepass1) * 0.5f * 9.81f;
                            }


                            // Contact is placed 0.17 s after the bounce, with the horizontal
                            // velocity damped by 0.75, and PERFECTTIME sits 0.1667 s before that.
                            timepass1 = 0.17f;
                            float newH = H1;
                            float destinationx = rb.velocity.x * timepass1;
                            float destinationy = rb.velocity.z * timepass1;

                                destinationx *= 0.75f;
                                destinationy *= 0.75f;
                         
                            DESTINATION = new Vector3(Target.x + destinationx, newH, Target.z + destinationy);

                            PERFECTTIME = Time.time + TIME_TRAVEL + timepass1 - 0.1667f;
                            timeToCollide = Time.time + TIME_TRAVEL;

                            // If player 2 cannot reach the offset contact point in time, contact
                            // moves to player 2's own depth using the same rebound-height formula.
                            if (Vector3.Distance(PLAYER2.transform.position, realtarget(PLAYER2.transform.position, DESTINATION, 2)) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f)
                            {
                                float test = Mathf.Abs(PLAYER2.transform.position.z) - Mathf.Abs(Target.z);
                                float timepass2 = test / Mathf.Abs(rb.velocity.z);
                                float time3 = yCollision / 9.81f;
                                Vector3 target3;
                                if (time3 > timepass2)
                                {
                                    float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                                    float myy = yCollision * timepass2 - timepass2 * timepass2 * 9.81f / 2 + 0.07f;
                                    float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                                    target3 = new Vector3(myx, myy, myz);
                                }
                                else
                                {
                                    float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                                    float myy = yCollision * time3 - time3* time3 * 9.81f / 2 + 0.07f - (timepass2 - time3)* (timepass2 - time3)* 9.81f/ 2;
                                    float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                                    target3 = new Vector3(myx, myy, myz);
                                }

                                DESTINATION = target3;
                                PERFECTTIME = Time.time + timepass2 - 0.1667f+TIME_TRAVEL;
                            }

                            // Time for the ball to reach the net plane. t1 takes this value;
                            // click_toss is cleared below, so the 4 s idle restart no longer
                            // fires.
                            float maxTime = Mathf.Abs(BALL.transform.position.z / rb.velocity.z);
                            t1 = maxTime;

                            if(gonnaToCollideWithNet)
                            {
                                while (true)
                                {
                                    timepass1 = rb.velocity.y / 9.81f;
                                    if (timepass1 < 0 || timepass1 >= maxTime)
                                    {
                                        newH = BALL.transform.position.y + rb.velocity.y * maxTime - 9.81f * maxTime * maxTime * 0.5f;
                                    }
                                    else
                                    {
                                        newH = BALL.transform.position.y + rb.velocity.y * timepass1 - 9.81f * timepass1 * timepass1 * 0.5f - (maxTime - timepass1) * (maxTime - timepass1) * 9.81f * 0.5f;
                                    }
                                    if (newH - 0.9 >= 0)
                                    {
                                        if (timepass1 > 0)
                                        {
                                            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
                                        }
                                        else
                                        {
                                            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                        }
                                        if (rb.velocity.y < 0.1f)
                                        {
                                            if (rb.velocity.y >= 0f)
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            else {
                                // Same net-clearing loop as the computer serve: adjusts v_y until
                                // the height at the net exceeds 1.18.
                                while (true)
                                {
                                    timepass1 = rb.velocity.y / 9.81f;
                                    if (timepass1 < 0 || timepass1 >= maxTime)
                                    {
                                        newH = BALL.transform.position.y + rb.velocity.y * maxTime - 9.81f * maxTime * maxTime * 0.5f;
                                    }
                                    else
                                    {
                                        newH = BALL.transform.position.y + rb.velocity.y * timepass1 - 9.81f * timepass1 * timepass1 * 0.5f - (maxTime - timepass1) * (maxTime - timepass1) * 9.81f * 0.5f;
                                    }
                                    if (newH - 1.18 <= 0)
                                    {
                                        if (timepass1 > 0)
                                        {
                                            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 1.2f, rb.velocity.z);
                                        }
                                        else
                                        {
                                            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f, rb.velocity.z);
                                        }
                                        if (rb.velocity.y > -0.5f)
                                        {
                                            if (rb.velocity.y < 0)
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }




                            didAdjustBall = false;

                            isReachedDestination = false;


                            Debug.DrawRay(new Vector3(DESTINATION.x, -H1, DESTINATION.z), new Vector3(0, 10, 0) * 10, Color.blue, 1.5f);
                            Debug.DrawRay(new Vector3(DESTINATION.x, H1, DESTINATION.z), new Vector3(0, 10, 0) * 10, Color.green, 0.5f);


                            PLAYER2.GetComponent<CharacterController>().Move(Vector3.zero);
                            click_toss = false;

                         

                            DESTINATION.y = 0;
                            HAVECLICKEDINNEWPHASE = false;
                            isReachedDestination = false;
                            DIDANIMATED = false;
                            DONE = false;
                            // The receiver is now player 2, so the computer branch runs next.
                            Player1HittingTurn = !Player1HittingTurn;
                            // A computer receiver counts as having swung exactly at the ideal
                            // time.
                            if (GAMEMANAGER.isPlayer2Computer)
                            {
                                TIMEATCLICK = PERFECTTIME;
                                HAVECLICKEDINNEWPHASE = true;
                            }
                   


                            // Player 2 stands behind and beside the contact point, mirroring
                            // realtarget for player 2. Player 1 recovers to the baseline at z −12,
                            // or to z −1.5 when the net-rushing toggle is on.
                            if (PLAYER2.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                            {
                                PLAYER2DESTINATION = DESTINATION + new Vector3(-0.9f, 0f, 0.8f);
                                PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y; 

                                if (!Player1NetRushing.isOn)
                                {
                                    PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -12f);
                                }
                                else
                                {
                                    PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                                }
                            }
                            else
                            {
                                PLAYER2DESTINATION = DESTINATION + new Vector3(0.85f, 0f, 0.85f);
                                PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y;
                                if (!Player1NetRushing.isOn)
                                {
                                    PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -12f);
                                }
                                else
                                {
                                    PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                                }
                            }

                            if (Vector3.Distance(PLAYER2DESTINATION, PLAYER2.transform.position) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f)
                            {
                                cant = true;
                            }
                            else
                            {
                                cant = false;
                            }
                            PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);

                            PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);

                        }
                    }

                    if (!howtoplay)
                    {
                        // Feeds the animator the time since the toss click.
                        PLAYER1.GetComponent<Animator>().SetFloat("deltaTime", Time.time - t1);
                    }
                    // A toss not followed by a serve within 4 s restarts the point.
                    if (click_toss && Time.time - t1 > 4 && !howtoplay)
                    {
                        GAMEMANAGER.NewPoint = true;
                    }
                }
            }
            else if (Player1HittingTurn && !didCollideWithNet)
            {
                //control the motion of  the second player's on-court players
                CharacterController characterController = PLAYER1.GetComponent<CharacterController>();
                // Player 1 receiving: the computer recovers at half its speed while player 1 runs
                // at full speed toward the contact spot.
                CharacterController characterController2 = PLAYER2.GetComponent<CharacterController>();

                float distance = Vector3.Distance(characterController2.transform.position, PLAYER2DESTINATION);
                // Each physics step moves player 2 by speed × step × 0.5; with speed 11 and a 0.02
                // s step that is 0.11 units. When the remaining distance is no more than one step,
                // the player is placed on the spot instead, so it never overshoots.
                if (distance > 0.05)
                {
                    MoveDirection = PLAYER2DESTINATION - characterController2.transform.position;
                    MoveDirection = MoveDirection.normalized * Player2_Speed * Time.deltaTime * 0.5f;
                    if (distance <= MoveDirection.magnitude)
                    {
                        characterController2.transform.position = PLAYER2DESTINATION;
                        characterController2.transform.rotation = Quaternion.LookRotation(Vector3.back);
                        characterController2.Move(Vector3.zero);
                    }
                    else
                    {
                        characterController2.Move(MoveDirection);
                        if (Vector3.Distance(characterController2.transform.position, PLAYER2DESTINATION) <= 0.05f)
                        {
                            characterController2.transform.rotation = Quaternion.LookRotation(Vector3.back);
                            
                            characterController2.Move(Vector3.zero);
                        }
                    }

                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", characterController2.velocity.magnitude);
                }





                float distance1 = Vector3.Distance(characterController.transform.position, PLAYER1DESTINATION);
                // Player 1 moves at full speed with the same rule: place on the spot when one step
                // would reach it, otherwise move and face forward once within 0.01.
                if (distance1 > 0.01f)
                {
                    MoveDirection = PLAYER1DESTINATION - characterController.transform.position;
                    MoveDirection = Player1_Speed * Time.deltaTime * MoveDirection.normalized;
                    if (MoveDirection.magnitude >= distance1)
                    {

                        characterController.transform.position = PLAYER1DESTINATION;
                   
                        characterController.Move(Vector3.zero);
                    }
                    else
                    {
                        characterController.Move(MoveDirection);
                        if (distance1 - MoveDirection.magnitude <= 0.01f)
                        {
                            characterController.transform.rotation = Quaternion.LookRotation(Vector3.forward);


                            characterController.Move(Vector3.zero);
                        }
                    }

                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", characterController.velocity.magnitude);
                    // Arrival: if the ball has not yet passed PERFECTTIME + 0.1667, player 1 takes
                    // a ready stance on the side of the contact point and may swing; otherwise
                    // player 1 idles and the miss check will decide the point.
                    if (Vector3.Distance(characterController.transform.position, PLAYER1DESTINATION) <= 0.01f)
                    {
                        PLAYER1.GetComponent<Animator>().SetBool("Idle", false);
                        characterController.Move(Vector3.zero);
                        PLAYER1.GetComponent<Animator>().SetFloat("Speed", characterController.velocity.magnitude);
                        Quaternion targetRotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
                        PLAYER1.transform.rotation = Quaternion.Lerp(PLAYER1.transform.rotation, targetRotation, 1);

                        if (Time.time <= PERFECTTIME + 0.1667f)
                        {
                            if (PLAYER1.transform.position.x > DESTINATION.x)
                            {
                                PLAYER1.GetComponent<Animator>().Play("Ready1");
                            }
                            else
                            {
                                PLAYER1.GetComponent<Animator>().Play("Ready2");

                            }

                            isReachedDestination = true; 
                        }
                        else
                        {
                            PLAYER1.GetComponent<Animator>().Play("Idle");


                        }
                    }

                    // A player who cannot make it lunges once, turning toward the ball, from 0.2 s
                    // before the ideal time.
                    if(cant && (Time.time- PERFECTTIME)>-0.2)
                    {
                        PLAYER1.GetComponent<Animator>().Play("return123");
                        PLAYER1.transform.rotation = Quaternion.LookRotation(BALL.transform.position - PLAYER1.transform.position);

                        cant = false;
                    }

                }




                if (!DIDANIMATED)
                {
                    // A touch counts outside the tutorial until PERFECTTIME + 0.1667. In the
                    // tutorial it counts only during the return pauses (phases 5 and 8) and no
                    // sooner than 1 s after the pause began.
                    if (howtoplay && ((phasehowtoplay==5|| phasehowtoplay ==8) && Time.time >= thowtoplay+1) || !howtoplay && Time.time <= PERFECTTIME + 0.1667f)
                    {
                        if (Input.touchCount > 0)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Began)
                            {
                                if (howtoplay)
                                {
                                    if (phasehowtoplay == 5 || phasehowtoplay == 8)
                                    {
                                        if (phasehowtoplay == 5)
                                        {
                                            phasehowtoplay = 6;
                                        }
                                        if (phasehowtoplay == 8)
                                        {
                                            phasehowtoplay = 9;
                                        }
                                        howtoplaytext.gameObject.SetActive(false);
                                        howtoplayimage2.gameObject.SetActive(false);
                                        howtoplayimage.gameObject.SetActive(false);

                                        // Resuming after a tutorial pause moves PERFECTTIME later
                                        // by the pause length and restores the saved velocity.
                                        PERFECTTIME += Time.time-thowtoplay;
                                        PLAYER1.GetComponent<Animator>().speed = 1;
                                        PLAYER2.GetComponent<Animator>().speed = 1;
                                        rb.isKinematic = false;
                                        rb.velocity = Target;

                                    }

                                }
                                TIMEATCLICK = Time.time;

                                HAVECLICKEDINNEWPHASE = true;
                                swipe_beginingpoint = Input.GetTouch(0).position;
                            }
                        }
                    }
                }



                // Until the shot is launched, every moved, held or lifted touch widens the swipe
                // extremes used for aiming.
                if (!DONE && Time.time <= PERFECTTIME + 0.1667f && HAVECLICKEDINNEWPHASE)
                {
                    if (Input.touchCount > 0)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Stationary)
                        {
                            swipe_endingpoint = Input.GetTouch(0).position;
                            Vector2 tmp = swipe_endingpoint - swipe_beginingpoint;
                            tmp = tmp.normalized;
                            if (mx == -10)
                            {
                                mx = tmp.x;
                                mix = tmp.x;
                            }
                            else
                            {
                                mx = Mathf.Max(mx, tmp.x);
                                mix = Mathf.Min(mix, tmp.x);
                            }
                            if (my == -10)
                            {
                                my = tmp.y;
                                miy = tmp.y;
                            }
                            else
                            {
                                my = Mathf.Max(my, tmp.y);
                                miy = Mathf.Min(miy, tmp.y);
                            }



                        }
                    }
                }


                // The hit animation starts at PERFECTTIME when the touch came early, or at the
                // touch itself when it came late. For example, a touch 0.05 s late starts the
                // swing 0.05 s after the ideal time.
                if (isReachedDestination && HAVECLICKEDINNEWPHASE && !DIDANIMATED)
                {
                    if ((TIMEATCLICK <= PERFECTTIME && Time.time >= PERFECTTIME) || (TIMEATCLICK > PERFECTTIME && Time.time >= TIMEATCLICK))
                    {


                        DIDANIMATED = true;
                        AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.turn);

                        TIMEDIDANIMATED = Time.time;


                        timeAtClick.text = TIMEATCLICK.ToString();
                        perfectTime.text = PERFECTTIME.ToString();
                        deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString();
                        if (PLAYER1.transform.position.x > DESTINATION.x)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Hit1");

                        }
                        else
                        {
                            PLAYER1.GetComponent<Animator>().Play("Hit2");

                        }


                    }
                }
                // The shot leaves 0.1667 s after the swing starts; PLAYER1RETURN picks Target,
                // grade and flags first.
                if (DIDANIMATED && !DONE && Time.time >= TIMEDIDANIMATED + 0.1667f)
                {
                    PLAYER1RETURN();
                    DONE = true;
                    UpT();

                    hitted = true;

                    TIME_TRAVEL -= BONUSTIME;
                    // A return flies at least 0.17 s whatever BONUSTIME is.
                    TIME_TRAVEL = Mathf.Max(0.17f, TIME_TRAVEL);

                    rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);



                    timeToCollide = Time.time + TIME_TRAVEL;
                    yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
                    yCollision *= -0.75f;

                 
                    isServe = false;
                    // Same contact-height rule as the serve, 0.17 s after the bounce, plus the
                    // 0.07 lift.
                    float timepass1 = yCollision / 9.81f;
                    if (timepass1 > 0.17f)
                    {
                        H1 = yCollision * 0.17f - 0.14175451f +0.07f;
                    }
                    else
                    {
                        H1 = timepass1 * yCollision - timepass1 * timepass1 * 0.5f * 9.81f + 0.07f;
                        H1 -= (0.17f - timepass1) * (0.17f - timepass1) * 0.5f * 9.81f;
                    }
                    timepass1 = 0.17f;
                    float newH = H1;
                    float destinationx = rb.velocity.x * timepass1;
                    float destinationy = rb.velocity.z * timepass1;
                    destinationx *= 0.75f;
                    destinationy *= 0.75f;
               
                    DESTINATION = new Vector3(Target.x +destinationx , newH , Target.z + destinationy );
                    isReachedDestination = false;
                    PERFECTTIME = Time.time + TIME_TRAVEL + timepass1 - 0.1667f;

                    // If contact would fall beyond z 17.5, it is moved to where the rebound
                    // crosses z 17.5. For example Target.z 10 and v_z 30 give (17.5 − 10)/22.5 ≈
                    // 0.33 s after the bounce.
                    if (DESTINATION.z > 17.5f)
                    {
                        float test = 17.5f - Target.z;
                        float timepass2 = test / Mathf.Abs(rb.velocity.z*0.75f);
                        float time3 = yCollision / 9.81f;
                        Vector3 target3;
                        if (time3 > timepass2)
                        {
                            float myx = Target.x + rb.velocity.x * timepass2* 0.75f;
                            float myy = yCollision * timepass2 - timepass2 * timepass2 * 9.81f / 2 + 0.07f;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }
                        else
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f; 
                            float myy = yCollision * time3 - time3 * time3 * 9.81f / 2 + 0.07f - (timepass2 - time3) * (timepass2 - time3) * 9.81f / 2;
                            float myz = Target.z + rb.velocity.z * timepass2* 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }

                        DESTINATION = target3;
                        PERFECTTIME = Time.time + timepass2 - 0.1667f + TIME_TRAVEL;
                    }
                    // If the computer cannot reach the point, or player 1 swiped backward, it
                    // first tries a volley 0.175 s before the landing and takes it when it can get
                    // there in time.
                    if (Vector3.Distance(PLAYER2.transform.position, realtarget(PLAYER2.transform.position, DESTINATION,2)) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f || computerNetRushing)
                    {
                        float newT = TIME_TRAVEL - 0.175f;
                        float timeToNet = rb.velocity.y / 9.81f;
                        Vector3 newD = new Vector3(BALL.transform.position.x + rb.velocity.x * newT, BALL.transform.position.y + rb.velocity.y * timeToNet- 0.5f*timeToNet*timeToNet*9.81f- (newT- timeToNet) * (newT - timeToNet)*9.81f*0.5f, BALL.transform.position.z+rb.velocity.z*newT);
                        timeToNet = Vector3.Distance(PLAYER2.transform.position, realtarget(PLAYER2.transform.position, newD,2)) / Player2_Speed;
                        if(timeToNet <= newT)
                        {
                            DESTINATION = newD;
                            PERFECTTIME = Time.time + newT - 0.1667f ;
                        }
                    } 

                    // Next it tries a volley 0.5 units past the net (acutalDistance is a time,
                    // despite its name), again only when it is reachable in time.
                    if (Vector3.Distance(PLAYER2.transform.position, realtarget(PLAYER2.transform.position,DESTINATION,2)) / Player2_Speed > PERFECTTIME - Time.time+0.1667f || computerNetRushing)
                    {
                        //instead of going to 17.5 , hit at the net 
                        float maxDistance = Mathf.Abs(BALL.transform.position.z)+0.5f;
                        float acutalDistance = maxDistance / Mathf.Abs(rb.velocity.z);
                        float timepass4 = rb.velocity.y/  9.81f;
                    
                        float targetheight;
                        if (timepass4> acutalDistance)
                        {
                             targetheight = rb.transform.position.y + rb.velocity.y * acutalDistance - acutalDistance * acutalDistance * 0.5f * 9.81f;
                        }
                        else
                        {
                            targetheight = rb.transform.position.y + rb.velocity.y * timepass4- timepass4 * timepass4 * 0.5f * 9.81f - (acutalDistance-timepass4) * (acutalDistance - timepass4) * 0.5f * 9.81f;


                        }
                        Vector3 myTarget = new Vector3(rb.transform.position.x  + rb.velocity.x * acutalDistance, targetheight, rb.transform.position.z  + rb.velocity.z * acutalDistance);
                        float time5 = Vector3.Distance(PLAYER2.transform.position, realtarget(PLAYER2.transform.position, myTarget,2))/Player2_Speed;
                        if (time5 <acutalDistance)
                        {
                            DESTINATION = myTarget;
                            PERFECTTIME = Time.time +acutalDistance-0.1667f;
                        }
                    }
                    // Failing both, contact moves to the computer's own depth.
                    if (Vector3.Distance(PLAYER2.transform.position, realtarget(PLAYER2.transform.position, DESTINATION, 2)) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f)
                    {
                        float test = Mathf.Abs(PLAYER2.transform.position.z) - Mathf.Abs(Target.z);
                        float timepass2 = test / Mathf.Abs(rb.velocity.z);
                        float time3 = yCollision / 9.81f;
                        Vector3 target3;
                        if (time3 > timepass2)
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                            float myy = yCollision * timepass2 - timepass2 * timepass2 * 9.81f / 2 + 0.07f;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }
                        else
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f; 
                            float myy = yCollision * time3 - time3 * time3 * 9.81f / 2 + 0.07f - (timepass2 - time3) * (timepass2 - time3) * 9.81f / 2;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }

                        DESTINATION = target3;
                        PERFECTTIME = Time.time + timepass2 - 0.1667f + TIME_TRAVEL;
                    }

                    // Same net-clearing loop as the serve; the net branch instead lowers the arc
                    // under 0.9.
                    float maxTime2 = Mathf.Abs(BALL.transform.position.z / rb.velocity.z);

                    if (gonnaToCollideWithNet)
                    {
                        while (true)
                        {
                            float timepass2 = rb.velocity.y / 9.81f;
                            float newY1;
                            if (timepass2 < 0 || timepass2 >= maxTime2)
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * maxTime2- 9.81f * maxTime2 * maxTime2 * 0.5f;
                            }
                            else
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * timepass2 - 9.81f * timepass2 * timepass2 * 0.5f - (maxTime2 - timepass2) * (maxTime2 - timepass2) * 9.81f * 0.5f;

                            }
                            if (newY1 - 0.9 >= 0)
                            {
                                if (timepass2 > 0)
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
                                }
                                else
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                }
                                if (rb.velocity.y < 0.1f)
                                {
                                    if (rb.velocity.y >= 0f)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }else
                    {
                        while (true)
                        {
                            float timepass2 = rb.velocity.y / 9.81f;
                            float newY1;
                            if (timepass2 < 0 || timepass2 >= maxTime2)
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * maxTime2 - 9.81f * maxTime2 * maxTime2 * 0.5f;
                            }
                            else
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * timepass2 - 9.81f * timepass2 * timepass2 * 0.5f - (maxTime2 - timepass2) * (maxTime2 - timepass2) * 9.81f * 0.5f;

                            }
                            if (newY1 - 1.18 <= 0)
                            {
                                if (timepass2 > 0)
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 1.2f, rb.velocity.z);
                                }
                                else
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f, rb.velocity.z);
                                }
                                if (rb.velocity.y > -0.5f)
                                {
                                    if (rb.velocity.y < 0)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x,0.5f, rb.velocity.z);

                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }



                    mx = -10;
                    my = -10;




                    DESTINATION.y = 0;
                    HAVECLICKEDINNEWPHASE = false;
                    // Clearing the net flag here keeps the movement branches active for the new
                    // shot.
                    didCollideWithNet = false;

                    didAdjustBall = false;
                    isReachedDestination = false;
                    DIDANIMATED = false;
                    DONE = false;
                    Player1HittingTurn = !Player1HittingTurn;

                    if (GAMEMANAGER.isPlayer2Computer)
                    {
                        TIMEATCLICK = PERFECTTIME;
                        HAVECLICKEDINNEWPHASE = true;
                    }



                    // Player 2 heads for the offset contact point; player 1 recovers to z −12, or
                    // to z −1.5 with the net-rushing toggle on.
                    if (PLAYER2.GetComponent<CharacterController>().transform.position.x< DESTINATION.x)
                    {
                        PLAYER2DESTINATION = DESTINATION + new Vector3(-0.9f, 0f, 0.8f);
                        PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y;
                        if (!Player1NetRushing.isOn)
                        {
                            PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -12f);
                        }
                        else
                        {
                            PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                        }
                    }
                    else
                    {
                        PLAYER2DESTINATION = DESTINATION + new Vector3(0.85f, 0f, 0.85f);
                        PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y;

                        if (!Player1NetRushing.isOn)
                        {
                            PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -12f);
                        }
                        else
                        {
                            PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                        }
                    }

                    if (Vector3.Distance(PLAYER2DESTINATION, PLAYER2.transform.position) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f)
                    {
                        cant = true;
                    }
                    else
                    {
                        cant = false;
                    }
                    PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);

                    PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);

                }
            }
            else if (GAMEMANAGER.isPlayer2Computer && !didCollideWithNet)
            {
                // Computer receiving: player 1 recovers at half speed and the computer runs at
                // full speed to its contact spot.
                CharacterController characterController = PLAYER1.GetComponent<CharacterController>();
                CharacterController characterController2 = PLAYER2.GetComponent<CharacterController>();

                //control the motion of the second player
                float distance = Vector3.Distance(characterController.transform.position, PLAYER1DESTINATION);
                if (distance >= 0.05)
                {
                    MoveDirection = PLAYER1DESTINATION - characterController.transform.position;
                    MoveDirection = MoveDirection.normalized * Player1_Speed * Time.deltaTime * 0.5f;
                    if (distance <= MoveDirection.magnitude)
                    {
                        characterController.transform.position = PLAYER1DESTINATION;
                       
                        characterController.Move(Vector3.zero);
                        PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                    }
                    else
                    {
                        characterController.Move(MoveDirection);
                        if (Vector3.Distance(characterController.transform.position, PLAYER1DESTINATION) <= 0.05f)
                        {
                            characterController.Move(Vector3.zero);
                            PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                        }
                    }
                    Animator moveState = PLAYER1.GetComponent<Animator>();
                    moveState.SetFloat("Speed", characterController.velocity.magnitude);
                }
                float distance1 = Vector3.Distance(characterController2.transform.position, PLAYER2DESTINATION);
                if (distance1 > 0.01)
                {
                    MoveDirection = PLAYER2DESTINATION - characterController2.transform.position;
                    MoveDirection = Player2_Speed * Time.deltaTime * MoveDirection.normalized;
                    if (MoveDirection.magnitude >= distance1)
                    {
                        characterController2.transform.position = PLAYER2DESTINATION;
                        characterController2.Move(Vector3.zero);

                    }
                    else
                    {
                        characterController2.Move(MoveDirection);
                    }
                    Animator idleState = PLAYER2.GetComponent<Animator>();
                    idleState.SetFloat("Speed", characterController2.velocity.magnitude);
                    // On arrival before the window closes the computer takes a ready stance,
                    // mirroring player 1's side choice, and its input time is refreshed.
                    if (Vector3.Distance(characterController2.transform.position, PLAYER2DESTINATION) <= 0.01f)
                    {



                        PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                        Quaternion targetRotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
                        PLAYER2.transform.rotation = Quaternion.Lerp(PLAYER2.transform.rotation, targetRotation, 1);

                        

                        if (Time.time <= PERFECTTIME + 0.1667f)
                        {

                            if (PLAYER2.transform.position.x > DESTINATION.x)
                            {
                                PLAYER2.GetComponent<Animator>().Play("Ready2");
                            }
                            else
                            {
                                PLAYER2.GetComponent<Animator>().Play("Ready1");

                            }
                            isReachedDestination = true;
                            TIMEATCLICK = Time.time;

                        }
                        else
                        {
                            PLAYER2.GetComponent<Animator>().SetBool("Idle", true);


                        }

                    }
                    if (cant && (Time.time - PERFECTTIME) > -0.2)
                    {
                        PLAYER2.GetComponent<Animator>().Play("return123");

                        cant = false;

                    }


                }
                // The computer always swings inside the window from PERFECTTIME to PERFECTTIME +
                // 0.1667 once it has arrived.
                if (isReachedDestination && Time.time >= PERFECTTIME && Time.time <= PERFECTTIME + 0.1667f && !DIDANIMATED)
                {
                    TIMEATCLICK = Time.time;
                    DIDANIMATED = true;
                    if (PLAYER2.transform.position.x < DESTINATION.x)
                    {
                        PLAYER2.GetComponent<Animator>().SetBool("Hit1", true);
                        PLAYER2.GetComponent<Animator>().SetBool("Ready1", false);
                        PLAYER2.GetComponent<Animator>().Play("Hit1");
                    }
                    else
                    {
                        PLAYER2.GetComponent<Animator>().SetBool("Hit2", true);
                        PLAYER2.GetComponent<Animator>().SetBool("Ready2", false);

                        PLAYER2.GetComponent<Animator>().Play("Hit2");

                    }
                    PLAYER2.GetComponent<Animator>().SetBool("Idle", false);
                    AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.serve);
                }

                // Launches the computer's shot 0.1667 s after its swing; COMPUTERTURN picks
                // Target, BONUSTIME and the out and net flags first.
                if (DIDANIMATED && Time.time >= TIMEATCLICK + 0.1667f && !DONE)
                {


                    DONE = true;
                    COMPUTERTURN();
                    UpT();

                    TIME_TRAVEL -= BONUSTIME;
                    // Computer shots may fly as fast as 0.10 s, below player 1's floor of 0.17.
                    TIME_TRAVEL = Mathf.Max(0.10f, TIME_TRAVEL);

                    hitted = true;
                    rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);



                    timeToCollide = Time.time + TIME_TRAVEL;
                    yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
                    yCollision *= -0.75f;

                    isServe = false;
                    // The computer's contact is 0.2 s after the bounce; 0.19620001 is g·0.2²/2.
                    float timepass1 = yCollision / 9.81f;
                    if (timepass1 > 0.2f)
                    {
                        H1 = yCollision * 0.2f - 0.19620001f + 0.07f;
                    }
                    else
                    {
                        H1 = timepass1 * yCollision - timepass1 * timepass1 * 0.5f * 9.81f + 0.07f;
                        H1 -= (0.2f - timepass1)* (0.2f - timepass1) * 0.5f * 9.81f;
                    }
                    timepass1 = 0.2f;
                    float newH = H1;
                    float destinationx = rb.velocity.x * timepass1;
                    float destinationy = rb.velocity.z * timepass1;
                   
                        destinationx *= 0.75f;
                        destinationy *= 0.75f;
                   

                    DESTINATION = new Vector3(Target.x + destinationx, newH, Target.z + destinationy);


                    PERFECTTIME = Time.time + TIME_TRAVEL + timepass1 - 0.1667f;
                    // Contact beyond z −17.5 moves to where the rebound crosses −17.5.
                    if (DESTINATION.z < -17.5f)
                    {
                        float test =  -(-17.5f - Target.z);
                        float timepass2 = test / Mathf.Abs(rb.velocity.z* 0.75f);
                        float time3 = yCollision / 9.81f;
                        Vector3 target3;
                        if (time3 > timepass2)
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                            float myy = yCollision * timepass2 - timepass2 * timepass2 * 9.81f / 2 + 0.07f;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }
                        else
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                            float myy = yCollision * time3 - time3 * time3 * 9.81f / 2 + 0.07f - (timepass2 - time3) * (timepass2 - time3) * 9.81f / 2;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }

                        DESTINATION = target3;
                        PERFECTTIME = Time.time + timepass2 - 0.1667f + TIME_TRAVEL;
                    }


                    // Player 1 tries for a volley when the ball is out of reach or the net-rushing
                    // toggle is on.
                    if (Vector3.Distance(PLAYER1.transform.position, realtarget(PLAYER1.transform.position, DESTINATION,1)) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f || Player1NetRushing.isOn)
                    {
                        float newT = TIME_TRAVEL - 0.175f;
                        float timeToNet = rb.velocity.y / 9.81f;
                        Vector3 newD = new Vector3(BALL.transform.position.x + rb.velocity.x * newT, BALL.transform.position.y + rb.velocity.y * timeToNet - 0.5f * timeToNet * timeToNet * 9.81f - (newT - timeToNet) * (newT - timeToNet) * 9.81f * 0.5f, BALL.transform.position.z + rb.velocity.z * newT);
                        timeToNet = Vector3.Distance(PLAYER1.transform.position, realtarget(PLAYER1.transform.position, newD,1)) / Player1_Speed;
                        if (timeToNet <= newT)
                        {
                            DESTINATION = newD;
                            PERFECTTIME = Time.time + newT - 0.1667f;
                        }
                    }

                    if (Vector3.Distance(PLAYER1.transform.position, realtarget(PLAYER1.transform.position,DESTINATION,1)) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f || Player1NetRushing.isOn)
                    {
                        //instead of going to 17.5 , hit at the net 
                        float maxDistance = Mathf.Abs(BALL.transform.position.z) + 0.5f;
                        float acutalDistance = maxDistance / Mathf.Abs(rb.velocity.z);
                        float timepass4 = rb.velocity.y / 9.81f;

                        float targetheight;
                        if (timepass4 > acutalDistance)
                        {
                            targetheight = rb.transform.position.y + rb.velocity.y * acutalDistance - acutalDistance * acutalDistance * 0.5f * 9.81f;
                        }
                        else
                        {
                            targetheight = rb.transform.position.y + rb.velocity.y * timepass4 - timepass4 * timepass4 * 0.5f * 9.81f - (acutalDistance - timepass4) * (acutalDistance - timepass4) * 0.5f * 9.81f;


                        }
                        Vector3 myTarget = new Vector3(rb.transform.position.x + rb.velocity.x * acutalDistance, targetheight, rb.transform.position.z + rb.velocity.z * acutalDistance);
                        float time5 = Vector3.Distance(PLAYER1.transform.position, realtarget(PLAYER1.transform.position, myTarget,1)) / Player1_Speed;
                        if (time5 < acutalDistance)
                        {
                            DESTINATION = myTarget;
                            PERFECTTIME = Time.time + acutalDistance - 0.1667f;
                        }
                    }

                    // Failing that, contact moves to player 1's own depth.
                    if (Vector3.Distance(PLAYER1.transform.position, realtarget(PLAYER1.transform.position, DESTINATION, 1)) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f)
                    {
                        float test = Mathf.Abs(PLAYER1.transform.position.z) - Mathf.Abs(Target.z);
                        float timepass2 = test / Mathf.Abs(rb.velocity.z );
                        float time3 = yCollision / 9.81f;
                        Vector3 target3;
                        if (time3 > timepass2)
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                            float myy = yCollision * timepass2 - timepass2 * timepass2 * 9.81f / 2 + 0.07f;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }
                        else
                        {
                            float myx = Target.x + rb.velocity.x * timepass2 * 0.75f;
                            float myy = yCollision * time3 - time3 * time3 * 9.81f / 2 + 0.07f - (timepass2 - time3) * (timepass2 - time3) * 9.81f / 2;
                            float myz = Target.z + rb.velocity.z * timepass2 * 0.75f;
                            target3 = new Vector3(myx, myy, myz);
                        }

                        DESTINATION = target3;
                        PERFECTTIME = Time.time + timepass2 - 0.1667f + TIME_TRAVEL;
                    }

                    float maxTime2 = Mathf.Abs(BALL.transform.position.z / rb.velocity.z);

                    if (gonnaToCollideWithNet)
                    {
                        while (true)
                        {
                            float timepass2 = rb.velocity.y / 9.81f;
                            float newY1;
                            if (timepass2 < 0 || timepass2 >= maxTime2)
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * maxTime2 - 9.81f * maxTime2 * maxTime2 * 0.5f;
                            }
                            else
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * timepass2 - 9.81f * timepass2 * timepass2 * 0.5f - (maxTime2 - timepass2) * (maxTime2 - timepass2) * 9.81f * 0.5f;

                            }
                            if (newY1 - 0.9 >= 0)
                            {
                                if (timepass2 > 0)
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);
                                }
                                else
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                }
                                if (rb.velocity.y < 0.1f)
                                {
                                    if (rb.velocity.y >= 0f)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        while (true)
                        {
                            float timepass2 = rb.velocity.y / 9.81f;
                            float newY1;
                            if (timepass2 < 0 || timepass2 >= maxTime2)
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * maxTime2 - 9.81f * maxTime2 * maxTime2 * 0.5f;
                            }
                            else
                            {
                                newY1 = BALL.transform.position.y + rb.velocity.y * timepass2 - 9.81f * timepass2 * timepass2 * 0.5f - (maxTime2 - timepass2) * (maxTime2 - timepass2) * 9.81f * 0.5f;

                            }
                            if (newY1 - 1.18 <= 0)
                            {
                                if (timepass2 > 0)
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 1.2f, rb.velocity.z);
                                }
                                else
                                {
                                    rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f, rb.velocity.z);
                                }
                                if (rb.velocity.y > -0.5f)
                                {
                                    if (rb.velocity.y < 0)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);

                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    mx = -10;
                    my = -10;
                    Debug.DrawRay(new Vector3(DESTINATION.x, H1, DESTINATION.z), new Vector3(0, 10, 0) * 10, Color.blue, 1.5f);
                    Debug.DrawRay(new Vector3(DESTINATION.x, H1, DESTINATION.z), new Vector3(0, 10, 0) * 10, Color.green, 0.5f);


                    DESTINATION.y = 0;
                    didCollideWithNet = false;
                    HAVECLICKEDINNEWPHASE = false;
                    DIDANIMATED = false;
                    isReachedDestination = false;
                    DONE = false;
                    didAdjustBall = false;
                    Player1HittingTurn = !Player1HittingTurn;
                    // Player 1 heads for the offset contact point; the computer recovers to z 12,
                    // or to z 1.5 after a backward swipe by player 1.
                    if (PLAYER1.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                    {
                        PLAYER1DESTINATION = DESTINATION - new Vector3(0.85f, 0f, 0.85f);
                        PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController>().transform.position.y;
                        if (!computerNetRushing)
                        {
                            PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 12f);
                        }
                        else
                        {
                            PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 1.5f);

                        }

                    }
                    else
                    {
                        PLAYER1DESTINATION = DESTINATION + new Vector3(0.9f, 0f, -0.8f);
                        PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController>().transform.position.y;
                        if (!computerNetRushing)
                        {
                            PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 12f);
                        }
                        else
                        {
                            PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 1.5f);

                        }
                    }







                    if (Vector3.Distance(PLAYER1DESTINATION, PLAYER1.transform.position) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f)
                    {
                        cant = true;
                    }
                    else
                    {
                        cant = false;
                    }
                    PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);

                    PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);

                }



            }
            // Net shot: when the ball reaches |z| ≤ 0.3, it is reflected back toward the hitter at
            // a speed of 2. For example a velocity of (1, −2, 20) becomes (1, −2, −20) and is
            // rescaled to about (0.10, −0.20, −1.99).
            if (gonnaToCollideWithNet)
            {

                if (Mathf.Abs(BALL.transform.position.z) <= 0.3f && !didCollideWithNet)
                {
                        if (Player1HittingTurn)
                        {

                            PLAYER1.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, 1));
                            PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);


                            rb.velocity = Vector3.Reflect(rb.velocity, Vector3.forward).normalized*2;

                        


                        }
                        else
                        {
                            PLAYER2.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
                            PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                            rb.velocity = Vector3.Reflect(rb.velocity, Vector3.back).normalized*2;



                        } 
                    
                    didCollideWithNet = true;
                    timeDidCollideWithNet = Time.time;
                    // A serve into the net is a fault: it is counted here and announced with the
                    // INFO panel. The second one is a double fault and awards the point to the
                    // receiver.
                    if (FAILED)
                    {
                        time_detect_out_or_fail = Time.time;
                        number_of_fail++;
                        if (number_of_fail == 2)
                        {
                            audience = true;
                           
                            fault_text.text = "Double Fault";
                            if (GAMEMANAGER.Player1Turn)
                            {
                                persionisgonnatowin = 2;
                            }
                            else
                            {
                                persionisgonnatowin = 1;
                            }
                        AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                        if (GAMEMANAGER.isOnline)
                        {
                            showmessagebutton();
                        }
                        if (GAMEMANAGER.isOnline)
                        {
                            runshowplayer2();
                        }
                    }
                        else
                        {
                            AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.let);
                            fault_text.text = "Fault";
                        }
                        INFO.gameObject.SetActive(true);
                    }

                    
                }
            }
            else
            {
                // At the first crossing of the net plane the vertical speed is re-solved so the
                // ball drops to 0.07 exactly at timeToCollide. This undoes the change made by the
                // net-clearing loop, while the horizontal speed keeps the landing at Target.
                if (!didAdjustBall)
                {
                    if (Mathf.Abs(BALL.transform.position.z) <= 0.3f)
                    { 

                        didAdjustBall = true;
                        // Same formula as BallisticVelocity_time with the remaining time: v =
                        // g·t/2 − h/t. For example h = 1.23 with 0.2 s left gives 0.981 − 6.15 =
                        // −5.17.
                        float falldistance = (timeToCollide - Time.time) * (timeToCollide - Time.time) * 0.5f * 9.81f;

                        float more;

                        if (falldistance  <= (BALL.transform.position.y- 0.07f))
                        {

                            more = -(((BALL.transform.position.y- 0.07f)- (timeToCollide - Time.time) * (timeToCollide - Time.time) * 0.5f * 9.81f) / (timeToCollide - Time.time));
                            rb.velocity = new Vector3(rb.velocity.x, more, rb.velocity.z);
                        }
                        else
                        {


                            float fallTerm = (timeToCollide - Time.time) * (timeToCollide - Time.time) * 9.81f;
                            float heightFactor = 2;
                            more = (fallTerm - heightFactor * (BALL.transform.position.y - 0.07f)) / (19.62f * (timeToCollide - Time.time));
                            rb.velocity = new Vector3(rb.velocity.x, more * 9.81f, rb.velocity.z);
                        }
                    }
                }
            }


        }
    }
    /// <summary>
    /// Base flight time of a shot at 25 units per second; a Target 20 units from the ball gives 0.8
    /// s before BONUSTIME and floors are applied.
    /// </summary>
    void UpT()
    {

        TIME_TRAVEL = Vector3.Distance(Target, BALL.transform.position) / 25;
    }
    /// <summary>
    /// Chooses player 1's rally return: the tutorial phases get fixed targets; otherwise the swipe
    /// sets the aim ray, the touch timing sets the grade and BONUSTIME, the Goal stat narrows the
    /// timing error and the aim spread, and a very early swing is pushed out of the court.
    /// </summary>
    void PLAYER1RETURN()
    {
        if (howtoplay && phasehowtoplay==6)
        {
            Target = new Vector3(-1.4f, 0.1f, 9.8f);
            BONUSTIME = 0.15f;
            OUT = false;
            gonnaToCollideWithNet = false;
            howgood.text = "GOOD";
            howgood.gameObject.SetActive(true);
            Text myview = Instantiate<Text>(howgood, howgood.transform.position, howgood.transform.rotation);
            Destroy(myview.gameObject, 0.75f);
            myview.transform.SetParent(canvas1.transform);
            howgood.gameObject.SetActive(false);
            return;
        }
        if (howtoplay && phasehowtoplay == 9)
        {
            Target = new Vector3(-0f, 0.1f, 4f);
            BONUSTIME = -0.2f;
            OUT = false;
            gonnaToCollideWithNet = false;
            howgood.text = "GOOD";
            howgood.gameObject.SetActive(true);
            Text myview = Instantiate<Text>(howgood, howgood.transform.position, howgood.transform.rotation);
            Destroy(myview.gameObject, 0.75f);
            myview.transform.SetParent(canvas1.transform);
            howgood.gameObject.SetActive(false);
            return;
        }
        // The trail turns blue by default; only a PERFECT hit turns it red.
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        BONUSTIME = 0;

        // Aim from the swipe: the midpoint of each axis's extremes. For example x extremes 0.6 and
        // 0.2 with y extremes 0.9 and 0.7 give (0.4, 0, 0.8), normalized to about (0.45, 0, 0.89).
        // No movement falls back to straight ahead.
        Vector3 direction = new Vector3((mx + mix) / 2, 0, (my + miy) / 2);
        direction = direction.normalized;
        if (direction == Vector3.zero)
        {
            direction = new Vector3(0,0,1);
        }

        Vector3 target2;
  
        RaycastHit h ;
        // A swipe pointing mostly backward (z below −0.7) casts against layer 13 and makes the
        // computer rush the net.
        if(direction.z < -0.7f)
        {
            target2 = new Vector3(0, 0, 6.35f);

            computerNetRushing = true;
            Vector3 destination2 = target2 + direction;

            Physics.Raycast(target2, destination2 - target2, out h, 100, 1 << 13);
        }
        else
        {
            // Other swipes have their backward part removed and cast against layer 12 from (0, 0,
            // 6.35).
            if (direction.z <= 0)
            {
                direction.z = 0;
            }

            target2 = new Vector3(0, 0, 6.35f);
            Vector3 destination2 = direction + target2;

            Physics.Raycast(target2, destination2 - target2, out h, 100, 1 << 12);
        }

        // Keeps the raw touch time for the "very early" test below.
        float underTIMEATCLICK =TIMEATCLICK;

        // A touch more than 0.1667 s early counts as exactly 0.1667 s early.
        if ((PERFECTTIME - TIMEATCLICK) >= 0.1667f)
        {
            TIMEATCLICK = PERFECTTIME - 0.1667f;
        }

        // The Goal factor min(1, Goal_TMP/100) moves the touch up to 0.1667 s toward the ideal
        // time, never past it. A factor of 1 always lands on PERFECTTIME, giving PERFECT; a factor
        // of 0 leaves a touch 0.05 s late as NOT BAD.
        if (TIMEATCLICK <= PERFECTTIME)
        {
            TIMEATCLICK += Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100) * 0.1667f;
            if (TIMEATCLICK > PERFECTTIME)
            {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        else
        {
            TIMEATCLICK -= Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100) * 0.1667f;
            if (TIMEATCLICK < PERFECTTIME)
            {
                TIMEATCLICK = PERFECTTIME;
            }
        }

        gonnaToCollideWithNet = false;
        OUT = false;
        
        // Grade by timing error: up to 0.005 s PERFECT (bonus 0.56), under 0.01 s GOOD (0.4),
        // under 0.1 s NOT BAD (0.2), otherwise no bonus. A backward swipe gets a smaller or
        // negative bonus in each grade.
        float dif = PERFECTTIME - TIMEATCLICK;
        if (Mathf.Abs(dif) <= 0.005f)
        {
           
            BONUSTIME= 0.56f;
            if (direction.z < -0.7f)
            {
                BONUSTIME= 0.1f;
            }



            howgood.text = "PERFECT";
            
            howgood.color = Color.red;
            howgood.fontSize = 79;

           
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
            whatkindofreturn = 1;
        }
        else if (Mathf.Abs(dif) < 0.01f)
        {
       
            BONUSTIME=0.4f;
            if (direction.z < -0.7f)
            {
               BONUSTIME=-0.3f;
            }


            howgood.text = "GOOD";
            howgood.color = Color.yellow;

            whatkindofreturn = 2;
        }
        else if (Mathf.Abs(dif) < 0.1f)
        {
          
            BONUSTIME=0.2f;
            if (direction.z < -0.7f)
            {
               BONUSTIME=-0.5f;
            }


            howgood.text = "NOT BAD";
            howgood.fontSize = 79;
            whatkindofreturn = 3;
            howgood.color = Color.blue;
        }
        else
        {
          
            BONUSTIME=0;
            howgood.fontSize = 79;
    
            howgood.color = Color.black;
            whatkindofreturn = 4;
            if (Target.z < -0.8f)
            {
                BONUSTIME = 0f;
              
            }
            // A badly late swing goes into the net.
            if (TIMEATCLICK > PERFECTTIME)
            {
                gonnaToCollideWithNet = true;
                howgood.text = "LATE";
            }
            else
            {
                howgood.color = Color.green;
                // A swing whose raw touch came more than 0.5 s early goes out; with a backward
                // swipe it goes into the net instead.
                if (underTIMEATCLICK < PERFECTTIME - 0.5f)
                {
                    OUT = true;
                    if (direction.z < -0.7f)
                    {
                        OUT = false;
                        gonnaToCollideWithNet = true;

                    }
                    howgood.color = Color.black;
                }
                howgood.text = "EARLY";
            }
        }
        howgood.gameObject.SetActive(true);
        Text myview1 = Instantiate<Text>(howgood, howgood.transform.position, howgood.transform.rotation);
        myview1.transform.SetParent(canvas1.transform);
        Destroy(myview1.gameObject, 0.75f);
        howgood.gameObject.SetActive(false);

        // Spread: the target is pulled back along the line from (0, 0, 5.4) by a random amount
        // that shrinks to zero as the Goal factor reaches 1. Random.Range(1, 3) gives 1 or 2.
        Vector3 direction1 = h.point - new Vector3(0,0,5.4f);
    
        direction1 = direction1.normalized;
        Vector3 increase = direction1 * UnityEngine.Random.Range(0, 1- Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100)) * UnityEngine.Random.Range(1, 3);
        Target = h.point - increase;

   
        // Strength adds Strong_TMP/150 to the bonus, and the total is capped at 0.95.
        BONUSTIME += GAMEMANAGER.Player1_Strong_TMP / 150 ;
        BONUSTIME = Mathf.Min(BONUSTIME, 0.95f);
        // The tutorial forces its two returns deep and short respectively, and never out.
        if (howtoplay && phasehowtoplay == 6)
        {
            if (Target.z<= 4)
            {
                Target.z = 9f;
                BONUSTIME = 0.2f;
            }
            OUT = false;
        }
        if (howtoplay && phasehowtoplay == 9)
        { if (Target.z>2.37)
            {
                Target.z = 2.37f;
                BONUSTIME = -0.3f; OUT = false;
            }
           
      
        }



            // Pushes an out target outward by a doubling step until it leaves x −3.8 to 3.95, z 0
            // to 12.5. A zero spread becomes a 0.2 step (normalized zero has magnitude 0). For
            // example z 10 goes to 10.2, 10.6, 11.4 and then 13.0, which is out.
            if (OUT)
        {
            OUT = false;
            if (increase.normalized.magnitude < 0.2)
            {
                increase = direction1 * 0.2f;
            }
            while (!OUT)
            {
            
                Target = Target + increase;


                if (Target.x< -3.8f|| Target.x > 3.95f || Target.z > 12.5f || Target.z<0)
                {
                    OUT = true;

                    persionisgonnatowin = 2;
                }
                increase *= 2;
            }

        }
        if (howtoplay)
        {
            // The tutorial keeps returns within x ±1.5.
            Target.x = Mathf.Clamp(Target.x, -1.5f, 1.5f);
        }

        UnityEngine.Debug.Log(BONUSTIME+" the bonus 1");
        Target.y = 0.07f;

        UnityEngine.Debug.Log(Target);
        isthisfromserve = false;
    }
    /// <summary>
    /// Chooses player 1's serve target inside the service box on the ball's side, grades the swipe
    /// timing like a return, and sets FAILED for an out or net serve.
    /// </summary>
    void PLAYER1SERVE()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        if (howtoplay)
        {
            Target = new Vector3(-1.4f, 0.1f, 5.8f);
            BONUSTIME = 0.15f;
            OUT = false;
            gonnaToCollideWithNet = false;
            howgood.text = "GOOD";
            howgood.gameObject.SetActive(true);
            Text myview = Instantiate<Text>(howgood, howgood.transform.position, howgood.transform.rotation);
            Destroy(myview.gameObject, 0.75f);
            myview.transform.SetParent(canvas1.transform);
            howgood.gameObject.SetActive(false);
            return;
        }
        BONUSTIME = 0;

        // The aim uses the midpoint of each axis's extremes, and a backward component is made
        // positive, so a serve always aims forward.
        Vector3 direction = new Vector3((mx + mix)/2 , 0, (my + miy)/2 );
        if (direction.z<0)
        {
            direction.z *= -1;
        }
        direction = direction.normalized;
      
        Vector3 target2,destination2;
        RaycastHit h;
        // Serving with the ball at x > 0 casts from (−1, 0, 5) against layer 11 and clamps x to
        // −3.6 to 0.1; otherwise it casts from (1, 0, 5) against layer 16 and clamps to −0.1 to
        // 3.74.
        if (BALL.transform.position.x > 0)
        {
           
            if(direction == Vector3.zero)
            {
                direction = new Vector3(-0.7f, 0, 0.7f);
            }

            target2 = new Vector3(-1, 0, 5);
            destination2 = target2 + direction;
            

            Debug.DrawRay(target2, (destination2 - target2) * 100, Color.yellow,20) ; 
            Physics.Raycast(target2, destination2 - target2,out h , 100, 1 << 11);
            Target = h.point;
            // Nudges the hit point 0.07 inward: along x unless it lies on z 6.3, then along z.
            if (direction.z >= 0)
            {
            if (Mathf.Abs(Target.z- 6.3f) > 0.00001  )
                {
                    Target.x = Target.x - 0.07f;
                }
                else
                {
                    Target.z = Target.z - 0.07f;
                }

            }
            else
            {
                if (Mathf.Abs(Target.z - 6.3f) < 0.00001)
                {
                    Target.x = Target.x + 0.07f;
                }
                else
                {
                    Target.z = Target.z - 0.07f;
                }

            }

         

            if (Target.x < -3.6f)
            {
                Target.x = -3.6f;

            }
            if (Target.x > 0.1f)
            {
                Target.x = 0.1f;

            }

        }
        else
        {
            if (direction == Vector3.zero)
            {
                direction = new Vector3(0.7f, 0, 0.7f);
            }
            target2 = new Vector3(1, 0, 5);
            destination2 = target2 + direction;


            Debug.DrawRay(target2, (destination2 - target2) * 100, Color.yellow,20);
            Physics.Raycast(target2, destination2 - target2, out h, 100, 1 << 16);
            Target = h.point;
            if (direction.z >= 0)
            {
                if (Mathf.Abs(Target.z - 6.3f) > 0.00001)
                {
                    Target.x = Target.x - 0.07f;
                }
                else
                {
                    Target.z = Target.z - 0.07f;
                }

            }
            else
            {
                if (Mathf.Abs(Target.z - 6.3f) < 0.00001)
                {
                    Target.x = Target.x + 0.07f;
                }
                else
                {
                    Target.z = Target.z - 0.07f;
                }

            }





            if (Target.x > 3.74f)
            {
                Target.x = 3.74f;
            }
            if (Target.x<-0.1f )
            {
                Target.x = -0.1f;


            }

          
        }
     
        float underTIMEATCLICK = TIMEATCLICK;
        if ((PERFECTTIME - TIMEATCLICK) >= 0.1667f)
        {
            TIMEATCLICK = PERFECTTIME - 0.1667f;
        }


        if (TIMEATCLICK <= PERFECTTIME)
        {
            TIMEATCLICK += Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100) * 0.1667f;
            if (TIMEATCLICK > PERFECTTIME)
            {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        else
        {
            TIMEATCLICK -= Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100) * 0.1667f;
            if (TIMEATCLICK < PERFECTTIME)
            {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        // Serve grades: PERFECT 0.5, GOOD 0.35, NOT BAD 0.2, otherwise −0.1, with LATE going into
        // the net and a touch more than 0.5 s early going out.
        float dif =  PERFECTTIME - TIMEATCLICK ;
        if (Mathf.Abs(dif) <= 0.005f)
        {
            BONUSTIME = 0.5f;
            howgood.text = "PERFECT";
            howgood.color = Color.red;
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
            whatkindofreturn = 1;
        }
        else if (Mathf.Abs(dif) < 0.01f)
        {
            BONUSTIME = 0.35f;
            howgood.text = "GOOD";
            howgood.color = Color.yellow;
            
            whatkindofreturn = 2;
        }
        else if (Mathf.Abs(dif) < 0.1f)
        {
            BONUSTIME =0.2f;
            howgood.text = "NOT BAD";
            howgood.color = Color.blue;
            whatkindofreturn = 3;
        }
        else
        {
            BONUSTIME = -0.1f;
            whatkindofreturn = 4;
            howgood.color = Color.black;
            if (TIMEATCLICK > PERFECTTIME)
            {
                gonnaToCollideWithNet = true;
                howgood.text = "LATE";
            }
            else
            {
              
                howgood.color = Color.green;
                if (underTIMEATCLICK  < PERFECTTIME - 0.5f)
                {
                    OUT = true;
         
                    howgood.color = Color.black;
                }
                howgood.text = "EARLY";
            }
        }
        howgood.gameObject.SetActive(true);
        Text myview1 = Instantiate<Text>(howgood, howgood.transform.position, howgood.transform.rotation);
        Destroy(myview1.gameObject, 0.75f);
      
        myview1.transform.SetParent(canvas1.transform);
        howgood.gameObject.SetActive(false);
 
        // Random.Range(1, 2) with int arguments always returns 1, so serve spread is at most one
        // unit.
        Vector3 direction1 = direction.normalized;
        Vector3 increase = direction1 * UnityEngine.Random.Range(0, 1 - Mathf.Min(1, GAMEMANAGER.Player1_Goal_TMP / 100)) * UnityEngine.Random.Range(1, 2);
        // Target is rebuilt from the raycast hit point minus the spread.
        Target = h.point - increase;
        // Serve bonus cap of 0.75.
        BONUSTIME += GAMEMANAGER.Player1_Strong_TMP / 150 ;
        BONUSTIME = Mathf.Min(BONUSTIME, 0.75f);
        // An out serve is pushed past the service box on the server's side (x up to 0.17 or −0.17,
        // z beyond 6.8 or below 0), awarding the point to player 2.
        if ( OUT && !gonnaToCollideWithNet)
        {
            OUT = false;
            if (increase.normalized.magnitude < 0.2)
            {
                increase =  direction1 * 0.2f;
            }
            while (!OUT)
            {
                Target = Target + increase;
                
                if (PLAYER1.transform.position.x > 0)
                {
                    if (Target.x < -3.8f || Target.x > 0.17f || Target.z > 6.8 || Target.z < 0)
                    {
                        OUT = true;

                        persionisgonnatowin = 2;
                    }
                }
                else
                {
                    if (Target.x > 3.95f || Target.x < -0.17f || Target.z > 6.8f || Target.z < 0)
                    {
                        OUT = true;

                        persionisgonnatowin = 2;
                    }
                }
                increase *= 2;
            }
        }
        Target.y = 0.07f;
        UnityEngine.Debug.Log("this target " + Target);

        // An out or net serve is a fault.
        if (OUT || gonnaToCollideWithNet)
        {
            FAILED = true;
        }
        isthisfromserve = true;
        }

    /// <summary>
    /// Picks the computer's serve target: a random spot deep in player 1's service box, spread and
    /// clamped by Goal, with a strength bonus, a Goal-based or online chance of the 0.5666 fast
    /// serve, and a random out.
    /// </summary>
    void COMPUTER2SERVE()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        BONUSTIME = 0;
     
        Vector3 target = Vector3.zero;
        target.z = UnityEngine.Random.Range(-5.4f, -6.24f);
        target.y = 0.07f;
        // Higher Goal widens the draw past the box edges, and clamping then piles those values
        // onto the lines. A factor of 1 draws from −5.6 to 2, so about a quarter land on −3.6 and
        // a quarter on 0.1; a factor of 0 draws from −3.6 to 0 with no clamping.
        if (!GAMEMANAGER.STANDINRIGHT)
        {
            target.x = UnityEngine.Random.Range(-3.6f - Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100) * 2, Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100) * 2);
        
          if (target.x < -3.6f)
            {
                target.x = -3.6f;

            }
            if (target.x > 0.1f)
            {
                target.x = 0.1f;

            }


        }
        else
        {
            target.x = UnityEngine.Random.Range(-Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100) * 2, 3.74f + Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100) * 2);
      
            if (target.x > 3.74f)
            {
                target.x = 3.74f;
            }
            if (target.x < -0.1f)
            {
                target.x = -0.0f;


            }


        }
        // Spread is measured along the line from a point in front of the service line on the
        // server's side.
        Vector3 direction;
        if (BALL.transform.position.x > 0)
        {
            direction = target - new Vector3(-2, 0.07f, -4.4f);
            
        }
        else
        {
            direction = target - new Vector3(2, 0.07f, -4.4f);
         
        }

        direction = direction.normalized;

        Vector3 increase = direction * UnityEngine.Random.Range(0, 1 - Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100)) *2;
        target = target - increase;

        Target = target;

        BONUSTIME = GAMEMANAGER.Player2_Strong / 150  ;
        // Random.Range(0, 100) gives 0–99, so Goal 60 gives the fast serve when the draw is ≤ 30,
        // 31 times in 100.
        if (UnityEngine.Random.Range(0, 100) <= GAMEMANAGER.Player2_Goal *1f/2)
        {
            BONUSTIME = 0.5666f;

        }
        
        // Online, the bet-based chance can also force the fast serve.
        if (GAMEMANAGER.isOnline)
        {
            if (UnityEngine.Random.Range(0, 100) <= chance)
            { BONUSTIME = 0.5666f; }

        }



        // Fast serves show a red trail.
        if (BONUSTIME >= 0.5)
        {
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;

        }
        
        // A negative draw marks the serve as out; the negative part of the range narrows as Goal
        // grows.
        float ran = UnityEngine.Random.Range(-2 * (100 - GAMEMANAGER.Player2_Goal) / 100, GAMEMANAGER.Player2_Goal+10);

     

        // The out push doubles the step before each move and tests player 1's service box on the
        // server's side.
        if (ran < 0)
        {
            if (increase.normalized.magnitude < 0.2)
            {
                increase = direction * 0.2f;
            }
            while (!OUT)
            {
                increase *= 2;
                Target = Target + increase;
                if (PLAYER2.transform.position.x > 0)
                {
                    if (Target.x < -3.8f || Target.x > 0.5f || Target.z < -6.8f || Target.z > 0)
                    {
                        OUT = true;

                        persionisgonnatowin = 1;
                    }
                }
                else
                {
                    if (Target.x > 3.95f || Target.x < -0.5f || Target.z < -6.8f || Target.z > 0)
                    {
                        OUT = true;

                        persionisgonnatowin = 1;
                    }
                }
            }

        }
        Target.y = 0.07f;

        if (UnityEngine.Random.Range(0, 5) > 4)
        {
            gonnaToCollideWithNet = true;
        }
        else
        {
            gonnaToCollideWithNet = false;
        }
        // An out or net serve is a fault.
        if (OUT || gonnaToCollideWithNet)
        {
            FAILED = true;
        }

    }
    /// <summary>
    /// Spot a player stands on to hit a ball at target: behind the target toward the player's own
    /// baseline and to the side the player comes from. For example player 1 at x 1 with target (2,
    /// h, −8) gets (1.15, h, −8.85).
    /// </summary>
    Vector3 realtarget(Vector3 pos , Vector3 target, int whichplayer)
    {
        if (whichplayer == 1)
        {
            if (pos.x < target.x)
            {
                return target - new Vector3(0.85f, 0f, 0.85f);
            }
            else
            {
                return target + new Vector3(0.9f, 0f, -0.8f);
            }
        }
        else
        {
            if (pos.x < target.x)
            {
                return target + new Vector3(-0.9f, 0f, 0.8f);
            }
            else
            {
                return target + new Vector3(0.85f, 0f, 0.85f);
                
            }
        }
    }
    /// <summary>
    /// Chooses the computer's rally shot. The tutorial phases 3, 6 and 9 get fixed targets and
    /// advance the tutorial; otherwise a target zone is drawn from where the ball is and where the
    /// computer stands, then spread by Goal, sped up by strength and the random boosts, and
    /// possibly sent out or into the net.
    /// </summary>
    void COMPUTERTURN()
    {
        bool netrushing = false;
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        // Each tutorial return moves to the next phase and sets the time its pause or ending
        // starts (0.6, 0.85 or 0.3 s ahead).
        if (howtoplay && phasehowtoplay==3)
        {
            phasehowtoplay = 4;
            thowtoplay = Time.time + 0.6f;
            Target = new Vector3(-1.4f, 0.07f, -10.8f);
            BONUSTIME = 0.2f;
            OUT = false;
            gonnaToCollideWithNet = false;
            return;
        }
        if (howtoplay && phasehowtoplay == 6)
        {
            phasehowtoplay = 7;
            thowtoplay = Time.time + 0.85f;
            Target = new Vector3(-1.4f, 0.07f, -10.8f);
            BONUSTIME = 0f;
            OUT = false;
            gonnaToCollideWithNet = false;
            return;
        }
        if (howtoplay && phasehowtoplay == 9)
        {
            phasehowtoplay = 10;
            thowtoplay = Time.time + 0.3f;
            Target = new Vector3(2f, 0.07f, -3.8f);
            BONUSTIME = 0.5f;
            OUT = false;
            gonnaToCollideWithNet = false;
            return;
        }

        BONUSTIME = 0;
        Vector3 origin;

        // Returning a serve: after a PERFECT serve the computer aims into the middle; otherwise
        // the zone depends on which side of the ball the computer stands.
        if (isthisfromserve)
        {
            if (whatkindofreturn ==1)
            {
                Target.y = 0.07f;
                Target.x = UnityEngine.Random.Range(-1.5f, 1.5f);
                Target.z = UnityEngine.Random.Range(-8.35f, -11.89f);
                origin = new Vector3(0, 0.07f, -5.4f);
            }else   if (BALL.transform.position.x > 0)
            {
                if (PLAYER2.transform.position.x  > BALL.transform.position.x)
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(-3.6f, -2f);
                    BONUSTIME += 0.3f;
                    origin = new Vector3(-2, 0.07f, -5.4f);
                    if (UnityEngine.Random.Range(0,10)>5)
                    {
                        Target.z = UnityEngine.Random.Range(-8.35f, -3f);
                        if (Target.z >= -6.4f)
                        {
                            Target.z = -6.4f;
                        }
                        Target.y = 0.07f;
                        Target.x = -3.6f;
                        BONUSTIME -= 0.2f;

                    }

                }
                else
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(2f, 3.6f);
                    origin = new Vector3(2, 0.07f, -5.4f);
                }
            }
            else
            {
                if (PLAYER2.transform.position.x > BALL.transform.position.x)
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(2f, 3.6f);
                    origin = new Vector3(2, 0.07f, -5.4f);
                    BONUSTIME -= 0.2f;
                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                        Target.y = 0.07f;
                        Target.x = UnityEngine.Random.Range(-3.6f, -2f);
                        origin = new Vector3(-2, 0.07f, -5.4f);
                        BONUSTIME += 0.4f;

                    }
                }
                else
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(2f, 3.6f);
                    BONUSTIME += 0.3f;
                    origin = new Vector3(-2, 0.07f, -5.4f);

                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        Target.z = UnityEngine.Random.Range(-8.35f, -3f);
                        if (Target.z >= -6.4f)
                        {
                            Target.z = -6.4f;
                        }
                        Target.y = 0.07f;
                        Target.x = 3.6f;
                        BONUSTIME -= 0.1f;
                        origin = new Vector3(2, 0.07f, -5.4f);

                    }
                }


            }

        }
        else if (BALL.transform.position.z >2)
        {
            // Ball deep in the computer's half (z > 2): after a PERFECT player 1 shot it sometimes
            // aims wide of the middle with a slower ball, and from near the middle it aims for a
            // corner.
            if (whatkindofreturn == 1 && UnityEngine.Random.Range(0, 10) > 5)
            {
                Target.y = 0.07f;
                Target.x = UnityEngine.Random.Range(-2.5f, 2.5f);
                Target.z = UnityEngine.Random.Range(-8.35f, -11.89f);
                BONUSTIME -= 0.2f;
                origin = new Vector3(0, 0.07f, -5.4f);

            }
            else if (Mathf.Abs(BALL.transform.position.x) <1.2f)
            {
                Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                Target.y = 0.07f;
                Target.x = UnityEngine.Random.Range(2f, 3.6f);
                origin = new Vector3(0, 0.07f, -5.4f);
                if (UnityEngine.Random.Range(0, 10) > 5)
                {
                    Target.x = UnityEngine.Random.Range(-3.6f, -2f);

                }
                BONUSTIME += 0.3f;
            }
            else   if (BALL.transform.position.x > 0)
            {
                if (PLAYER2.transform.position.x  > BALL.transform.position.x)
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(-3.6f, -2f);
                    origin = new Vector3(-2, 0.07f, -5.4f);
                    
                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        Target.z = UnityEngine.Random.Range(-11.35f, -3f);
                        if (Target.z >= -9.4f)
                        {
                            Target.z = -9.4f;
                        }
                        Target.y = 0.07f;
                        Target.x = -3.6f;
                        BONUSTIME -= 0.2f;
                    }

                    BONUSTIME += 0.3f;
                }
                else
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(2f, 3.6f);
                    origin = new Vector3(2, 0.07f, -5.4f);
                    BONUSTIME -= 0.1f;

                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        Target.z = UnityEngine.Random.Range(-11.35f, -9f);
                        Target.y = 0.07f;
                        Target.x = UnityEngine.Random.Range(-2.5f, 1f);
                        BONUSTIME += 0.3f;
                    }
                }
            }
            else if (PLAYER2.transform.position.x > BALL.transform.position.x)
            {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(2f, 3.6f);
                    origin = new Vector3(2, 0.07f, -5.4f);
                    BONUSTIME +=0.3f;

                    if (UnityEngine.Random.Range(0, 10) > 5)
                    {
                        Target.z = UnityEngine.Random.Range(-11f, -3f);
                        if (Target.z >= -9.4f)
                        {
                            Target.z = -9.4f;
                        }
                        Target.y = 0.07f;
                        Target.x = 3.6f;
                        BONUSTIME -= 0.2f;
                        origin = new Vector3(2, 0.07f, -5.4f);

                    }
                else if (UnityEngine.Random.Range(0, 10) > 5)
                {
                    Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                    Target.y = 0.07f;
                    Target.x = UnityEngine.Random.Range(-3.6f, -2f);
                    origin = new Vector3(-2, 0.07f, -5.4f);
                    BONUSTIME -= 0.2f;

                }
            }
            else if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
            {
                Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                Target.y = 0.07f;
                Target.x = UnityEngine.Random.Range(-3.6f, -2f);
                origin = new Vector3(-2, 0.07f, -5.4f);
            }
            else
            {
                Target.z = UnityEngine.Random.Range(-9.35f, -11.89f);
                Target.y = 0.07f;
                Target.x = UnityEngine.Random.Range(2f, 3.6f);
                origin = new Vector3(2, 0.07f, -5.4f);
                BONUSTIME += 0.4f;

                if (UnityEngine.Random.Range(0, 10) > 5)
                {
                    Target.z = UnityEngine.Random.Range(-11f, -3f);
                    if (Target.z >= -9.4f)
                    {
                        Target.z = -9.4f;
                    }
                    Target.y = 0.07f;
                    Target.x = 3.6f;
                    BONUSTIME -= 0.2f;
                }
            }

        }
        else if (PLAYER2.transform.position.x < BALL.transform.position.x)
        {
            // Ball close to the net: a soft shot to the side away from where the computer stands,
            // 8 to 11.2 units deep.
            Target.x = UnityEngine.Random.Range(-2f, 0f);
            Target.y = 0.07f;
            Target.z = UnityEngine.Random.Range(-8f, -11.2f);
            origin = new Vector3(0, 0.07f, -5.4f);
        }
        else
        {
            Target.x = UnityEngine.Random.Range(0f, 2f);
            Target.y = 0.07f;
            Target.z = UnityEngine.Random.Range(-7f, -10.2f);
            origin = new Vector3(0, 0.07f, -5.4f);
        }
        // Same spread rule as the serve, measured from the chosen origin.
        Vector3 direction = Target - origin;
   
        direction = direction.normalized;
        Vector3 increase = direction * UnityEngine.Random.Range(0, 1 - Mathf.Min(1, GAMEMANAGER.Player2_Goal / 100)) * 2;
        Target = Target - increase;
        float ran = UnityEngine.Random.Range(-2 * (100 - GAMEMANAGER.Player2_Goal) / 100, GAMEMANAGER.Player2_Goal + 10);

   
            // Strength adds Player2_Strong/150 to the zone's bonus.
            BONUSTIME += GAMEMANAGER.Player2_Strong / 150  ;

 
        if (GAMEMANAGER.isOnline)
        {
            if (UnityEngine.Random.Range(0, 100) <= chance)
            { BONUSTIME = 0.5666f; }

        }

        if (netrushing)
        {
            BONUSTIME = -0.5f + GAMEMANAGER.Player2_Strong / 150;

        }
        // With a chance of about Goal/2 percent the shot becomes the 0.5666 fast shot, overriding
        // the earlier bonus.
        if (UnityEngine.Random.Range(0, 100) <= GAMEMANAGER.Player2_Goal *1f/2)
        {
            BONUSTIME = 0.5666f;


        }
      
        // Returning a PERFECT serve costs 0.6 of bonus, slowing the reply.
        if (whatkindofreturn == 1 && isthisfromserve)
        {
            BONUSTIME -= 0.6f;
        }
        if (BONUSTIME >= 0.5)
        {
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;

        }
        // A negative draw pushes the target past x −3.8 or 3.95, or beyond z −12.5, and awards the
        // point to player 1.
        if (ran  < 0 )
        {
    
            if (increase.magnitude < 0.2)
            {
                increase = direction * 0.2f;
            }
            while (!OUT)
            {
                increase *= 2;
                Target = Target + increase;
                if (Target.x < -3.8f || Target.x > 3.95f || Target.z < -12.5f)
                {
                    OUT = true;

                    persionisgonnatowin = 1;

                }



            }

        }
       
        UnityEngine.Debug.Log(BONUSTIME + " the bonus 2 êf"+Target);


        Target.y = 0.07f;
        // Random.Range(0, 5) ≥ 4 succeeds 1 time in 5, and only when the draw was not positive.
        if (UnityEngine.Random.Range(0, 5) >= 4 && ran<=0)
        {
            gonnaToCollideWithNet = true;
        }
        else
        {
            gonnaToCollideWithNet = false;

        }
    }
    /// <summary>
    /// Half the time (draws 0–4 of 0–9) it does nothing; otherwise it flips Target.x so it lies on
    /// the opposite side of x = 0 from the ball.
    /// </summary>
    void nicereturn()
    {
        if (UnityEngine.Random.Range(0, 10) < 5)
        {
            return;
        }

        if (rb.transform.position.x > 0)
        {
            if (Target.x > 0)
            {
                Target.x *= -1;
            }
        }
        else
        {
            if (Target.x < 0)
            {
                Target.x *= -1;
            }
        }

    }
    /// <summary>
    /// Launch velocity for a fixed elevation angle from the range formula v = √(d·g / sin 2a), with
    /// the distance corrected for height. For example d 10 at 45° gives about 9.9.
    /// </summary>
    Vector3 BallisticVelocity_angle(Vector3 target, float angle)
    {
        Vector3 dir = target - BALL.transform.position;  // get target direction
        float h = dir.y;  // get height difference
        dir.y = 0;  // retain only the horizontal difference
        float dist = dir.magnitude;  // get horizontal distance
        float a = angle * Mathf.Deg2Rad;  // convert angle to radians
        dir.y = dist * Mathf.Tan(a);  // set dir to the elevation angle
        dist += h / Mathf.Tan(a);  // correct for small height differences
        float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));
        return vel * dir.normalized;
    }
    /// <summary>
    /// Maps a value to a bonus: below 0.1 gives 0.5, below 0.2 gives 0.4, below 0.3 gives 0.3,
    /// below 0.4 gives 0.4, below 0.5 gives 0, below 0.7 gives −0.2, and anything else −0.17. For
    /// example 0.15 gives 0.4.
    /// </summary>
    void UPDATEBONUS(float tmp)
    {
        if (tmp < 0.1)
        {
            BONUSTIME = 0.5f;
        }

        else if (tmp < 0.2)
        {
            BONUSTIME = 0.4f;

        }
        else if (tmp < 0.3)
        {
            BONUSTIME = 0.3f;

        }
        else if (tmp < 0.4)
        {
            BONUSTIME = 0.4f;

        }
        else if (tmp < 0.5)
        {
            BONUSTIME = 0;
        }
        else if (tmp < 0.7)
        {
            BONUSTIME = -0.2f;
        }
        else
        {
            BONUSTIME = -0.17f;
        }
    }
    /// <summary>
    /// Velocity that reaches target's x and z in time seconds and lands at height 0.07. The
    /// horizontal parts are displacement/time.
    /// </summary>
    Vector3 BallisticVelocity_time(Vector3 target, float time)
    {
        float t11 = BALL.transform.position.y - 0.07f;
        float tmp;


        // Both branches give v_y = g·t/2 − h/t, where h is the height above 0.07, so y + v_y·t −
        // g·t²/2 = 0.07. For example h 2.8 and t 0.5 give 2.45 − 5.6 = −3.15.
        if ((time * time * 0.5f * 9.81f ) <= t11)
        {

            tmp = -(((t11) - (time) * (time) * 0.5f * 9.81f) / (time));
        }
        else
        {

            float fallTerm = (time) * (time) * 9.81f;
            float heightFactor = 2;
            tmp = (fallTerm - heightFactor * (t11)) / (19.62f * (time));
            tmp *= 9.81f;
        }
        return new Vector3((target.x - BALL.transform.position.x) / time, tmp, (target.z - BALL.transform.position.z) / time);
    }
    void LateUpdate()
    {

    }
    /// <summary>
    /// Spends saved energy on a one-point boost of player 1's speed (t = 1), Goal (2) or Strength
    /// (3); it is disabled online.
    /// </summary>
    public void Increase(int t)
    {
        if (GAMEMANAGER.isOnline)
        {
            return;
        }
        int c = PlayerPrefs.GetInt("myenergy");


        // Too little energy for the option plays the negative sound and stops here.
        if (t==1 && c< 20)
        {
            AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
            return;
        }
        else if (t == 2  && c<50)
        {
            AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
            return;
        }
        else if (t == 3 && c < 50)
        {
            AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
            return;
        }
        AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
        // A boost applies only when the stat is below 100 and at least 50 energy remain: the stat
        // goes to 100 and 50 energy is deducted. A speed boost also recomputes the speed to 17.
        if (t == 1)
        {
            if (GAMEMANAGER.Player1_Speed_TMP < 100 && c >= 50)
            {
                GAMEMANAGER.Player1_Speed_TMP = 100;
                c -= 50;
                GetComponent<SceneController>().Player1_Speed = 2f + Mathf.Min(1f, GAMEMANAGER.Player1_Speed_TMP / 100f) * 15f;
                AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
            }
        }
        else if (t == 2)
        {
            if (GAMEMANAGER.Player1_Goal_TMP < 100 && c >= 50)
            {
                GAMEMANAGER.Player1_Goal_TMP = 100;
                c -= 50;
                AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
            }
        }
        else if (t == 3)
        {
            if (GAMEMANAGER.Player1_Strong_TMP < 100&& c >= 50)
            {
                GAMEMANAGER.Player1_Strong_TMP = 100;
                AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
                c -= 50;
            }
        }



        // The remaining energy is saved straight away.
        PlayerPrefs.SetInt("myenergy", c);
        PlayerPrefs.Save();


    }
    /// <summary>
    /// Shows the serve banner: after 0.05 s it sets displayscore, which limits FixedUpdate to the
    /// in-hand bounce, fills the Canvas child "INFO" with the server's name, and 2 s later hides it
    /// and resumes play.
    /// </summary>
    IEnumerator display()
    {
        yield return new WaitForSeconds(0.05f);
        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        gm.displayscore = true;

        GameObject tmp = GameObject.Find("Canvas");
        foreach (Transform child in tmp.transform)
        {
            if (child.name == "INFO")
            {
                if (gm.Player1Turn)
                {
                    child.GetChild(0).GetComponent<Text>().text = "Serve " + gm.Player1_Name;
                }
                else
                {
                    child.GetChild(0).GetComponent<Text>().text = "Serve " + gm.Player2_Name;
                }

                child.gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(2f);
        gm.displayscore = false;
        foreach (Transform child in tmp.transform)
        {
            if (child.name == "INFO")
            {
                child.gameObject.SetActive(false);
            }
        }
    }
    public void startCo()
    {
        StartCoroutine("display");
    }
    /// <summary>
    /// Posts the text of chat button c as player 1's bubble, 140 px toward the middle and 100 px
    /// above the player, for 3.5 s.
    /// </summary>
    public void messagepress(int c)
    {
        Image msg = Instantiate(message, Vector3.zero, Quaternion.identity);
        msg.gameObject.transform.SetParent(canvas1.transform);
        msg.gameObject.transform.GetChild(0).GetComponent<Text>().text = messagepanel.transform.GetChild(c).transform.GetChild(0).GetComponent<Text>().text;
        Vector2 tmp = (Vector2)Camera.main.WorldToScreenPoint(PLAYER1.transform.position);
        if (PLAYER1.transform.position.x > 0)
        {
            msg.transform.position = new Vector3(tmp.x - 140, tmp.y + 100);
        }
        else
        {
            msg.transform.position = new Vector3(tmp.x + 140 , tmp.y + 100);
        }

        Destroy(msg.gameObject, 3.5f);
    }
    /// <summary>
    /// Fills the four chat buttons with one phrase each from consecutive blocks of five (indices
    /// 0–4, 5–9, 10–14, 15–19), taken from the win list when player 1 wins the point.
    /// </summary>
    public void showmessagebutton()
    {

        string[] winmessage = new string[] { "Ohhhhh", "perfect", "i am so good", "that was my real skill", "you are unlucky", "better next time", "sorry", "i am crazy", "you should play more", "i am very good", "my shot is unbelieveable", "it is unreturnable", "you need more level bro", "i am the champion", "i am the best", "your fault", "not my fault bro","don't give up","you are very chicken bro","you are too easy bro" };
        string[] losemessage = new string[] { "Hmnmmmmmmmmmm", "it was a nice shot", "it was close", "i am unlucky", "i will try next time", "it was bad", "why u so good bro", "i should play more", "you are good bro", "your shot is unbelievealbe bro", "my bad", "i need more level", "i am never the loser", "this is not easy bro", "it is my fault", "not my fault bro", "i never give up","not me for now","it was too hard bro","nothing is impossible bro" };
        messagepanel.gameObject.SetActive(true);

        if (persionisgonnatowin==1)
        {
            messagepanel.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text =winmessage[(int)UnityEngine.Random.Range(0f, 4.99f)];
            messagepanel.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)UnityEngine.Random.Range(5f, 9.99f)];
            messagepanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)UnityEngine.Random.Range(10f, 14.99f)];
            messagepanel.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)UnityEngine.Random.Range(15f, 19.99f)];
        }
        else
        {
            messagepanel.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)UnityEngine.Random.Range(0f, 4.99f)];
            messagepanel.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)UnityEngine.Random.Range(5f, 9.99f)];
            messagepanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)UnityEngine.Random.Range(10f, 14.99f)];
            messagepanel.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)UnityEngine.Random.Range(15f, 19.99f)];
        }
    }
    /// <summary>
    /// Leaves attract mode and starts play: it clears the audience, stops the crowd, hides canvas2,
    /// shows the serve banner or the first tutorial hint, requests a fresh point, and fixes the
    /// camera with its motor disabled.
    /// </summary>
    public void ready()
    {
        GameObject.Find("AudienceController").GetComponent<audiencecontroller>().delete();
        mainmenu.gameObject.SetActive(true);
        isDemo = true;
        AudioManager.instance.CROWD.Stop();
        canvas2.SetActive(false);
        if (!howtoplay)
        {
            startCo();
        }
        else
        {
            phasehowtoplay = 1;
            howtoplaytext.gameObject.SetActive(true);
            howtoplayimage.gameObject.SetActive(true);
        }
        isDemo = false;
        GAMEMANAGER.NewPoint = true;
        cm.transform.position = new Vector3(0f, 17.14f, -44.34f);
        cm.GetComponent<CameraMotor>().enabled = false;
        cm.transform.rotation = Quaternion.Euler(new Vector3(23.31f, 0, 0));
    }
}
