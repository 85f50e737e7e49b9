/*
 * Runs one tennis match scene in which FixedUpdate acts as a state machine. When
 * GameManager.NewPoint is set, it respawns both players and the ball. It then takes the local
 * player's toss, swipe and serve, or their movement and return swipe, and resolves missed returns,
 * faults, net balls and outs into GameManager.WhoWinLastPoint. A shot runs from touch samples
 * through PLAYER1SERVE/PLAYER2SERVE or PLAYER1RETURN/PLAYER2RETURN, which set Target, BONUSTIME,
 * OUT and gonnaToCollideWithNet, then through UpT and BallisticVelocity_time, which turn Target
 * into a velocity that the net loops then reshape vertically. Timing is graded by comparing
 * TIMEATCLICK with PERFECTTIME, the predicted moment to swing. Online, each peer drives only its
 * own side (GameManager.WhoIAm) and reports through the InterfaceDatas found in matchready, which
 * must run before any rally code because FixedUpdate stops while that reference is null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
/// <summary>
/// The public fields serve two roles: they are inspector references, and they hold the per-point
/// state shared by FixedUpdate, the shot methods and the UI callbacks. Most of the flags are put
/// back to their starting values in the NewPoint block of FixedUpdate, so a new field that must not
/// leak between points needs resetting there.
/// </summary>
public class SceneControllerOnlineFinal : MonoBehaviour
{
    public GameObject canvas1;
    public GameObject canvas2;
    public Texture ima;
    /// <summary>
    /// Static flag that each struck shot sets to true. FixedUpdate clears it once Time.time passes
    /// timeToCollide + 0.05 and drops a short-lived Shade object at Target. This only happens when
    /// the ball is not headed into the net and no Shade exists yet, so at most one marker shows per
    /// shot.
    /// </summary>
    public static bool hitted = false;
    public bool phase_begin;
    public bool phase_toss = false;
    public bool phase_finish = false;
    public Rigidbody rb;
    /// <summary>
    /// Set to false by every shot and back to true the first time the ball comes within 0.3 of z =
    /// 0. At that moment FixedUpdate re-solves the vertical speed once, so the ball still reaches
    /// height 0.07 at timeToCollide. Respawn sets it to true so nothing is adjusted before the
    /// first shot.
    /// </summary>
    public bool didAdjustBall;
    /*test*/
    public  Text perfectTime;
    public Text timeAtClick;
    public Text deltaTime;
    /// <summary>
    /// t1 first stores the Time.time of the toss click, which gates the swipe (0.2 s, or 1 s in the
    /// tutorial) and the 4 s timeout. Serve code then overwrites it with the time the ball needs to
    /// reach z = 0, and the net height loops use that value.
    /// </summary>
    public float t1, t2;
    /// <summary>
    /// K and the debug Text fields above are written but never read by this class; only the timing
    /// texts get values, on each serve and hit.
    /// </summary>
    public float K = 0f;
    private Vector3 offsets;
    public GameObject Shade;
    public bool case3 = false;
    public GameObject PLAYER1;
    public GameObject PLAYER2;
    public GameObject BALL;
    public Camera cm;
    public float timeatbeginingstage = 0f;
    /// <summary>
    /// Time of the touch that starts a swing. The shot methods shift it toward PERFECTTIME
    /// according to the hitter's goal stat before grading it.
    /// </summary>
    public float TIMEATCLICK = 0f;
    /// <summary>
    /// Predicted time at which the hit animation should start for the current ball. It is -1 right
    /// after respawn, and the missed-return check skips while it holds that value. Every shot
    /// recomputes it as Time.time + TIME_TRAVEL + time after the bounce − 0.1667.
    /// </summary>
    public float PERFECTTIME = 0f;
    /// <summary>
    /// Ball height 0.17 s after its bounce (plus 0.07 on returns). It becomes DESTINATION.y briefly
    /// and is used for the debug rays, and it is reset to 0.9 on respawn.
    /// </summary>
    public float H1 = 0f;
    /// <summary>
    /// Seconds taken off the flight time, so a larger value gives a faster, flatter shot. The
    /// grade, the strength stat, computer rolls and tutorial overrides set it before it is
    /// subtracted from TIME_TRAVEL.
    /// </summary>
    public float BONUSTIME;
    public float TIMEDIDANIMATED = 0;
    /// <summary>
    /// Time.time at which the current shot should land on Target. The landing marker and the
    /// mid-flight vertical re-solve both count down to it.
    /// </summary>
    public float timeToCollide;
    /// <summary>
    /// True when the current shot has been decided to end in the net, either through a late swing
    /// or a computer roll. It switches the height loops to keep the ball below 0.9 at the net
    /// instead of above 1.18.
    /// </summary>
    public bool gonnaToCollideWithNet = false;
    /// <summary>
    /// Set once the ball actually reaches |z| ≤ 0.3 on a net-bound shot. After that the ball is
    /// bounced back at speed 2 and the net outcome branch takes over.
    /// </summary>
    public bool didCollideWithNet = false;
    public Slider Slider;
    public Vector3 default_position;
    public Vector3 walk_destination;
    public Vector3 shot_destination;
    public Vector3 BEGIN_VELOCITY;
    public Vector3 PLAYER1DESTINATION;
    public Vector3 PLAYER2DESTINATION;
    public Vector3 DESTINATION;
    public Vector3 MoveDirection;
    public Vector3 MoveDirectionPlayer1;
    public Vector3 MoveDirectionPlayer2;
    public float myTimer = 0f;
    public bool toss_ended = false;
    /// <summary>
    /// Flight time of the current shot in seconds. UpT sets it to the distance to Target divided by
    /// 25; BONUSTIME is then subtracted, and the result is never allowed below 0.1.
    /// </summary>
    public float TIME_TRAVEL = 0f;
    /// <summary>
    /// Carries a first fault across the respawn. While it is true the NewPoint block skips
    /// refreshing speeds, stat bars and score texts, and starts number_of_fail at 1 instead of 0.
    /// </summary>
    public bool faultRemember = false;
    /// <summary>
    /// Screen position where the current swipe began. Each later sample is taken relative to it and
    /// then normalized.
    /// </summary>
    public Vector2 swipe_beginingpoint;
    public Vector2 swipe_endingpoint;
    public int count_begining_stages = 0;
    public bool acceptable = false;
    public bool click_toss = false;
    public bool click_swipe = false;
    /// <summary>
    /// True from respawn until a serve is struck. While it is true the rally branch runs the toss
    /// and serve input code instead of the movement and return code.
    /// </summary>
    public bool FIRST_STAGE;
    public bool atbeginingstage = false;
    public float timeDidCollideWithNet = 0f;
    public bool CLICKED = false;
    public bool DONE = false;
    /// <summary>
    /// Marks the current serve as a fault. The serve methods set it when a serve will go out or
    /// into the net, and the height check sets it when the ball is below 1.5 at swing time.
    /// </summary>
    public bool FAILED = false;
    /// <summary>
    /// Faults on the current point; reaching 2 is a double fault and gives the point to the
    /// receiver. It is incremented in the height check, the out branch and the net collision.
    /// </summary>
    public int number_of_fail = 0;
    /// <summary>
    /// Player number (1 or 2) who takes the point when the pending outcome resolves. The forced-out
    /// loops and each outcome branch set it, and the chat bubbles read it to choose between win and
    /// lose lines.
    /// </summary>
    public int persionisgonnatowin;
    public bool howtoplay;
    public float timehowtoplay = 0f;
    /// <summary>
    /// Tutorial step. ready sets it to 1, the serve swipe turns 2 into 3, COMPUTERTURN turns 3 into
    /// 4, 6 into 7 and 9 into 10, and the return touch turns 5 into 6 and 8 into 9. Phases 4 and 7
    /// freeze the ball, and phase 10 ends the tutorial one second after thowtoplay.
    /// </summary>
    public int phasehowtoplay = 0;
    /// <summary>
    /// True when player 1 is the next to strike. Every shot flips it, so right after player 1 hits
    /// it is false and player 2 becomes the moving receiver.
    /// </summary>
    public bool Player1HittingTurn;
    /// <summary>
    /// Set by the receiver's touch, or preset for a computer player 2. Together with
    /// isReachedDestination it is required before the hit animation may start.
    /// </summary>
    public bool HAVECLICKEDINNEWPHASE = false;
    /// <summary>
    /// Set when the hit animation starts. The shot itself is computed 0.1667 s later, and the
    /// missed-return check only fires while this is still false.
    /// </summary>
    public bool DIDANIMATED = false;
    /// <summary>
    /// One-shot guard for the celebration in each outcome branch. Respawn sets it to true, and the
    /// first pass through a branch plays cheers and animations and then clears it.
    /// </summary>
    public bool ANIMATEDWON;
    public bool ANIMATEDLOST;
    /// <summary>
    /// Set by PLAYER1RETURN on a backward swipe and read in the same shot, where it makes player
    /// 2's intercept search try the earlier volley points even when the normal destination is
    /// reachable.
    /// </summary>
    public bool computerNetRushing = false;
    public bool isReachedDestination = false;
    public float thowtoplay;
    /// <summary>
    /// Landing point of the current shot, with y 0.07 once a shot method finishes. During tutorial
    /// freezes it temporarily holds the ball's velocity so that the resume can restore it.
    /// </summary>
    public Vector3 Target;
    public bool isServe = false;
    /// <summary>
    /// Vertical speed just after the bounce: the landing vertical speed times −0.75. For example, a
    /// landing speed of −7.11 gives 5.33 upward.
    /// </summary>
    public static float yCollision;
    public Toggle Player1NetRushing;
    public Toggle Player2NetRushing;
    private GameManager GAMEMANAGER;
    /// <summary>
    /// Random integer from 1 to 6 rolled at each respawn; it is not read anywhere in this class.
    /// </summary>
    public float timeOnline;
    public float timetest = 0;
    /// <summary>
    /// Run speeds in units per second: 5 plus up to 10 from the stat. A stat of 40 gives 9, and 100
    /// or more gives 15.
    /// </summary>
    public float Player2_Speed = 0;
    public float Player1_Speed = 0;
    /// <summary>
    /// Percentage rolled once in Start. Online, each computer shot whose own 0–99 roll is at or
    /// below it gets the strong BONUSTIME of 0.5666.
    /// </summary>
    public float chance;
    /*sounds*/
    public AudioClip hitball;
    public AudioClip Out;
    public AudioClip Point30_40;
    private GameObject court;
    
    private AudioSource source;

    public Vector3 a2;
    public Vector3 a1 = Vector3.zero;
    /// <summary>
    /// Time.time when a fault was detected, or −1 before any. The fault branch waits two seconds
    /// from this time before moving on.
    /// </summary>
    public float time_detect_out_or_fail;
    /// <summary>
    /// mx/mix and my/miy hold the largest and smallest x and y of the normalized swipe samples. −10
    /// marks "no sample yet", which works because a normalized vector's components lie in [−1, 1].
    /// Start sets z to −1.
    /// </summary>
    public float z, mx, my, mix, miy;
    public Image INFO;
    public Text fault_text;
    public Text energy;
    private int previous;
    public bool OUT = false;
    public bool isDemo;
    public bool audience;
    public bool delete;
    /// <summary>
    /// True when the receiver cannot cover the distance to its destination, at its speed, before
    /// PERFECTTIME + 0.1667. Within 0.2 s of PERFECTTIME it plays the "return123" lunge once and
    /// clears itself.
    /// </summary>
    public bool cant;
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
    /// <summary>
    /// Local player's InterfaceDatas, found in matchready. It stays null until then, and
    /// FixedUpdate returns before any outcome or rally code while it is null.
    /// </summary>
    private InterfaceDatas interf;
    /// <summary>
    /// One-shot guards for the four outcome network calls of a point. They are cleared on every
    /// respawn, so each call goes out at most once per point even though the branch runs every
    /// physics step.
    /// </summary>
    public bool did1;
    public bool did2;
    public bool did3;
    public bool did4;
    public Text player1name;
    public Text player2name;
    public Text player1set;
    public Text player2set;
    public Text player1game;
    public Text player2game;
    public Text player1point;
    public Text player2point;
    public Text tmp;
    /// <summary>
    /// Set to 1 when player 1 serves the point and to 0 otherwise.
    /// </summary>
    public Slider who;
    public GameObject c1;
    public GameObject c2;
    public GameObject c3;
    public GameObject c;
    public GameObject AudienceController;
    public Button mainmenu;
    /// <summary>
    /// Clearing interf here keeps FixedUpdate in its pre-match paths until matchready finds the
    /// local network player.
    /// </summary>
    void Awake() {
        interf = null;
    }
    /// <summary>
    /// Sets the scene up once: toggles, the tutorial flag, the camera for player 2, hidden parts of
    /// both character templates, the court variant, run speeds, zeroed match statistics and player
    /// 2's stat bars.
    /// </summary>
    void Start()
    {
        Player1NetRushing.isOn = false;
        Player2NetRushing.isOn = false;
        // Integer overload, so the value is 0 to 99. It later caps the online strong-shot roll.
        chance = Random.Range(0, 100);
        // The tutorial runs only when the stored "howtoplay" key is exactly 1; any other value,
        // including a missing key, skips it.
        if(PlayerPrefs.GetInt("howtoplay") == 1) {
            howtoplay = true;
        }
        else {
            howtoplay = false;
        }
        // The scene starts in its intro mode: the ball bounces idly and FixedUpdate returns before
        // the game logic until ready sets this to false.
        isDemo = true;
        faultRemember = false;
        didAdjustBall = true;
        source = GetComponent<AudioSource>();
        GAMEMANAGER = GameObject.Find("GameManager").GetComponent(typeof(GameManager)) as GameManager;
        // Only a real online player 2 gets the camera mirrored across z = 0 and turned around, so
        // that peer views the court from the other end. ready repeats the same flip after it
        // resets the camera.
        if (GAMEMANAGER.WhoIAm == 2 && GAMEMANAGER.isOnline == true && GAMEMANAGER.fakeOnline == false)
        {
            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y, cm.transform.position.z * -1);
            cm.transform.rotation = Quaternion.Euler(new Vector3(157, -0.5f, 180));
        }
        // Child objects are switched off on the character templates themselves, so every clone
        // made by Instantiate at respawn starts with them hidden too.
        foreach (Transform child in GAMEMANAGER.Player1CurrentCharacter.transform)
        {
            
            if(child.gameObject.tag == "Untagged" || child.gameObject.tag == "Eye") {
                child.gameObject.SetActive(false);
            }
        }
        foreach (Transform child in GAMEMANAGER.Player2CurrentCharacter.transform)
        {
            
            if(child.gameObject.tag == "Untagged" || child.gameObject.tag == "Eye" || child.gameObject.tag == "TatLeft" || child.gameObject.tag == "TatRight" || child.gameObject.tag == "LeftHandThing") {
                child.gameObject.SetActive(false);
            }
        }
        // typeOfCourt 0 or 1 activates c1, 2 activates c2 and 3 activates c3, and the chosen
        // object is kept in c. Any other value activates none and leaves c unassigned.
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
        // The stat is capped at 100 before scaling. For example, a stat of 70 gives 5 + 0.7 × 10 =
        // 12 units per second.
        Player2_Speed = 5 + Mathf.Min(1.0f, (GAMEMANAGER.Player2_Speed / 100.0f)) * 10;
        Player1_Speed = 5 + Mathf.Min(1.0f, (GAMEMANAGER.Player1_Speed / 100.0f)) * 10;
        // Per-match statistics start from zero here. The serve and outcome code then increments
        // them.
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
        // The templates are moved to x = 100, away from the court; only the clones made at each
        // respawn take part in play.
        GAMEMANAGER.Player1CurrentCharacter.GetComponent<CharacterController>().transform.position = Vector3.right * 100;
        GAMEMANAGER.Player2CurrentCharacter.GetComponent<CharacterController>().transform.position = Vector3.right * 100;
        // Bar width is the stat divided by 100, capped at 1. A goal stat of 35 therefore draws the
        // bar at 35% width.
        p2speed.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player2_Speed / 100.0f)), 1.0f, 1.0f);
        p2goal.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player2_Goal / 100.0f)), 1.0f, 1.0f);
        p2strong.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player2_Strong / 100.0f)), 1.0f, 1.0f);
        this.z= -1;
    }
    /// <summary>
    /// Refreshes the energy readout every frame. A player 1 stat bar is redrawn only when its
    /// boosted _TMP value differs from the base stat, which happens after a purchase in Increase.
    /// </summary>
    void Update() {
        energy.text = PlayerPrefs.GetInt("myenergy").ToString();
        if (GAMEMANAGER.Player1_Speed != GAMEMANAGER.Player1_Speed_TMP)
        {
            p1speed.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player1_Speed_TMP / 100.0f)), 1.0f, 1.0f);
        }
        if (GAMEMANAGER.Player1_Goal != GAMEMANAGER.Player1_Goal_TMP)
        {
            p1goal.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f)), 1.0f, 1.0f);
        }
        if (GAMEMANAGER.Player1_Strong != GAMEMANAGER.Player1_Strong_TMP)
        {
            p1strong.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player1_Strong_TMP / 100.0f)), 1.0f, 1.0f);
        }
    }
    /// <summary>
    /// Reassigns localScale to the value it already has, so the image's scale stays the same.
    /// </summary>
    void Scale(Image tmp)
    {

        tmp.transform.localScale = new Vector3(tmp.transform.localScale.x, tmp.transform.localScale.y, tmp.transform.localScale.z);
    }
    public void runshowplayer2()
    {
        // Runs the opponent's chat bubble as a coroutine so that its random delay does not hold up
        // FixedUpdate.
        StartCoroutine("messagep2");
    }
    /// <summary>
    /// Shows a random chat line from the opponent above player 2 after a short delay, picking the
    /// losing or winning set of lines from persionisgonnatowin.
    /// </summary>
    IEnumerator messagep2()
    {
        // Random.Range with int bounds returns 0 to 9, so 4 through 9 end the coroutine at once. A
        // bubble therefore appears four times in ten.
        if(Random.Range(0, 10) > 3.5f) {
            yield break;
        }
        string[] winmessage = new string[20] { "Ohhhhh", "It was Perfect!XD", "I am so good! :)", "My real skill is here", "You are unlucky!", "Better next time:)", "I am sorry for this.", "am I insance?", "You should play more", "You are so good, But I am better :)", "My shot is unbelieveable real", "My Shot is simple unreturnable :)", "You need more level, i think", "I am simple the Champion", "I am the best kkk", "It is your fault", "Not my fault :)", "Never give up :)", "Not you i think", "You are easy for me :p" };
        string[] losemessage = new string[20] { "Hmnmmmmmmmmmm", "It was a nice shot", "It was close", "I am unlucky :(", "I will try next time !! ", "This is your real identity?", "are u a machine?", "I should play more", "You are good :(", "Your shot is unreal", "My bad :(", "I need more level, i think", "I am never the loser", "This is unbelieveable my skill kkk", "It is my fault", "Not my fault :)", "I Never give up :)", "Not me this point", "You are too hard for me :(", "Not think is impossible" };
        // This local delay of 0.5 to 3 seconds hides the field of the same name.
        float z = Random.Range(0.5f,3);
        yield return new WaitForSeconds(z);
        Image msg = Instantiate(message, Vector3.zero, Quaternion.identity);
        msg.gameObject.transform.SetParent(canvas1.transform);
        // persionisgonnatowin 1 means player 1 takes the point, so player 2's bubble uses a losing
        // line.
        if(persionisgonnatowin == 1) {
             // Casting a float from Range(0, 19.99) to int gives an index from 0 to 19, covering
             // all twenty lines.
             msg.gameObject.transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)Random.Range(0, 19.99f)];
        }   
        else {
             msg.gameObject.transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)Random.Range(0, 19.99f)];
        }

        // The bubble is placed 50 pixels above player 2's screen position and 140 pixels to the
        // left when player 2 stands at positive x, or to the right otherwise.
        Vector2 tmp = Camera.main.WorldToScreenPoint(PLAYER2.transform.position);
        if(PLAYER2.transform.position.x > 0) {
            msg.transform.position = new Vector3(tmp.x- 140, tmp.y+50);
        }
        else {
            msg.transform.position = new Vector3(tmp.x + 140, tmp.y+50);
        }
        // Each bubble removes itself after 2.5 seconds.
        Destroy(msg.gameObject,2.5f);
    }
    /// <summary>
    /// Runs every physics step. In order it handles match-over and score-display stops, the
    /// tutorial end, the respawn, the idle bounce, the landing marker, the ground bounce, tutorial
    /// freezes, then exactly one of the outcome branches or the rally.
    /// </summary>
    void FixedUpdate()
    {
        // Nothing runs while the score overlay is up, or once either player's current games count
        // equals reachToWin.
        if (GAMEMANAGER.displayscore2 ||GAMEMANAGER.reachToWin == GAMEMANAGER.Player1NumberCurrentWonGames || GAMEMANAGER.reachToWin == GAMEMANAGER.Player2NumberCurrentWonGames)
        {
            return;
        }
        // One second after the tutorial's last step the key is stored as 0, a new point is
        // requested and time is frozen with timeScale 0 while the closing panel shows.
        if(howtoplay && phasehowtoplay == 10 &&Time.time - thowtoplay >= 1) {
            howtoplay = false;
            PlayerPrefs.SetInt("howtoplay",0);
            GAMEMANAGER.NewPoint = true;
            Time.timeScale = 0;
            panelhowtoplay.gameObject.SetActive(true);
            howtoplaytext.gameObject.SetActive(false);
        }
        // Respawn block: runs once per NewPoint request because it clears the flag itself. It
        // rebuilds players and ball and resets every per-point flag before the rest of FixedUpdate
        // reads them.
        if (GAMEMANAGER.NewPoint)
        {
            // The outcome network calls and net rushing start fresh each point.
            did1 = did2 = did3 = did4 = false;
            Player1NetRushing.isOn = false;
            Player2NetRushing.isOn = false;
            // The integer overload gives 1 to 6.
            timeOnline = Random.Range(1,7);
            messagepanel.gameObject.SetActive(false);
            INFO.gameObject.SetActive(false);
            // After a first fault, the speeds, the boosted stats and the score texts are left as
            // they were, so only a full point restores the base values.
            if (!faultRemember)
            {
                Player1_Speed = 5 + Mathf.Min(1.0f, (GAMEMANAGER.Player1_Speed / 100.0f)) * 10;
                if (howtoplay)
                {
                    // In the tutorial player 2 always runs at the top speed of 15.
                    Player2_Speed = 15;
                }
                else
                {
                    Player2_Speed = 5 + Mathf.Min(1.0f, (GAMEMANAGER.Player2_Speed / 100.0f)) * 10;
                }
                // Purchased boosts last only one point: the _TMP stats are copied back from the
                // base stats at every full point.
                GAMEMANAGER.Player1_Speed_TMP = GAMEMANAGER.Player1_Speed;
                GAMEMANAGER.Player1_Goal_TMP = GAMEMANAGER.Player1_Goal;
                GAMEMANAGER.Player1_Strong_TMP = GAMEMANAGER.Player1_Strong;
                p1speed.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player1_Speed_TMP / 100.0f)), 1.0f, 1.0f);
                p1goal.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f)), 1.0f, 1.0f);
                p1strong.transform.localScale = new Vector3(Mathf.Min(1.0f, (GAMEMANAGER.Player1_Strong_TMP / 100.0f)), 1.0f, 1.0f);
                player1set.text = GAMEMANAGER.Player1CurrentWonSets.ToString();
                player2set.text = GAMEMANAGER.Player2CurrentWonSets.ToString();
                player1game.text = GAMEMANAGER.Player1NumberCurrentWonGames.ToString();
                player2game.text = GAMEMANAGER.Player2NumberCurrentWonGames.ToString();
                player1point.text = GAMEMANAGER.Player1CurrentPoint.ToString();
                player2point.text = GAMEMANAGER.Player2CurrentPoint.ToString();
            }
            // A point value of 50 is shown as "A".
            if(player1point.text == "50") {
                player1point.text = "A";
            }
            if(player2point.text == "50") {
                player2point.text = "A";
            }
            audience = false;
            // Every audience child is hidden except the one named "audience".
            foreach (Transform child in AudienceController.transform) {
                child.gameObject.SetActive(false);
                if(child.name== "audience") {
                    child.gameObject.SetActive(true);
                }
            }
            // A y scale of 0 collapses the speed board until the next serve fills it.
            SpeedBoard.transform.localScale = new Vector3(1, 0, 1);
            // Each point starts from fresh clones, so no animator, CharacterController or
            // Rigidbody state carries over from the previous rally.
            if (PLAYER1 != null)
                Destroy(PLAYER1);
            if (PLAYER2 != null)
                Destroy(PLAYER2);
            if (BALL != null)
                Destroy(BALL);
            PLAYER1 = Instantiate(GAMEMANAGER.Player1CurrentCharacter, Vector3.zero, Quaternion.identity) as GameObject;
            PLAYER1.layer = 3;
            PLAYER2 = Instantiate(GAMEMANAGER.Player2CurrentCharacter, Vector3.zero, Quaternion.identity) as GameObject;
            PLAYER2.layer = 3;
            // Lerp with t = 1 returns toRotation, so player 2 simply faces −z, toward player 1.
            Quaternion toRotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
            PLAYER2.transform.rotation = Quaternion.Lerp(PLAYER2.transform.rotation,toRotation, 1);
            BALL = Instantiate(GAMEMANAGER.Ball, Vector3.zero, Quaternion.identity) as GameObject;
            rb = BALL.GetComponent<Rigidbody>();
            computerNetRushing = false;
            // −1 keeps the missed-return check from firing before the first shot.
            PERFECTTIME = -1;
            ANIMATEDWON = true;
            didAdjustBall = true;
            ANIMATEDLOST = true;
            didCollideWithNet = false;
            case3 = false;
            time_detect_out_or_fail = -1;
            OUT = false;
            gonnaToCollideWithNet = false;
            number_of_fail = 0;
            // A remembered fault makes this serve the second one, so one more fault is a double
            // fault.
            if (faultRemember)
            {
                number_of_fail = 1;
            }
            if (GAMEMANAGER.Player1Turn)
            {
                who.value = 1;
            }
            else
            {
                who.value = 0;
            }
            // Clearing the flag here is what makes this block run only once per request.
            GAMEMANAGER.NewPoint = false;
            H1 = 0.9f;
            PERFECTTIME = -1;
            TIMEATCLICK = Time.time;
            isReachedDestination = false;
            CLICKED = false;
            DONE = false;
            // Outside the tutorial the server stands near its own baseline and the receiver
            // diagonally opposite. STANDINRIGHT picks which half, and the ball waits kinematic at
            // height 0.851 beside the server.
            if (isDemo || !howtoplay)
            {
                if (GAMEMANAGER.Player1Turn)
                {
                    if (GAMEMANAGER.STANDINRIGHT)
                    {
                        PLAYER1.transform.position = new Vector3(0.75f, 0f, -12.16f);
                        PLAYER2.transform.position = new Vector3(-3.1f, 0f, 12.5f);
                        PLAYER2.GetComponent<Animator>().SetBool("Idle",true);
                        BALL.transform.position = new Vector3(1f, 0.851f, -11.435f);
                        default_position = BALL.transform.position;
                    }
                    else
                    {
                        PLAYER1.transform.position = new Vector3(-1f, 0f, -12.16f);
                        PLAYER2.transform.position = new Vector3(3.1f, 0f, 12.5f);
                        PLAYER2.GetComponent<Animator>().SetBool("Idle",true);
                        BALL.transform.position = new Vector3(-0.745f, 0.851f, -11.435f);
                        default_position = BALL.transform.position;
                    }
                    rb.isKinematic = true;
                }
                else
                {
                    if (GAMEMANAGER.STANDINRIGHT)
                    {
                        PLAYER1.transform.position = new Vector3(3.1f, 0f, -12.5f);
                        PLAYER2.transform.position = new Vector3(-0.75f, 0f, 12.16f);
                        BALL.transform.position = new Vector3(-1f, 0.851f, 11.435f);
                        PLAYER1.GetComponent<Animator>().SetBool("Idle",true);
                        default_position = BALL.transform.position;
                    }
                    else
                    {
                        PLAYER1.transform.position = new Vector3(-3.1f, 0f, -12.5f);
                        PLAYER2.transform.position = new Vector3(1.0f, 0f, 12.16f);
                        BALL.transform.position = new Vector3(0.745f, 0.851f, 11.435f);
                        PLAYER1.GetComponent<Animator>().SetBool("Idle",true);
                        default_position = BALL.transform.position;
                    }
                    rb.isKinematic = true;
                }
                // The server strikes first, so the turn starts on the serving player.
                Player1HittingTurn = GAMEMANAGER.Player1Turn;
            }
            else
            {
                PLAYER1.transform.position = new Vector3(0.75f, 0f, -12.16f);
                PLAYER2.transform.position = new Vector3(-3.1f, 0f, 12.5f);
                PLAYER2.GetComponent<Animator>().SetBool("Idle",true);
                BALL.transform.position = new Vector3(1f, 0.851f, -11.435f);
                default_position = BALL.transform.position;
                Player1HittingTurn = true;
            }
            // Starts the pre-toss idle bounce, which runs until the first touch.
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
            // Collision pairs are set again at every respawn. Layer 3 is the layer this code gives
            // both spawned players, so most of these pairs stop the listed layers from colliding
            // with the players or with layer 0.
            Physics.IgnoreLayerCollision(0, 9);
            Physics.IgnoreLayerCollision(0, 10);
            Physics.IgnoreLayerCollision(0, 11);
            Physics.IgnoreLayerCollision(0, 16);
            Physics.IgnoreLayerCollision(0, 12);
            Physics.IgnoreLayerCollision(0, 3);
            Physics.IgnoreLayerCollision(0, 15);
            Physics.IgnoreLayerCollision(0, 17);
            Physics.IgnoreLayerCollision(0, 18);
            Physics.IgnoreLayerCollision(0, 14);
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
            Physics.IgnoreLayerCollision(17, 3);
            Physics.IgnoreLayerCollision(18, 3);
            t1 = Time.time;
            FAILED = false;
            // In the intro the crowd audio replaces the music and the camera is placed for
            // CameraMotor's fly-in, with the server in its "Prepare" pose.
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
                cm.transform.position = new Vector3(0f, 2f, -21.7f);
                cm.transform.LookAt(Vector3.zero);
                cm.GetComponent<CameraMotor>().Begin =   cm.transform.position;
                cm.GetComponent<CameraMotor>().lookAt = new Vector3(0,4,0.9f);
                cm.GetComponent<CameraMotor>().transition = 0;
                cm.GetComponent<CameraMotor>().animationDuration= 10f;
                cm.GetComponent<CameraMotor>().Offset = new Vector3(0f, 25.18f, -85.44f);
            } 
        }
        // While the intro or the score overlay is showing, the ball is dropped at 3.5 units per
        // second every 0.637 s, bounces off the ground, and snaps back to default_position once it
        // rises to 0.851 again.
        if (isDemo || GAMEMANAGER.displayscore)
        {
            if (rb.isKinematic && (Time.time - timeatbeginingstage >= 0.637f))
            {
                rb.isKinematic = false;
                rb.velocity = new Vector3(0f, -3.5f, 0f);
            }
            else if (!rb.isKinematic)
            {
                Vector3 tmp = BALL.transform.position;
                if (tmp.y >= 0.851f)
                {
                    rb.isKinematic = true;
                    BALL.transform.position = default_position;
                    Vector3 tmp2 = BALL.transform.position;
                    tmp2.y = 0.851f;
                    BALL.transform.position = tmp2;
                    timeatbeginingstage = Time.time;
                }
            }
        }
        // 0.05 s after a shot was due to land, one Shade marker is placed at Target for half a
        // second. Net-bound shots and existing markers skip it.
        if(Time.time >= timeToCollide + 0.05f && gonnaToCollideWithNet == false &&hitted && GameObject.FindGameObjectWithTag("Shade") == null) {
            hitted = false;
            
            GameObject a = Instantiate(Shade, new Vector3(Target.x,0.02f, Target.z), Quaternion.Euler(Vector3.up));
            Destroy(a, 0.5f);
        }
        // If the ball was destroyed elsewhere, nothing below can run.
        if(BALL == null) {
            return;
        }
        // The ground is handled by hand at y = 0: a ball at y −0.02 with vertical speed −8 is
        // mirrored to y 0.02 and given +6, keeping 75% of its speed.
        if (BALL.transform.position.y <= 0)
        {
            rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * -1 * 0.75f, rb.velocity.z);
            BALL.transform.position = new Vector3(BALL.transform.position.x, BALL.transform.position.y * -1, BALL.transform.position.z);
        }
        // The intro and the score overlay end the step here, after the idle bounce and ground
        // bounce.
        if (isDemo || GAMEMANAGER.displayscore)
        {
            return;
        }
        // Tutorial phase 4 freezes the rally: animators stop, the ball turns kinematic and its
        // velocity is parked in Target until the return touch restores it.
        if(howtoplay && phasehowtoplay == 4 && Time.time >= thowtoplay) {
            howtoplaytext.gameObject.SetActive(true);
            howtoplayimage2.gameObject.SetActive(true);
            howtoplayimage.gameObject.SetActive(true);
            howtoplayimage2.transform.rotation = Quaternion.Euler(new Vector3(-5, 0f, 75f));
            howtoplayimage2.transform.position = new Vector3(howtoplayimage2.transform.position.x + 30, howtoplayimage2.transform.position.y, howtoplayimage2.transform.position.z);
            howtoplayimage.GetComponent<imagemoving>().type = 5;
            howtoplaytext.text = "Type 1 of return: SWIPE FORWARD THE DIRECTION TO HIT THE BALL";
            phasehowtoplay = 5;
            thowtoplay= Time.time;
            PLAYER1.GetComponent<Animator>().speed = 0;
            PLAYER2.GetComponent<Animator>().speed = 0;
            Target = rb.velocity;
            rb.isKinematic = true;
        }
        // Phase 7 freezes the ball the same way for the backward-swipe lesson and moves the hint
        // image up 70 pixels.
        if (howtoplay && phasehowtoplay == 7 && Time.time >= thowtoplay)
        {
            howtoplaytext.gameObject.SetActive(true);
            howtoplayimage2.gameObject.SetActive(true);
            howtoplayimage.gameObject.SetActive(true);
            howtoplayimage2.transform.rotation = Quaternion.Euler(new Vector3(-5, 0f, 250f));
            howtoplayimage.transform.position = new Vector3(howtoplayimage.transform.position.x, howtoplayimage.transform.position.y + 70, howtoplayimage.transform.position.z);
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
        // No rally logic runs until matchready has found the local network player.
        if (interf == null)
        {
            return;
        }
        // Missed return: 0.3334 s after PERFECTTIME the receiver still has not started a swing,
        // and no fault, out or net outcome is pending. It is skipped during the serve and during
        // the tutorial except its last step.
        if (!OUT && !gonnaToCollideWithNet && !FAILED && Time.time >= PERFECTTIME + 0.3334f && !DIDANIMATED && PERFECTTIME != -1 && !FIRST_STAGE && (!howtoplay || (howtoplay && phasehowtoplay == 10)))
        {
            // Only the peer whose own player missed the ball resolves it; the other peer returns
            // here.
            if (Player1HittingTurn)
            {
                if (GAMEMANAGER.WhoIAm == 2)
                {
                    return;
                }
            }
            else
            {
                if (GAMEMANAGER.WhoIAm == 1)
                {
                    return;
                }
            }
            // The celebration runs once. Player1HittingTurn names the receiver who missed, so the
            // point goes to the other player.
            if (ANIMATEDWON)
            {
                audience = true;
                if (Player1HittingTurn) {
                    persionisgonnatowin = 2;
                }
                else {
                    persionisgonnatowin = 1 ;
                }
                // Online, the local player gets quick-reply buttons and the opponent may post a
                // bubble.
                AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                if (GAMEMANAGER.isOnline)
                {
                    showmessagebutton();
                }
                if (GAMEMANAGER.isOnline) {
                    runshowplayer2();
                }
                if (Player1HittingTurn)
                {
                    howgood.gameObject.SetActive(true);
                    howgood.text = "LATE";
                    howgood.color = Color.black;
                    // The grading label is shown as a 0.75-second clone on canvas1, and the
                    // template is hidden again.
                    Text h = Instantiate(howgood, howgood.transform.position, howgood.transform.rotation);
                    Destroy(h.gameObject, 0.75f);
                    h.transform.SetParent(canvas1.transform);
                    howgood.gameObject.SetActive(false);
                    // A missed serve return counts as an ace for the server.
                    if (isServe)
                    {
                        GAMEMANAGER.p2acecount++;
                    }
                    if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Fun");
                    }
                    else
                    {
                        PLAYER2.GetComponent<Animator>().Play("Fun2");
                    }
                    PLAYER1.GetComponent<Animator>().Play("Idle");
                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                    // The second roll runs only when the first fails, so "Angry2" shows half the
                    // time, "Angry" a quarter and neither a quarter.
                    if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Angry2");
                    }
                    else if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Angry");
                    }
                    PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                    // The server announces with an Rpc and a client asks with a Cmd. did1 keeps
                    // this to one call per point.
                    if(interf.isServer) {
                        if (!did1)
                        {
                            Debug.Log("It is fine\n");
                            interf.CallRpcwin1();
                            did1 = true;
                        }
                    }
                    else {
                        if (!did1)
                        {
                            interf.CallCmdwin1();
                            did1 = true;
                        }
                    }
                }
                else
                {
                    if (isServe)
                    {
                        GAMEMANAGER.p1acecount++;
                    }
                    if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Fun");
                    }
                    else
                    {
                        PLAYER1.GetComponent<Animator>().Play("Fun2");
                    }
                    PLAYER2.GetComponent<Animator>().Play("Idle");
                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                    // On this side each roll succeeds three times in ten, so player 2 sulks less
                    // often than player 1.
                    if (Random.Range(0, 10) >= 7)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Angry2");
                    }
                    else if (Random.Range(0, 10) >= 7)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Angry");
                    }
                    PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
                    if (interf.isServer)
                    {
                        if (!did2)
                        {
                            interf.CallRpcwin2();
                            did2 = true;
                        }
                    }
                    else
                    {
                        if (!did2)
                        {
                            interf.CallCmdwin2();
                            did2 = true;
                        }
                    }
                }
                // Cleared after both sides are handled, so the cheers and animations play only on
                // the first pass.
                ANIMATEDWON = false;
                // The third outcome call goes out for both sides once the celebration has run.
                if (interf.isServer)
                {
                    if (!did3)
                    {
                        interf.CallRpcwin3();
                        did3 = true;
                    }
                }
                else
                {
                    if (!did3)
                    {
                        interf.CallCmdwin3();
                        did3 = true;
                    }
                }
            }
            // Two seconds after PERFECTTIME the winner is written and the fourth outcome call
            // sent. WhoWinLastPoint is then no longer 3, so the rally branch stays off.
            if (Time.time >= PERFECTTIME + 2)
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
                if (interf.isServer)
                {
                    if (!did4)
                    {
                        interf.CallRpcwin4();
                        did4 = true;
                    }
                }
                else
                {
                    if (!did4)
                    {
                        interf.CallCmdwin4();
                        did4 = true;
                    }
                }
            }
        }
        else if(FAILED && Time.time >= time_detect_out_or_fail + 2 && time_detect_out_or_fail != -1)
        {
            // On a double fault the receiver wins. Otherwise the point is replayed with
            // faultRemember set, which carries the single fault into the second serve.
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
        }
        else if (gonnaToCollideWithNet && didCollideWithNet && !FAILED)
        {
            // Both players are turned to face the net while the ball drops back.
            PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
            if (Time.time >= timeDidCollideWithNet && ANIMATEDWON )
            {
                audience = true;
                AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                if (Player1HittingTurn) {
                    persionisgonnatowin = 1;
                }
                else {
                    persionisgonnatowin = 2;
                }
                if (GAMEMANAGER.isOnline)
                {
                    showmessagebutton();
                }
                if (GAMEMANAGER.isOnline) {
                    runshowplayer2();
                }
                if (Player1HittingTurn)
                {
                    if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Fun");
                    }
                    else
                    {
                        PLAYER1.GetComponent<Animator>().Play("Fun2");
                    }
                    PLAYER2.GetComponent<Animator>().Play("Idle");
                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                    if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Angry2");
                    }
                    else if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Angry");
                    }
                    PLAYER1.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                }
                else
                {
                    if (Random.Range(0, 10) >= 5)
                    {
                        PLAYER2.GetComponent<Animator>().Play("Fun");
                    }
                    else
                    {
                        PLAYER2.GetComponent<Animator>().Play("Fun2");
                    }
                    PLAYER1.GetComponent<Animator>().Play("Idle");
                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                    if (Random.Range(0, 10) >= 7)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Angry2");
                    }
                    else if (Random.Range(0, 10) >= 7)
                    {
                        PLAYER1.GetComponent<Animator>().Play("Angry");
                    }
                    PLAYER2.transform.rotation = Quaternion.LookRotation(Vector3.back);
                }
                ANIMATEDWON = false;
            }
            // Two seconds after the net touch the winner is written. This branch only sets
            // WhoWinLastPoint.
            if(Time.time >= timeDidCollideWithNet + 2) {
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
        }
        else if(OUT && Time.time >= PERFECTTIME + 0.1667f)
        {
            // A serve that goes out is counted as a fault once; INFO being active marks that it
            // was already counted.
            if (FAILED) {
                if (!INFO.gameObject.activeInHierarchy)
                {
                    time_detect_out_or_fail = Time.time;
                    number_of_fail++;
                    // The second fault names the receiver as winner and cheers. A first fault
                    // plays the out sound and shows "Fault".
                    if (number_of_fail == 2)
                    {
                        audience = true;
                        fault_text.text = "Double Fault";
                        if(GAMEMANAGER.Player1Turn) {
                            persionisgonnatowin = 2;
                        }
                        else {
                            persionisgonnatowin = 1;

                        }
                        AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
                        if (GAMEMANAGER.isOnline)
                        {
                            showmessagebutton();
                        }
                        if (GAMEMANAGER.isOnline) {
                            runshowplayer2();
                        }
                    }
                    else
                    {
                        AudioManager.instance.INFO.PlayOneShot(AudioManager.instance.Out);
                        fault_text.text = "Fault";
                    }
                    INFO.gameObject.SetActive(true);
                }
                
            }
            else
            {
                // A rally ball that goes out was given its winner by the shot method that forced
                // it out.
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
                    if (GAMEMANAGER.isOnline) {
                        runshowplayer2();
                    }
                    if (persionisgonnatowin == 1)
                    {
                        PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                        PLAYER1.GetComponent<Animator>().Play("Fun");
                        if (Random.Range(0, 10) >= 7)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Angry2");
                        }
                        else if (Random.Range(0, 10) >= 7)
                        {
                            PLAYER2.GetComponent<Animator>().Play("Angry");
                        }
                    }
                    else
                    {

                        if (Random.Range(0, 10) >= 7)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Angry2");
                        }
                        else if (Random.Range(0, 10) >= 7)
                        {
                            PLAYER1.GetComponent<Animator>().Play("Angry");
                        }
                        PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                        PLAYER2.GetComponent<Animator>().Play("Fun");
                    }
                    ANIMATEDWON = false;
                }
                // Two seconds after PERFECTTIME the winner chosen when the shot was forced out
                // becomes the point result.
                if (Time.time >= PERFECTTIME + 2)
                {
                    faultRemember = false;
                    GAMEMANAGER.WhoWinLastPoint = persionisgonnatowin;
                }
            }
        }
        else if (GAMEMANAGER.WhoWinLastPoint == 3)
        {
            #region first
            // Serve stage: the ball bounces idly until the server taps, then a second touch starts
            // the swing swipe.
            if (FIRST_STAGE)
            {
                if (atbeginingstage)
                {
                    // Idle bounce before the toss: every 0.637 s the ball is dropped and then put
                    // back at 0.851. count_begining_stages counts the bounces.
                    if (rb.isKinematic && (Time.time - timeatbeginingstage >= 0.637f))
                    {
                        rb.isKinematic = false;
                        rb.velocity = new Vector3(0f, -3.5f, 0f);
                    }
                    else if (!rb.isKinematic)
                    {
                        if (BALL.transform.position.y >= 0.851f)
                        {
                            count_begining_stages++;
                            rb.isKinematic = true;
                            BALL.transform.position = default_position;
                            Vector3 tmp = BALL.transform.position;
                            tmp.y = 0.851f;
                            BALL.transform.position = tmp;
                            timeatbeginingstage = Time.time;
                        }
                    }
                }
                // Player 1 serves and only player 1's own peer reads touches for it.
                if (GAMEMANAGER.Player1Turn)
                {
                    if (GAMEMANAGER.WhoIAm == 1)
                    {
                        // The first tap tosses the ball, at least 0.3 s after respawn. Taps in the
                        // screen corner with x ≤ 320 and y ≥ 400 are ignored so on-screen buttons
                        // there stay usable.
                        if (Input.GetMouseButtonDown(0) && click_toss == false && Time.time - t1 >= 0.30)
                        {
                            if(Input.mousePosition.x <= 320){
                                if(Input.mousePosition.y >= 400){
                                    return;
                                }
                            }
                            atbeginingstage = false;
                            click_toss = true;
                            t1 = Time.time;
                            rb.isKinematic = false;
                            rb.velocity = Vector3.zero;
                            BALL.transform.position = default_position;
                            // The toss is an upward impulse of 5.9 from default_position.
                            // PERFECTTIME is set to 0.602 s later (0.852 − 0.25) as the ideal
                            // swing moment for the serve.
                            rb.AddForce(new Vector3(0f, 5.9f, 0),ForceMode.Impulse);
                            PERFECTTIME = Time.time + 0.852f - 0.25f;
                            PLAYER1.GetComponent<Animator>().SetBool("Click", true);
                            // The toss is announced with an Rpc, so that the other peer animates
                            // it too.
                            interf.CallRpcplayer1toss();
                            if(howtoplay) {
                                howtoplaytext.gameObject.SetActive(false);
                                howtoplayimage.gameObject.SetActive(false);
                            }
                            return;
                        }
                        else if (Input.touchCount > 0)
                        {
                            // The toss touch must be released before a new touch can start the
                            // swing swipe.
                            if(Input.GetTouch(0).phase == TouchPhase.Ended && click_toss == true)
                            {
                                toss_ended = true;
                            }
                        }
                        if (click_toss == true && toss_ended == true && Input.touchCount > 0)
                        {
                            // The swing touch counts 0.2 s after the toss, or 1 s in the tutorial,
                            // and only once per serve.
                            if (Input.GetTouch(0).phase == TouchPhase.Began && click_swipe == false && ((!howtoplay && Time.time - t1 >= 0.2f) || (howtoplay && Time.time - t1 >= 1f)))
                            {
                                if(howtoplay) {
                                    // Tutorial phase 2 resumes the frozen ball with its parked
                                    // velocity. PERFECTTIME is set to Time.time − 0.025 so the
                                    // demonstration serve grades well.
                                    if(phasehowtoplay == 2) {
                                        howtoplaytext.gameObject.SetActive(false);
                                        howtoplayimage2.gameObject.SetActive(false);
                                        howtoplayimage.gameObject.SetActive(false);
                                        PERFECTTIME = Time.time - 0.6f +0.825f - 0.25f;
                                        phasehowtoplay = 3;
                                        PLAYER1.GetComponent<Animator>().speed = 1;
                                        PLAYER2.GetComponent<Animator>().speed = 1;
                                        rb.isKinematic = false;
                                        rb.velocity = Target;
                                    }
                                }
                                PLAYER1.GetComponent<Animator>().SetBool("Serve", true);
                                AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.serve);
                                // From here the next 0.25 s of touch samples define the serve
                                // direction. mx and my are reset to the −10 sentinel.
                                click_swipe = true;
                                TIMEATCLICK = Time.time;
                                swipe_beginingpoint = Input.GetTouch(0).position;
                                mx = -10;
                                my = -10;
                                interf.CallRpcplayer1serve();
                            }
                        }                    
                        // During the 0.25 s window each sample of the touch, whether moving, still
                        // or just lifted, updates the running extremes of the swipe direction.
                        if (click_toss == true && click_swipe == true &&( Time.time - TIMEATCLICK <= 0.25f && Input.touchCount > 0))
                        {
                            if ((Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved))
                            {
                                swipe_endingpoint = Input.GetTouch(0).position;
                                // Normalizing keeps only the direction. For example, a drag of
                                // (30, 40) pixels becomes (0.6, 0.8) whatever its length.
                                Vector2 t = swipe_endingpoint - swipe_beginingpoint;
                                t = t.normalized;
                                if (mx == -10)
                                {
                                    mx = t.x;
                                    mix = t.x;
                                }
                                else
                                {
                                    // The later shot direction is the midpoint of the extremes, so
                                    // samples at x 0.2 and 0.6 give 0.4.
                                    mx = Mathf.Max(mx, t.x);
                                    mix = Mathf.Min(mix, t.x);
                                }
                                if (my == -10)
                                {
                                    my = t.y;
                                    miy = t.y;
                                }
                                else
                                {
                                    my = Mathf.Max(my, t.y);
                                    miy = Mathf.Min(miy, t.y);
                                }
                            }
                        }
                        // After the window the ball's height decides the serve. At 1.5 or higher
                        // it is struck; lower is a fault.
                        if (click_toss == true && click_swipe == true && (Time.time - TIMEATCLICK >= 0.25f && FAILED == false))
                        {
                            if (BALL.transform.position.y >= 2.4f)
                            {
                                FIRST_STAGE = false;
                                interf.CallRpcplayer1serve5();
                            }
                            else if (BALL.transform.position.y >= 1.5f)
                            {
                                FIRST_STAGE = false;
                                interf.CallRpcplayer1serve5();
                            }
                            else {
                                //else make a fault
                                FAILED = true;
                                // The fault time starts the fault branch's two-second wait.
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
                                interf.CallRpcplayer1serve6();
                            }
                            // The serve is struck: PLAYER1SERVE sets Target, BONUSTIME and any out
                            // or net result, then the flight and the receiver's movement are
                            // planned.
                            if (FIRST_STAGE == false)
                            {
                                timeAtClick.text = TIMEATCLICK.ToString();
                                perfectTime.text = PERFECTTIME.ToString();
                                deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString();
                                PLAYER1.GetComponent<Animator>().SetBool("First_Stage", false);
                                PLAYER1SERVE();
                                isServe = true;
                                SpeedBoard.GetComponent<SpeedBoard>().time = Time.time + 0.25f;
                                // A first attempt adds to the first-serve count, and a second
                                // serve takes one from the first-serve success count.
                                if (number_of_fail == 0)
                                {
                                    GAMEMANAGER.p1firstservecount += 1;
                                }
                                else
                                {
                                    GAMEMANAGER.p1firstservesuccesscount -= 1;
                                }
                                // UpT gives distance / 25 seconds. A serve is never given less
                                // than 0.35 s before the bonus is subtracted.
                                UpT();
                                if (TIME_TRAVEL < 0.35f)
                                {
                                    TIME_TRAVEL = 0.35f;
                                }
                                // With a bonus of 0.5, a 0.8 s flight becomes 0.3 s. The 0.1 floor
                                // stops a large bonus from producing zero or negative flight
                                // times.
                                TIME_TRAVEL -= BONUSTIME;
                                TIME_TRAVEL = Mathf.Max(TIME_TRAVEL, 0.1f);
                                hitted = true;
                                // The ball's velocity is solved so that it lands on Target in
                                // exactly TIME_TRAVEL seconds.
                                rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);
                                // The speed board shows the velocity's length times 2.25, rounded
                                // to two decimals.
                                SpeedText.text = System.Math.Round(rb.velocity.magnitude * 2.25f, 2) + " mph";
                                if(OUT == false && gonnaToCollideWithNet == false) { 
                                    // Only serves that will land in count toward the fastest-speed
                                    // record.
                                    if(rb.velocity.magnitude *2.25f > GAMEMANAGER.p1fastestspeed) {
                                        GAMEMANAGER.p1fastestspeed = (float)System.Math.Round(rb.velocity.magnitude * 2.25f,2);
                                    }
                                }
                                // Vertical speed at landing under 9.81 gravity, then reversed at
                                // 75%. A launch speed of −2.21 with a 0.5 s flight lands at −7.11
                                // and bounces up at 5.33.
                                yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;

                                yCollision *= (-0.75f);
                                float time_reach_highest_point = yCollision / 9.81f;
                                // H1 is the height 0.17 s after the bounce. With 5.33 upward the
                                // apex comes at 0.54 s, so H1 = 5.33 × 0.17 − 4.905 × 0.0289 ≈
                                // 0.77.
                                if (time_reach_highest_point > 0.17f)
                                {
                                    H1 = yCollision * 0.17f - 9.81f * 0.17f * 0.17f / 2;
                                }
                                else
                                {
                                    H1 = time_reach_highest_point * yCollision - time_reach_highest_point * time_reach_highest_point * 0.5f * 9.81f;
                                    H1 -= (0.17f - time_reach_highest_point) * (0.17f - time_reach_highest_point) * 0.5f * 9.81f;
                                }
                        
                                time_reach_highest_point = 0.17f;
                                float tmp = H1;
                                float tmp2 = rb.velocity.x * time_reach_highest_point * 0.75f;
                                float tmp3 = rb.velocity.z * time_reach_highest_point * 0.75f;

                                // The receiver aims for where the ball will be 0.17 s after the
                                // bounce, using 75% of the incoming horizontal speed.
                                DESTINATION = new Vector3(Target.x + tmp2, tmp, Target.z + tmp3);
                                // The receiver's ideal swing start is 0.1667 s before the ball
                                // reaches that point.
                                PERFECTTIME = Time.time + TIME_TRAVEL + time_reach_highest_point - 0.1667f ;
                                float tp = time_reach_highest_point;
                                timeToCollide = Time.time + TIME_TRAVEL;
                                // Time for the ball to reach z = 0 at its current z speed, used to
                                // find its height when it crosses the net.
                                t1 = Mathf.Abs(BALL.transform.position.z / rb.velocity.z);
                                // A net-bound serve must cross z = 0 below height 0.9. Each pass
                                // weakens an upward vertical speed or strengthens a downward one
                                // until it does.
                                if(gonnaToCollideWithNet == true) {
                                    while (true)
                                    {
                                        time_reach_highest_point = rb.velocity.y / 9.81f;
                                        if(time_reach_highest_point < 0 ||time_reach_highest_point >= t1)
                                        {
                                            // not reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * t1 - 9.81f * t1 * t1 / 2;
                                        }
                                        else {
                                            //reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (t1 -time_reach_highest_point) * (t1 - time_reach_highest_point) * 9.81f / 2;

                                        }
                                        if(tmp - 0.9 >= 0) {
                                            if(time_reach_highest_point > 0) {
                                                rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);

                                            }
                                            else
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z );
                                            }
                                            // A vertical speed between 0 and 0.1 is jumped to
                                            // −0.5, so the loop cannot stall with a near-zero
                                            // speed that barely changes.
                                            if (rb.velocity.y < 0.1f) {
                                                if(rb.velocity.y >= 0) {
                        
                                                    rb.velocity = new Vector3(rb.velocity.x, -0.5f, rb.velocity.z);
                                                }
                                            }
                                            
                                        }else
                                        {
                                            break;
                                        }
                                    }
                                }
                                else {
                                    // A serve that should land must cross z = 0 above 1.18. Each
                                    // pass strengthens an upward speed by 20% or softens a
                                    // downward one by 20%; only the vertical component changes.
                                    while (true)
                                    {
                                        time_reach_highest_point = rb.velocity.y / 9.81f;
                                        if (time_reach_highest_point < 0 || time_reach_highest_point >= t1)
                                        {
                                            // not reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * t1 - 9.81f * t1 * t1 / 2;
                                        }
                                        else
                                        {
                                            //reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (t1 - time_reach_highest_point) * (t1 - time_reach_highest_point) * 9.81f / 2;

                                        }
                                        if (tmp - 1.18  <= 0)
                                        {
                                            if (time_reach_highest_point > 0)
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 1.2f, rb.velocity.z);
                                            }
                                            else
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y * 0.8f, rb.velocity.z);
                                            }
                                            // A small downward speed between −0.5 and 0 is flipped
                                            // to +0.5, so the multiplying can make progress.
                                            if (rb.velocity.y > -0.5f)
                                            {
                                                if (rb.velocity.y < 0) {
                                                    rb.velocity = new Vector3(rb.velocity.x, 0.5f, rb.velocity.z);
                                                }
                                            }

                                        }else
                                        {
                                            break;
                                        }
                                    }
                                }
                                // The rally flags are cleared for the receiver's turn. The
                                // mid-flight re-solve is armed by setting didAdjustBall to false.
                                didAdjustBall = false;
                                isReachedDestination = false;
                                Debug.DrawRay(new Vector3(DESTINATION.x, - H1, DESTINATION.z), new Vector3(0f, 10f, 0f) * 10f, Color.blue, 1.5f);
                                Debug.DrawRay(new Vector3(DESTINATION.x,  H1, DESTINATION.z), new Vector3(0f, 10f, 0f) * 10f, Color.green, 0.5f);
                                PLAYER2.GetComponent<CharacterController>().Move(Vector3.zero);
                                click_toss = false;
                                DESTINATION.y = 0;
                                HAVECLICKEDINNEWPHASE = false;
                                isReachedDestination = false;
                                DIDANIMATED = false;
                                DONE = false;
                                // The turn passes to player 2, who now moves to receive.
                                Player1HittingTurn = !Player1HittingTurn;
                                // The receiver stops beside the predicted contact point, 0.9 left
                                // and 0.8 behind, or 0.85 right and behind, depending on which
                                // side it comes from. The server recovers to its baseline centre,
                                // or to z −1.5 when net rushing is on.
                                if (PLAYER2.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                                {
                                    PLAYER2DESTINATION = DESTINATION + new Vector3(-0.9f, 0, 0.8f);
                                    PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y;
                                    if (Player1NetRushing.isOn == false)
                                    {
                                        PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -12);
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
                                    if (Player1NetRushing.isOn == false)
                                    {
                                        PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -12);
                                    }
                                    else
                                    {
                                        PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                                    }
                                }

                                // If player 2 cannot cover the distance at Player2_Speed before
                                // PERFECTTIME + 0.1667, the lunge flag is set.
                                if(((Vector3.Distance(PLAYER2DESTINATION, PLAYER2.transform.position) / Player2_Speed)) > PERFECTTIME - Time.time + 0.1667f) {
                                    cant = true;
                                }
                                else {
                                    cant = false;
                                }
                                PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);
                                PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);

                                // The other peer is given the flight time, target, outcome flags,
                                // both destinations and the post-bounce offset so that it can
                                // replay the serve.
                                interf.CallRpcplayer1serve7(TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, tp);
                            }
                        }
                    }
                    if (!howtoplay)
                    {
                        // The animator gets the time since t1, which by now holds the net crossing
                        // time after a serve, not a click.
                        PLAYER1.GetComponent<Animator>().SetFloat("deltaTime", Time.time - t1);
                    }
                    // A toss followed by four seconds without a serve restarts the point without a
                    // fault.
                    if(click_toss == true && Time.time - t1 > 4 && !howtoplay)
                    {
                        GAMEMANAGER.NewPoint = true;
                    }
                }
                else
                {
                    // Player 2's serve mirrors player 1's. Only player 2's peer reads touches for
                    // it and reports with Cmd calls instead of Rpc calls.
                    if (GAMEMANAGER.WhoIAm == 2)
                    {
                        if (Input.GetMouseButtonDown(0) && click_toss == false && Time.time - t1 >= 0.30)
                        {
                            if (Input.mousePosition.x <= 320)
                            {
                                if (Input.mousePosition.y >= 400)
                                {
                                    return;
                                }
                            }
                            atbeginingstage = false;
                            click_toss = true;
                            t1 = Time.time;
                            rb.isKinematic = false;
                            rb.velocity = Vector3.zero;
                            BALL.transform.position = default_position;
                            rb.AddForce(new Vector3(0f, 5.9f, 0), ForceMode.Impulse);
                            PERFECTTIME = Time.time + 0.852f - 0.25f;
                            PLAYER2.GetComponent<Animator>().SetBool("Click", true);
                            // The client reports its toss to the server with a Cmd.
                            interf.CallCmdplayer2toss();
                            if(howtoplay) {
                                howtoplaytext.gameObject.SetActive(false);
                                howtoplayimage.gameObject.SetActive(false);
                            }
                            return;
                        }
                        else if (Input.touchCount > 0)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Ended && click_toss == true)
                            {
                                toss_ended = true;
                            }
                        }
                        if (click_toss == true && toss_ended == true && Input.touchCount > 0)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Began && click_swipe == false && ((!howtoplay && Time.time - t1 >= 0.2f) || (howtoplay && Time.time - t1 >= 1f)))
                            {
                                if (howtoplay)
                                {
                                    if (phasehowtoplay == 2)
                                    {
                                        howtoplaytext.gameObject.SetActive(false);
                                        howtoplayimage2.gameObject.SetActive(false);
                                        howtoplayimage.gameObject.SetActive(false);
                                        PERFECTTIME = Time.time - 0.6f + 0.825f - 0.25f;
                                        phasehowtoplay = 3;
                                        PLAYER1.GetComponent<Animator>().speed = 1;
                                        PLAYER2.GetComponent<Animator>().speed = 1;
                                        rb.isKinematic = false;
                                        rb.velocity = Target;
                                    }
                                }
                                PLAYER2.GetComponent<Animator>().SetBool("Serve", true);
                                AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.serve);
                                click_swipe = true;
                                TIMEATCLICK = Time.time;
                                swipe_beginingpoint = Input.GetTouch(0).position;
                                mx = -10;
                                my = -10;
                                interf.CallCmdplayer2serve();
                            }
                        }
                        if (click_toss == true && click_swipe == true && (Time.time - TIMEATCLICK <= 0.25f && Input.touchCount > 0))
                        {
                            if ((Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved))
                            {
                                swipe_endingpoint = Input.GetTouch(0).position;
                                Vector2 t = swipe_endingpoint - swipe_beginingpoint;
                                t = t.normalized;
                                if (mx == -10)
                                {
                                    mx = t.x;
                                    mix = t.x;
                                }
                                else
                                {
                                    mx = Mathf.Max(mx, t.x);
                                    mix = Mathf.Min(mix, t.x);
                                }
                                if (my == -10)
                                {
                                    my = t.y;
                                    miy = t.y;
                                }
                                else
                                {
                                    my = Mathf.Max(my, t.y);
                                    miy = Mathf.Min(miy, t.y);
                                }
                            }
                        }
                        // After the 0.25 s window the same heights decide: 1.5 or more is a serve,
                        // lower is a fault.
                        if (click_toss == true && click_swipe == true && (Time.time - TIMEATCLICK >= 0.25f && FAILED == false))
                        {
                            if (BALL.transform.position.y >= 2.4f)
                            {
                                FIRST_STAGE = false;
                                interf.CallCmdplayer2serve5();
                            }
                            else if (BALL.transform.position.y >= 1.5f)
                            {
                                FIRST_STAGE = false;
                                interf.CallCmdplayer2serve5();
                            }
                            else
                            {
                                //else make a fault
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
                                interf.CallCmdplayer2serve6();
                            }
                            if (FIRST_STAGE == false)
                            {
                                timeAtClick.text = TIMEATCLICK.ToString();
                                perfectTime.text = PERFECTTIME.ToString();
                                deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString();
                                PLAYER2.GetComponent<Animator>().SetBool("First_Stage", false);
                                // PLAYER2SERVE aims from player 2's end into layers 17 or 18 and
                                // uses the base goal and strength stats.
                                PLAYER2SERVE();
                                isServe = true;
                                SpeedBoard.GetComponent<SpeedBoard>().time = Time.time + 0.25f;
                                if (number_of_fail == 0)
                                {
                                    GAMEMANAGER.p2firstservecount += 1;
                                }
                                else
                                {
                                    GAMEMANAGER.p2firstservesuccesscount -= 1;
                                }
                                // Same flight planning as player 1's serve: at least 0.35 s before
                                // the bonus, then a floor of 0.1.
                                UpT();
                                if (TIME_TRAVEL < 0.35f)
                                {
                                    TIME_TRAVEL = 0.35f;
                                }
                                TIME_TRAVEL -= BONUSTIME;
                                TIME_TRAVEL = Mathf.Max(TIME_TRAVEL, 0.1f);
                                hitted = true;
                                rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);
                                SpeedText.text = System.Math.Round(rb.velocity.magnitude * 2.25f, 2) + " mph";
                                if (OUT == false && gonnaToCollideWithNet == false)
                                {
                                    if (rb.velocity.magnitude * 2.25f > GAMEMANAGER.p2fastestspeed)
                                    {
                                        GAMEMANAGER.p2fastestspeed = (float)System.Math.Round(rb.velocity.magnitude * 2.25f, 2);
                                    }
                                }
                                yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
                                yCollision *= (-0.75f);
                                float time_reach_highest_point = yCollision / 9.81f;
                                if (time_reach_highest_point > 0.17f)
                                {
                                    H1 = yCollision * 0.17f - 9.81f * 0.17f * 0.17f / 2;
                                }
                                else
                                {
                                    H1 = time_reach_highest_point * yCollision - time_reach_highest_point * time_reach_highest_point * 0.5f * 9.81f;
                                    H1 -= (0.17f - time_reach_highest_point) * (0.17f - time_reach_highest_point) * 0.5f * 9.81f;
                                }
                                time_reach_highest_point = 0.17f;
                                float tmp = H1;
                                float tmp2 = rb.velocity.x * time_reach_highest_point * 0.75f;
                                float tmp3 = rb.velocity.z * time_reach_highest_point * 0.75f;
                                DESTINATION = new Vector3(Target.x + tmp2, tmp, Target.z + tmp3);
                                float tp = time_reach_highest_point;
                                PERFECTTIME = Time.time + TIME_TRAVEL + time_reach_highest_point - 0.1667f;
                                timeToCollide = Time.time + TIME_TRAVEL;


                                // Time to reach z = 0 from player 2's side, for the same net
                                // height loops.
                                t1 = Mathf.Abs(BALL.transform.position.z / rb.velocity.z);
                                if (gonnaToCollideWithNet == true)
                                {
                                    while (true)
                                    {
                                        time_reach_highest_point = rb.velocity.y / 9.81f;
                                        if (time_reach_highest_point < 0 || time_reach_highest_point >= t1)
                                        {
                                            // not reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * t1 - 9.81f * t1 * t1 / 2;
                                        }
                                        else
                                        {
                                            //reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (t1 - time_reach_highest_point) * (t1 - time_reach_highest_point) * 9.81f / 2;

                                        }
                                        if (tmp - 0.9 >= 0)
                                        {
                                            if (time_reach_highest_point > 0)
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);

                                            }
                                            else
                                            {
                                                rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                            }
                                            if (rb.velocity.y < 0.1f)
                                            {
                                                if (rb.velocity.y >= 0)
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
                                        time_reach_highest_point = rb.velocity.y / 9.81f;
                                        if (time_reach_highest_point < 0 || time_reach_highest_point >= t1)
                                        {
                                            // not reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * t1 - 9.81f * t1 * t1 / 2;
                                        }
                                        else
                                        {
                                            //reach highest point
                                            tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (t1 - time_reach_highest_point) * (t1 - time_reach_highest_point) * 9.81f / 2;

                                        }
                                        if (tmp - 1.18 <= 0)
                                        {
                                            if (time_reach_highest_point > 0)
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
                                Debug.DrawRay(new Vector3(DESTINATION.x, -H1, DESTINATION.z), new Vector3(0f, 10f, 0f) * 10f, Color.blue, 1.5f);
                                Debug.DrawRay(new Vector3(DESTINATION.x, H1, DESTINATION.z), new Vector3(0f, 10f, 0f) * 10f, Color.green, 0.5f);
                                PLAYER2.GetComponent<CharacterController>().Move(Vector3.zero);
                                click_toss = false;
                                DESTINATION.y = 0;
                                HAVECLICKEDINNEWPHASE = false;
                                isReachedDestination = false;
                                DIDANIMATED = false;
                                DONE = false;
                                Player1HittingTurn = !Player1HittingTurn;
                                // A computer-controlled player 2 has its click preset to exactly
                                // PERFECTTIME.
                                if (GAMEMANAGER.isPlayer2Computer)
                                {
                                    TIMEATCLICK = PERFECTTIME;
                                    HAVECLICKEDINNEWPHASE = true;
                                }

                                // Player 1 receives here, so its destination sits on the near side
                                // of the contact point (z offsets −0.8 or −0.85). Player 2
                                // recovers to z 12, or to 1.5 when net rushing.
                                if (PLAYER1.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                                {
                                    PLAYER1DESTINATION = DESTINATION + new Vector3(-0.9f, 0, -0.8f);
                                    PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController>().transform.position.y;
                                    if (Player2NetRushing.isOn == false)
                                    {
                                        PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 12);
                                    }
                                    else
                                    {
                                        PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 1.5f);
                                    }

                                }
                                else
                                {
                                    PLAYER1DESTINATION = DESTINATION + new Vector3(0.85f, 0f, -0.85f);
                                    PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController>().transform.position.y;
                                    if (Player2NetRushing.isOn == false)
                                    {
                                        PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 12);
                                    }
                                    else
                                    {
                                        PLAYER2DESTINATION = new Vector3(0, PLAYER2.GetComponent<CharacterController>().transform.position.y, 1.5f);
                                    }
                                }

                                if (((Vector3.Distance(PLAYER1DESTINATION, PLAYER1.transform.position) / Player1_Speed)) > PERFECTTIME - Time.time + 0.1667f)
                                {
                                    cant = true;
                                }
                                else
                                {
                                    cant = false;
                                }
                                PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);
                                PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);
                                // An extra test Cmd goes out before the serve data.
                                interf.CallCmdtest();
                                interf.CallCmdplayer2serve7(TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, tp);
                            }
                        }
                    }
                    if (!howtoplay)
                    {
                        PLAYER2.GetComponent<Animator>().SetFloat("deltaTime", Time.time - t1);
                    }
                    if (click_toss == true && Time.time - t1 > 4 && !howtoplay)
                    {
                        GAMEMANAGER.NewPoint = true;
                    }
                }
            }
            #endregion
            else if (Player1HittingTurn && didCollideWithNet == false)
            {
                CharacterController player1_character = PLAYER1.GetComponent<CharacterController>();
                CharacterController player2_character = PLAYER2.GetComponent<CharacterController>();
                float distance2 = Vector3.Distance(player2_character.transform.position, PLAYER2DESTINATION);
                if (distance2 > 0.05)
                {
                    MoveDirection = (PLAYER2DESTINATION - player2_character.transform.position);
                    // In FixedUpdate Time.deltaTime is the physics step, so this is half of
                    // Player2_Speed per second.
                    MoveDirection = MoveDirection.normalized * Player2_Speed * Time.deltaTime * 0.5f;
                    // If this step would overshoot, the player is placed exactly on the spot and
                    // turned to face −z, instead of jittering around it.
                    if (distance2 <= MoveDirection.magnitude)
                    {
                        player2_character.transform.position = PLAYER2DESTINATION;
                        player2_character.transform.rotation = Quaternion.LookRotation(Vector3.back);
                        player2_character.Move(Vector3.zero);
                    }
                    else
                    {
                        player2_character.Move(MoveDirection);
                        if (Vector3.Distance(player2_character.transform.position, PLAYER2DESTINATION) <= 0.05f)
                        {
                            player2_character.transform.rotation = Quaternion.LookRotation(Vector3.back);
                            player2_character.Move(Vector3.zero);
                        }
                    }
                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", player2_character.velocity.magnitude);
                }
                // The receiver must come within 0.01 of its destination, a tighter tolerance than
                // the 0.05 used for recovery.
                float distance1 = Vector3.Distance(player1_character.transform.position, PLAYER1DESTINATION);
                if (distance1 > 0.01f)
                {
                    MoveDirection = (PLAYER1DESTINATION - player1_character.transform.position);
                    MoveDirection = ((Player1_Speed) * Time.deltaTime) * MoveDirection.normalized;
                    if (MoveDirection.magnitude >= distance1)
                    {
                        player1_character.transform.position = PLAYER1DESTINATION;
                        player1_character.Move(Vector3.zero);
                    }
                    else
                    {
                        player1_character.Move(MoveDirection);
                        if (distance1 - MoveDirection.magnitude <= 0.01f)
                        {
                            player1_character.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                            player1_character.Move(Vector3.zero);
                        }
                    }
                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", player1_character.velocity.magnitude);
                    // Arriving before PERFECTTIME + 0.1667 plays the ready pose and sets
                    // isReachedDestination, which the hit needs. Arriving later only idles, and
                    // the miss check then takes over.
                    if (Vector3.Distance(player1_character.transform.position, PLAYER1DESTINATION) <= 0.01f)
                    {
                        PLAYER1.GetComponent<Animator>().SetBool("Idle", false);
                        player1_character.Move(Vector3.zero);
                        PLAYER1.GetComponent<Animator>().SetFloat("Speed", player1_character.velocity.magnitude);
                        Quaternion toRotation = Quaternion.LookRotation(new Vector3(0, 0f, 1));
                        PLAYER1.transform.rotation = Quaternion.Lerp(PLAYER1.transform.rotation, toRotation, 1);
                        if (Time.time <= PERFECTTIME + 0.1667f)
                        {
                            // The ready and hit animations pick a side by comparing the player's x
                            // with the contact point.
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
                    // A player who cannot get there lunges at the ball once it is within 0.2 s of
                    // PERFECTTIME, turning toward the ball instead of the destination.
                    if(cant == true && Time.time - PERFECTTIME > -0.2f) {
                        PLAYER1.GetComponent<Animator>().Play("return123");
                        PLAYER1.transform.rotation = Quaternion.LookRotation(BALL.transform.position- PLAYER1.transform.position);
                        cant = false;
                    }
                }
                // Only player 1's peer reads player 1's return touches.
                if (GAMEMANAGER.WhoIAm == 1)
                {
                    if (DIDANIMATED == false)
                    {//don't choose it before predicted time Player2 has clicked the ball
                        // Outside the tutorial a swing may start any time up to PERFECTTIME +
                        // 0.1667. In the tutorial it starts from one second into a freeze.
                        if((howtoplay && ((phasehowtoplay == 5 || phasehowtoplay == 8) &&  Time.time >= thowtoplay + 1)) ||(!howtoplay &&Time.time <= PERFECTTIME + 0.1667f )){
                            if (Input.touchCount > 0)
                            {
                                if (Input.GetTouch(0).phase == TouchPhase.Began)
                                {
                                    if (howtoplay) {
                                        if(phasehowtoplay == 5 || phasehowtoplay == 8) {
                                            if(phasehowtoplay == 5) {
                                                phasehowtoplay = 6;
                                            }
                                            if(phasehowtoplay == 8) {
                                                phasehowtoplay = 9;
                                            }
                                            howtoplaytext.gameObject.SetActive(false);
                                            howtoplayimage2.gameObject.SetActive(false);
                                            howtoplayimage.gameObject.SetActive(false);
                                            // Resuming from a freeze pushes PERFECTTIME back by
                                            // the frozen time, so the pause does not count against
                                            // the swing.
                                            PERFECTTIME += Time.time - thowtoplay;
                                            PLAYER1.GetComponent<Animator>().speed = 1;
                                            PLAYER2.GetComponent<Animator>().speed = 1;
                                            rb.isKinematic = false;
                                            rb.velocity = Target;
                                        }
                                    }
                                    // The touch time is graded later against PERFECTTIME, and the
                                    // touch point starts the swipe.
                                    TIMEATCLICK = Time.time;
                                    HAVECLICKEDINNEWPHASE = true;
                                    swipe_beginingpoint = Input.GetTouch(0).position;
                                }
                            }
                        }
                    }
                    if (DONE == false)
                    {
                        // Swipe samples are collected until PERFECTTIME + 0.1667, the same cutoff
                        // as for starting a swing.
                        if (Time.time <= PERFECTTIME + 0.1667f && HAVECLICKEDINNEWPHASE == true && Input.touchCount > 0)
                        {
                            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
                            {
                                swipe_endingpoint = Input.GetTouch(0).position;
                                Vector2 t = swipe_endingpoint - swipe_beginingpoint;
                                t = t.normalized;
                                if (mx == -10)
                                {
                                    mx = t.x;
                                    mix = t.x;
                                }
                                else
                                {
                                    mx = Mathf.Max(mx, t.x);
                                    mix = Mathf.Min(mix, t.x);
                                }
                                if (my == -10)
                                {
                                    my = t.y;
                                    miy = t.y;
                                }
                                else
                                {
                                    my = Mathf.Max(my, t.y);
                                    miy = Mathf.Min(miy, t.y);
                                }
                            }
                        }
                    }
                    // The hit animation starts only when the player has arrived and has touched.
                    if (isReachedDestination == true && HAVECLICKEDINNEWPHASE == true && DIDANIMATED == false)
                    {
                        // The swing plays at whichever is later, PERFECTTIME or the touch. A touch
                        // at PERFECTTIME − 0.05 swings at PERFECTTIME, and one at PERFECTTIME +
                        // 0.05 swings at once.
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
                            // The hit animation is announced with an Rpc.
                            interf.CallRpcplayer1return();
                        }
                    }
                    // 0.1667 s after the hit animation starts, the return is struck and a new
                    // flight planned.
                    if (DIDANIMATED == true && DONE == false && Time.time >= TIMEDIDANIMATED + 0.1667f)
                    {
                        // PLAYER1RETURN turns the swipe and touch timing into Target, BONUSTIME
                        // and any out or net result. UpT then sets the base flight time.
                        PLAYER1RETURN();
                        DONE = true;
                        UpT();
                        hitted = true;

                        // Unlike the serve there is no 0.35 s minimum, only the 0.1 floor after
                        // the bonus.
                        TIME_TRAVEL -= BONUSTIME;
                        TIME_TRAVEL = Mathf.Max(0.1f, TIME_TRAVEL);
                        rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);
                        
                        timeToCollide = Time.time + TIME_TRAVEL;
                        yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL ;

                        yCollision *= (-0.75f);
                        float time_reach_highest_point;
                        isServe = false;
                        time_reach_highest_point = (yCollision / 9.81f);
                        if (time_reach_highest_point > 0.17f) {
                            // Returns add 0.07 to the contact height.
                            H1 = yCollision * 0.17f - 9.81f * 0.17f * 0.17f / 2 + 0.07f;
                        }else {
                            H1 = time_reach_highest_point * yCollision - time_reach_highest_point * time_reach_highest_point * 0.5f * 9.81f + 0.07f;
                            H1 -= (0.17f - time_reach_highest_point) * (0.17f - time_reach_highest_point) * 0.5f * 9.81f;
                        }
                        
                        time_reach_highest_point = 0.17f;
                        float tmp = H1;
                        float tmp2 = rb.velocity.x * time_reach_highest_point * 0.75f;
                        float tmp3= rb.velocity.z * time_reach_highest_point* 0.75f;

                        DESTINATION = new Vector3(Target.x + tmp2, tmp, Target.z + tmp3);
                        isReachedDestination = false;
                        PERFECTTIME = Time.time + TIME_TRAVEL + time_reach_highest_point - 0.1667f;
                        float tp = time_reach_highest_point;
                        // A contact point past z = 17.5 is moved back to where the bouncing ball
                        // crosses 17.5. For example, a Target z of 14 and a z speed of 20 give
                        // (17.5 − 14) / 15 ≈ 0.23 s after the bounce.
                        if (DESTINATION.z > 17.5f)
                        {
                            float collide_time;
                            collide_time = (17.5f - Target.z) / Mathf.Abs((rb.velocity.z * 0.75f));
                            time_reach_highest_point = (yCollision / 9.81f);
                            if(time_reach_highest_point > collide_time) {
                                DESTINATION = new Vector3(Target.x + rb.velocity.x * collide_time * 0.75f, yCollision * collide_time - collide_time * collide_time * 9.81f / 2 + 0.07f, Target.z + rb.velocity.z * collide_time * 0.75f);

                            }else {
                                DESTINATION = new Vector3(Target.x + rb.velocity.x * collide_time * 0.75f, yCollision * time_reach_highest_point - time_reach_highest_point * time_reach_highest_point * 9.81f / 2 + 0.07f - (collide_time - time_reach_highest_point) * (collide_time - time_reach_highest_point) * 9.81f / 2, Target.z + rb.velocity.z * collide_time * 0.75f);


                            }
                            // PERFECTTIME and the offset sent to the other peer follow the moved
                            // contact time.
                            PERFECTTIME = Time.time + collide_time - 0.1667f + TIME_TRAVEL;
                            tp = collide_time;
                        }
                        // If player 2 cannot reach the contact point in time, or player 1 rushed
                        // the net, it tries a volley at TIME_TRAVEL − 0.175, before the bounce.
                        // The offset then becomes −0.175.
                        if ((Vector3.Distance(PLAYER2.transform.position, DESTINATION) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f) || computerNetRushing == true)
                        {

                            float delay_time = TIME_TRAVEL - 0.175f;
                            float collide_time;
                            collide_time = rb.velocity.y / 9.81f;
                            tmp = BALL.transform.position.x + rb.velocity.x * delay_time;
                            tmp2 = BALL.transform.position.y + rb.velocity.y * collide_time - 0.5f * collide_time * collide_time * 9.81f - (delay_time - collide_time) * (delay_time - collide_time) * 9.81f * 0.5f;
                            tmp3 = BALL.transform.position.z + rb.velocity.z * delay_time;
                            Vector3 target_tmp = new Vector3(tmp, tmp2, tmp3);
                            collide_time = (Vector3.Distance(PLAYER2.transform.position, target_tmp) / Player2_Speed);
                            // The volley point replaces the destination only if player 2 can reach
                            // it by then.
                            if (collide_time <= delay_time)
                            {
                                DESTINATION = target_tmp;
                                PERFECTTIME = Time.time + delay_time - 0.1667f;
                                tp = delay_time - TIME_TRAVEL;
                            }
                        }
                        // If it is still unreachable, the next try is the point where the ball has
                        // travelled its current |z| plus 0.5, just past the net from the hitter's
                        // side.
                        if ((Vector3.Distance(PLAYER2.transform.position, DESTINATION) / Player2_Speed > PERFECTTIME - Time.time + 0.1667f) || computerNetRushing == true)
                        {
                            float limit;
                            // limit is that travel time: with the ball at z −10 moving 20 per
                            // second in z, it is 10.5 / 20 = 0.525 s.
                            limit = (Mathf.Abs(BALL.transform.position.z) + 0.5f) / Mathf.Abs(rb.velocity.z);
                            float collide_time = rb.velocity.y / 9.81f;
                            float tmp4;
                            if (collide_time > limit)
                            {
                                tmp4 = rb.transform.position.y + rb.velocity.y * limit - (limit * limit * 0.5f) * 9.81f;
                            }
                            else
                            {
                                tmp4 = rb.transform.position.y + rb.velocity.y * collide_time - (collide_time * collide_time * 0.5f) * 9.81f - (limit - collide_time) * (limit - collide_time) * 0.5f * 9.81f;

                            }
                            Vector3 target_tmp;
                            tmp = rb.transform.position.x + rb.velocity.x * limit;
                            tmp2 = tmp4;
                            tmp3 = rb.transform.position.z + rb.velocity.z * limit;
                            target_tmp = new Vector3(tmp, tmp2, tmp3);
                            collide_time = (Vector3.Distance(PLAYER2.transform.position, target_tmp) / Player2_Speed);
                            // The net-side point is used only if player 2 reaches it strictly
                            // within that time.
                            if (collide_time < limit)
                            {


                                DESTINATION = target_tmp;
                                PERFECTTIME = Time.time + limit - 0.1667f;
                                tp = limit - TIME_TRAVEL;
                            }
                        }
                        // Time until the ball crosses z = 0, for the same net height loops used by
                        // the serve.
                        float limit2;
                        limit2 = Mathf.Abs((BALL.transform.position.z) / (rb.velocity.z));
                        // A late swing must drop below 0.9 at the net; otherwise the ball must
                        // clear 1.18. The steps match the serve loops.
                        if (gonnaToCollideWithNet == true)
                        {
                            while (true)
                            {
                                time_reach_highest_point = rb.velocity.y / 9.81f;
                                if (time_reach_highest_point < 0 || time_reach_highest_point >= limit2)
                                {
                                    // not reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * limit2 - 9.81f * limit2 * limit2 / 2;
                                }
                                else
                                {
                                    //reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (limit2 - time_reach_highest_point) * (limit2 - time_reach_highest_point) * 9.81f / 2;

                                }
                                if (tmp - 0.9 >= 0)
                                {
                                    if (time_reach_highest_point > 0)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);

                                    }
                                    else
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                    }
                                    if (rb.velocity.y < 0.1f)
                                    {
                                        if (rb.velocity.y >= 0)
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
                                time_reach_highest_point = rb.velocity.y / 9.81f;
                                if (time_reach_highest_point < 0 || time_reach_highest_point >= limit2)
                                {
                                    // not reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * limit2 - 9.81f * limit2 * limit2 / 2;
                                }
                                else
                                {
                                    //reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (limit2 - time_reach_highest_point) * (limit2 - time_reach_highest_point) * 9.81f / 2;

                                }
                                if (tmp - 1.18 <= 0)
                                {
                                    if (time_reach_highest_point > 0)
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
                        // DESTINATION keeps only its ground position, and the swipe sentinels and
                        // rally flags are reset for player 2's turn.
                        DESTINATION.y = 0;
                        //RESET
                        mx = -10;
                        my = -10;
                        HAVECLICKEDINNEWPHASE = false;
                        didCollideWithNet = false;
                        didAdjustBall = false;
                        isReachedDestination = false;
                        DIDANIMATED = false;
                        DONE = false;
                        // The turn passes to player 2.
                        Player1HittingTurn = !Player1HittingTurn;
                        if (GAMEMANAGER.isPlayer2Computer)
                        {
                            TIMEATCLICK = PERFECTTIME;
                            HAVECLICKEDINNEWPHASE = true;
                        }
                        // Player 2 goes to the side of the contact point it approaches from.
                        // Player 1 recovers to its baseline, or to z −1.5 when net rushing is on.
                        if (PLAYER2.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                        {
                            PLAYER2DESTINATION = DESTINATION + new Vector3(-0.9f, 0, 0.8f);
                            PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y;
                            if (Player1NetRushing.isOn == false)
                            {
                                PLAYER1DESTINATION = new Vector3(0,PLAYER1.GetComponent<CharacterController>().transform.position.y, -12);
                            }
                            else {
                                PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                            }
                        }
                        else
                        {
                            PLAYER2DESTINATION = DESTINATION + new Vector3(0.85f, 0f, 0.85f);
                            PLAYER2DESTINATION.y = PLAYER2.GetComponent<CharacterController>().transform.position.y;
                            if (Player1NetRushing.isOn == false)
                            {
                                PLAYER1DESTINATION = new Vector3(0,PLAYER1.GetComponent<CharacterController>().transform.position.y, -12);
                            }
                            else
                            {
                                PLAYER1DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, -1.5f);
                            }
                        }
                        // The lunge flag is set from player 2's travel time, as for the serve.
                        if (((Vector3.Distance(PLAYER2DESTINATION, PLAYER2.transform.position) / Player2_Speed)) > PERFECTTIME - Time.time + 0.1667f)
                        {
                            cant = true;
                        }
                        else
                        {
                            cant = false;
                        }
                        PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);
                        PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);
                        // The other peer gets everything needed to replay this return.
                        interf.CallRpcplayer1return2(TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, tp);
                    }
                }
            }
            else if (!Player1HittingTurn && didCollideWithNet == false)
            {
                CharacterController player1_character = PLAYER1.GetComponent<CharacterController>();
                CharacterController player2_character = PLAYER2.GetComponent<CharacterController>();
                float distance1 = Vector3.Distance(player1_character.transform.position, PLAYER1DESTINATION);
                // Player 1 recovers to within 0.05 and then faces +z.
                if (distance1 >= 0.05f)
                {
                    MoveDirection = (PLAYER1DESTINATION - player1_character.transform.position);
                    MoveDirection = MoveDirection.normalized * Player1_Speed  * Time.deltaTime * 0.5f;
                    if (distance1 <= MoveDirection.magnitude)
                    {
                        player1_character.transform.position = PLAYER1DESTINATION;
                        player1_character.Move(Vector3.zero);
                        player1_character.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                    }
                    else
                    {
                        player1_character.Move(MoveDirection);
                        if (Vector3.Distance(player1_character.transform.position, PLAYER1DESTINATION) <= 0.05f)
                        {
                            player1_character.Move(Vector3.zero);
                            player1_character.transform.rotation = Quaternion.LookRotation(Vector3.forward);
                        }
                    }
                    PLAYER1.GetComponent<Animator>().SetFloat("Speed", player1_character.velocity.magnitude);
                }
                float distance2 = Vector3.Distance(player2_character.transform.position, PLAYER2DESTINATION);
                // The receiver must again come within 0.01.
                if (distance2 > 0.01f)
                {
                    MoveDirection = (PLAYER2DESTINATION - player2_character.transform.position);
                    MoveDirection = Player2_Speed * Time.deltaTime * MoveDirection.normalized;
                    if (MoveDirection.magnitude >= distance2)
                    {

                        player2_character.transform.position = PLAYER2DESTINATION;
                        player2_character.Move(Vector3.zero);
                    }
                    else
                    {
                        player2_character.Move(MoveDirection);
                    }
                    PLAYER2.GetComponent<Animator>().SetFloat("Speed", player2_character.velocity.magnitude);
                    if (Vector3.Distance(player2_character.transform.position, PLAYER2DESTINATION) <= 0.01f)
                    {
                        PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                        Quaternion toRotation = Quaternion.LookRotation(new Vector3(0, 0f, -1));
                        PLAYER2.transform.rotation = Quaternion.Lerp(PLAYER2.transform.rotation, toRotation, 1);

                        // Player 2 uses the ready poses the other way round from player 1, because
                        // it faces −z.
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
                            // Arriving without a touch sets TIMEATCLICK to the arrival time, so a
                            // preset or later click is compared against a current time.
                            if (!HAVECLICKEDINNEWPHASE) TIMEATCLICK = Time.time;
                        }
                        else
                        {
                            PLAYER2.GetComponent<Animator>().SetBool("Idle", true);
                        }
                    }
                    if(cant == true && Time.time - PERFECTTIME > -0.2f) {
                        
                        PLAYER2.GetComponent<Animator>().Play("return123");
                        cant = false;
                    }
                }
                // Only player 2's peer reads player 2's return touches.
                if (GAMEMANAGER.WhoIAm == 2)
                {
                    if (DIDANIMATED == false)
                    {//don't choose it before predicted time Player2_Speed has clicked the ball
                        // The swing window is the same as player 1's: up to PERFECTTIME + 0.1667,
                        // or one second into a tutorial freeze.
                        if ((howtoplay &&( (phasehowtoplay == 5 || phasehowtoplay == 8 )&& Time.time >= thowtoplay + 1 )) || (!howtoplay && Time.time <= PERFECTTIME + 0.1667f))
                        {
                            if (Input.touchCount > 0)
                            {
                                Touch tmp = Input.GetTouch(0);
                                if (tmp.phase == TouchPhase.Began) {
                                    if (howtoplay) {
                                        if(phasehowtoplay == 5 || phasehowtoplay == 8) {
                                            if(phasehowtoplay == 5) {
                                                phasehowtoplay = 6;
                                            }
                                            if(phasehowtoplay == 8) {
                                                phasehowtoplay = 9;
                                            }
                                            howtoplaytext.gameObject.SetActive(false);
                                            howtoplayimage2.gameObject.SetActive(false);
                                            howtoplayimage.gameObject.SetActive(false);
                                            // The frozen time is added to PERFECTTIME on resume.
                                            PERFECTTIME += Time.time - thowtoplay;
                                            PLAYER1.GetComponent<Animator>().speed = 1;
                                            PLAYER2.GetComponent<Animator>().speed = 1;
                                            rb.isKinematic = false;
                                            rb.velocity = Target;
                                        }
                                    }
                                    TIMEATCLICK = Time.time;
                                    HAVECLICKEDINNEWPHASE = true;
                                    Touch t = Input.GetTouch(0);
                                    swipe_beginingpoint = t.position;
                                }
                            }
                        }
                    }
                    if (DONE == false)
                    {
                        // Swipe samples are gathered until the same cutoff.
                        if (Time.time <= PERFECTTIME + 0.1667f && HAVECLICKEDINNEWPHASE == true && Input.touchCount > 0)
                        {
                            Touch q = Input.GetTouch(0);
                            if (q.phase == TouchPhase.Ended || q.phase == TouchPhase.Stationary || q.phase == TouchPhase.Moved)
                            {
                                Touch t2 = Input.GetTouch(0);
                                swipe_endingpoint = t2.position;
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
                    if (isReachedDestination == true && HAVECLICKEDINNEWPHASE == true && DIDANIMATED == false)
                    {
                        // The swing starts at the later of PERFECTTIME and the touch.
                        if ((TIMEATCLICK <= PERFECTTIME && Time.time >= PERFECTTIME) || (TIMEATCLICK > PERFECTTIME && Time.time >= TIMEATCLICK))
                        {
                            
                            DIDANIMATED = true;
                            AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.turn);
                            TIMEDIDANIMATED = Time.time;
                            timeAtClick.text = TIMEATCLICK.ToString();
                            perfectTime.text = PERFECTTIME.ToString();
                            deltaTime.text = (PERFECTTIME - TIMEATCLICK).ToString();

                            if (PLAYER2.transform.position.x > DESTINATION.x)
                            {
                                PLAYER2.GetComponent<Animator>().Play("Hit2");
                            }
                            else
                            {
                                PLAYER2.GetComponent<Animator>().Play("Hit1");
                            }
                            // The client reports its return swing with a Cmd.
                            interf.CallCmdplayer2return();
                        }
                    }
                    // 0.1667 s after the swing starts, PLAYER2RETURN strikes the return.
                    if (DIDANIMATED == true && DONE == false && Time.time >= TIMEDIDANIMATED + 0.1667f)
                    {
                        PLAYER2RETURN();
                        DONE = true;
                        UpT();
                        hitted = true;

                        // Flight time gets the bonus and the 0.1 floor, as on player 1's side.
                        TIME_TRAVEL -= BONUSTIME;
                        TIME_TRAVEL = Mathf.Max(0.1f, TIME_TRAVEL);
                        rb.velocity = BallisticVelocity_time(Target, TIME_TRAVEL);
                        timeToCollide = Time.time + TIME_TRAVEL;
                        yCollision = rb.velocity.y - 9.81f * TIME_TRAVEL;
                        yCollision *= (-0.75f);


                        float time_reach_highest_point;
                        isServe = false;
                        time_reach_highest_point = (yCollision / 9.81f);
                        if (time_reach_highest_point > 0.17f)
                        {
                            H1 = yCollision * 0.17f - 9.81f * 0.17f * 0.17f / 2 + 0.07f;
                        }
                        else
                        {
                            H1 = time_reach_highest_point * yCollision - time_reach_highest_point * time_reach_highest_point * 0.5f * 9.81f + 0.07f;
                            H1 -= (0.17f - time_reach_highest_point) * (0.17f - time_reach_highest_point) * 0.5f * 9.81f;
                        }
                        
                        time_reach_highest_point = 0.17f;
                        float tmp = H1;
                        float tmp2 = rb.velocity.x * time_reach_highest_point * 0.75f;
                        float tmp3 = rb.velocity.z * time_reach_highest_point * 0.75f;
                        DESTINATION = new Vector3(Target.x + tmp2, tmp, Target.z + tmp3);
                        isReachedDestination = false;
                        PERFECTTIME = Time.time + TIME_TRAVEL + time_reach_highest_point - 0.1667f;
                        float timetravel_max = time_reach_highest_point;

                        // A contact point beyond z = −17.5 is moved back to where the bounce
                        // crosses −17.5, mirroring player 1's limit.
                        if (DESTINATION.z < -17.5f)
                        {
                            float collide_time;
                            collide_time = (17.5f + Target.z) / Mathf.Abs((rb.velocity.z * 0.75f));
                            time_reach_highest_point = (yCollision / 9.81f);
                            if(time_reach_highest_point > collide_time) {

                                DESTINATION = new Vector3(Target.x + rb.velocity.x * collide_time*0.75f, yCollision * collide_time - collide_time * collide_time * 9.81f / 2 + 0.07f, Target.z + rb.velocity.z * collide_time * 0.75f);

                            }else {
                                DESTINATION = new Vector3(Target.x + rb.velocity.x * collide_time*0.75f, yCollision * time_reach_highest_point - time_reach_highest_point * time_reach_highest_point * 9.81f / 2 + 0.07f - (collide_time - time_reach_highest_point)*(collide_time - time_reach_highest_point) * 9.81f/2, Target.z + rb.velocity.z * collide_time *0.75f);


                            }
                            PERFECTTIME = Time.time + collide_time - 0.1667f + TIME_TRAVEL;
                            timetravel_max = collide_time;
                        }
                        // If player 1 cannot reach the contact point in time, or
                        // computerNetRushing is set, a volley at TIME_TRAVEL − 0.175 is tried.
                        if ((Vector3.Distance(PLAYER1.transform.position, DESTINATION) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f) || computerNetRushing == true)
                        {

                            float delay_time = TIME_TRAVEL - 0.175f;
                            float collide_time;
                            collide_time = rb.velocity.y / 9.81f;
                            tmp = BALL.transform.position.x + rb.velocity.x * delay_time;
                            tmp2 = BALL.transform.position.y + rb.velocity.y * collide_time - 0.5f * collide_time * collide_time * 9.81f - (delay_time - collide_time) * (delay_time - collide_time) * 9.81f * 0.5f;
                            tmp3 = BALL.transform.position.z + rb.velocity.z * delay_time;
                            Vector3 target_tmp = new Vector3(tmp, tmp2, tmp3);
                            collide_time = (Vector3.Distance(PLAYER1.transform.position, target_tmp) / Player1_Speed);
                            if (collide_time <= delay_time)
                            {
                                DESTINATION = target_tmp;
                                PERFECTTIME = Time.time + delay_time - 0.1667f;
                                timetravel_max = delay_time - TIME_TRAVEL;
                            }
                        }
                        // If it is still out of reach, the point just past the net is tried next.
                        if ((Vector3.Distance(PLAYER1.transform.position, DESTINATION) / Player1_Speed > PERFECTTIME - Time.time + 0.1667f) || computerNetRushing == true)
                        {
                            float limit;
                            limit = ((Mathf.Abs(BALL.transform.position.z) + 0.5f) / Mathf.Abs(rb.velocity.z));
                            float collide_time = rb.velocity.y / 9.81f;
                            float tmp4;
                            if (collide_time > limit)
                            {
                                tmp4 = rb.transform.position.y + rb.velocity.y * limit - (limit * limit * 0.5f) * 9.81f;
                            }
                            else
                            {
                                tmp4 = rb.transform.position.y + rb.velocity.y * collide_time - (collide_time * collide_time * 0.5f) * 9.81f - (limit - collide_time) * (limit - collide_time) * 0.5f * 9.81f;

                            }
                            Vector3 target_tmp;
                            tmp = rb.transform.position.x + rb.velocity.x * limit;
                            tmp2 = tmp4;
                            tmp3 = rb.transform.position.z + rb.velocity.z * limit;
                            target_tmp = new Vector3(tmp, tmp2, tmp3);
                            collide_time = (Vector3.Distance(PLAYER1.transform.position, target_tmp) / Player1_Speed);
                            if (collide_time < limit)
                            {
                                DESTINATION = target_tmp;
                                PERFECTTIME = Time.time + limit - 0.1667f;
                                timetravel_max = limit - TIME_TRAVEL;
                            }
                        }
                        float limit2;
                        // Crossing time to z = 0 for the net height loops on player 2's returns.
                        limit2 = Mathf.Abs((BALL.transform.position.z) / (rb.velocity.z));
                        if (gonnaToCollideWithNet == true)
                        {

                            while (true)
                            {
                                time_reach_highest_point = rb.velocity.y / 9.81f;
                                if (time_reach_highest_point < 0 || time_reach_highest_point >= limit2)
                                {
                                    // not reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * limit2 - 9.81f * limit2 * limit2 / 2;
                                }
                                else
                                {
                                    //reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (limit2 - time_reach_highest_point) * (limit2 - time_reach_highest_point) * 9.81f / 2;

                                }
                                if (tmp - 0.9 >= 0)
                                {
                                    if (time_reach_highest_point > 0)
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 1.1f, rb.velocity.z);

                                    }
                                    else
                                    {
                                        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y / 0.9f, rb.velocity.z);
                                    }
                                    if (rb.velocity.y < 0.1f)
                                    {
                                        if (rb.velocity.y >= 0)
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
                                time_reach_highest_point = rb.velocity.y / 9.81f;
                                if (time_reach_highest_point < 0 || time_reach_highest_point >= limit2)
                                {
                                    // not reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * limit2 - 9.81f * limit2 * limit2 / 2;
                                }
                                else
                                {
                                    //reach highest point
                                    tmp = BALL.transform.position.y + rb.velocity.y * time_reach_highest_point - 9.81f * time_reach_highest_point * time_reach_highest_point / 2f - (limit2 - time_reach_highest_point) * (limit2 - time_reach_highest_point) * 9.81f / 2;

                                }
                                if (tmp - 1.18 <= 0)
                                {
                                    if (time_reach_highest_point > 0)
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
                        // Player 1 receives next, so the rally state is reset and the turn flips.
                        DESTINATION.y = 0;
                        //RESET
                        mx = -10;
                        my = -10;
                        HAVECLICKEDINNEWPHASE = false;
                        didCollideWithNet = false;
                        didAdjustBall = false;
                        isReachedDestination = false;
                        DIDANIMATED = false;
                        DONE = false;
                        Player1HittingTurn = !Player1HittingTurn;
                        // Player 1's receiving spot sits on its own side of the contact point.
                        // Player 2 recovers to z 12, or to 1.5 when net rushing is on.
                        if (PLAYER1.GetComponent<CharacterController>().transform.position.x < DESTINATION.x)
                        {
                            PLAYER1DESTINATION = DESTINATION + new Vector3(-0.9f, 0, -0.8f);
                            PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController>().transform.position.y;
                            if (Player2NetRushing.isOn == false)
                            {
                                PLAYER2DESTINATION = new Vector3(0,PLAYER1.GetComponent<CharacterController>().transform.position.y, 12);
                            }
                            else
                            {
                                PLAYER2DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, 1.5f);

                            }
                        }
                        else
                        {
                            PLAYER1DESTINATION = DESTINATION + new Vector3(0.85f, 0f, -0.85f);
                            PLAYER1DESTINATION.y = PLAYER1.GetComponent<CharacterController>().transform.position.y;
                            if (Player2NetRushing.isOn == false)
                            {
                                PLAYER2DESTINATION = new Vector3(0,PLAYER1.GetComponent<CharacterController>().transform.position.y, 12);
                            }
                            else
                            {
                                PLAYER2DESTINATION = new Vector3(0, PLAYER1.GetComponent<CharacterController>().transform.position.y, 1.5f);
                            }
                        }
                        // The lunge flag is set from player 1's travel time.
                        if (((Vector3.Distance(PLAYER1DESTINATION, PLAYER1.transform.position) / Player1_Speed)) > PERFECTTIME - Time.time + 0.1667f)
                        {
                            cant = true;
                        }
                        else
                        {
                            cant = false;
                        }
                        PLAYER2.transform.rotation = Quaternion.LookRotation(PLAYER2DESTINATION - PLAYER2.transform.position);
                        PLAYER1.transform.rotation = Quaternion.LookRotation(PLAYER1DESTINATION - PLAYER1.transform.position);
                        // The return data is sent with a Cmd, as player 2's peer may be a client.
                        interf.CallCmdplayer2return2(TIME_TRAVEL, Target, OUT, gonnaToCollideWithNet, PLAYER1DESTINATION, PLAYER2DESTINATION, timetravel_max);
                    }
                }
            }
            /*3 typeofend*/
            if (gonnaToCollideWithNet)
            {
                // Within 0.3 of z = 0 a net-bound ball is bounced back toward the hitter, and
                // timeDidCollideWithNet starts the net branch.
                if (Mathf.Abs(BALL.transform.position.z) <= 0.3f && didCollideWithNet == false)
                {
                    if (Player1HittingTurn == true)
                    {
                        PLAYER1.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0f, 1));
                        PLAYER1.GetComponent<Animator>().SetFloat("Speed", 0);
                        // Reflecting about +z flips the z speed, and the result is scaled to
                        // length 2. For example, (1, −3, 10) becomes (1, −3, −10) and then about
                        // 0.19, −0.57, −1.9.
                        rb.velocity = Vector3.Reflect(rb.velocity, Vector3.forward).normalized * 2;
                    }
                    else
                    {
                        PLAYER2.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0f, -1));
                        PLAYER2.GetComponent<Animator>().SetFloat("Speed", 0);
                        rb.velocity = Vector3.Reflect(rb.velocity, Vector3.back).normalized * 2;
                    }
                    didCollideWithNet = true;
                    timeDidCollideWithNet = Time.time;
                    // A serve into the net counts as a fault here, with a double fault on the
                    // second.
                    if (FAILED == true)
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
                            if (GAMEMANAGER.isOnline) {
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
            else if(didAdjustBall == false)
            {
                // At the net crossing the vertical speed is solved again for the time left, so the
                // ball still lands at 0.07 when timeToCollide arrives after the net loops changed
                // its launch.
                if(Mathf.Abs(BALL.transform.position.z) <= 0.3f) {
                    didAdjustBall = true;
                    // t is the drop that gravity alone would give in the time left. The two
                    // branches compute the same speed, the drop needed minus (y − 0.07), divided
                    // by the time left.
                    float t = (timeToCollide - Time.time) * (timeToCollide - Time.time) * 0.5f * 9.81f;
                    float yy;
                    if(t <= BALL.transform.position.y -0.07f) {
                        yy = -(((BALL.transform.position.y -0.07f - ((timeToCollide - Time.time) * (timeToCollide - Time.time) * 0.5f * 9.81f)) )/ (timeToCollide -Time.time));
                        rb.velocity = new Vector3(rb.velocity.x, yy,rb.velocity.z);
                    
                    }
                    else {
                        float newnegy = ((timeToCollide - Time.time) * (timeToCollide - Time.time) * 9.81f) - 2 *(BALL.transform.position.y - 0.07f);
                        float newnewT = 19.62f * (timeToCollide - Time.time);
                        yy = newnegy /newnewT;
                        yy *= 9.81f;
                        rb.velocity = new Vector3(rb.velocity.x, yy, rb.velocity.z);
                    
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base flight time is distance / 25. A Target 20 away gives 0.8 s before the bonus is
    /// subtracted.
    /// </summary>
    void UpT()
    {
        TIME_TRAVEL = (Vector3.Distance(Target, BALL.transform.position)) / 25f;
    }
    /// <summary>
    /// Strikes player 2's return. The swipe midpoint is turned into an aim ray into player 1's
    /// half, the timing grade gives the bonus and any late or early outcome, the goal stat scatters
    /// the landing point, and a forced out is extended until it leaves the court.
    /// </summary>
    void PLAYER2RETURN()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;

        BONUSTIME = 0;
        // The direction is the midpoint of the swipe extremes. If that is zero it defaults to
        // straight ahead, (0, 0, 1).
        Vector3 t2 = new Vector3((mx + mix) / 2, 0, ((my + miy) / 2));
        t2 = t2.normalized;
        if (t2 == Vector3.zero)
        {
            t2 = new Vector3(0, 0, 1);
        }
        Vector3 location_returnball;
        Vector3 direction_returnball;
        RaycastHit hit_object;
        // A mostly backward swipe (z < −0.7) aims from (0, 0, −6.35) against layer 14 and turns on
        // player 1's net rushing. The axes are flipped to point from player 2's end.
        if (t2.z < -0.7f)
        {
            location_returnball = new Vector3(0, 0, -6.35f);
            Player1NetRushing.isOn = true;
            t2.z *= -1;
            t2.x *= -1;
            direction_returnball = location_returnball + t2;
            Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 14);
        }
        else
        {
            // Other swipes cannot aim backward: a negative z becomes 0 before the flip, and the
            // ray is cast against layer 10.
            if (t2.z <= 0)
            {
                t2.z = 0;
            }
            t2.z *= -1;
            t2.x *= -1;
            location_returnball = new Vector3(0, 0, -6.35f);
            direction_returnball = t2 + location_returnball;
            Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 10);
        }
        // The raw touch time is kept in tmp2 for the far-early out check, before the assists
        // change TIMEATCLICK.
        float tmp2 = TIMEATCLICK;
        // A touch 0.1667 s or more early is first treated as exactly 0.1667 s early.
        if ((PERFECTTIME - TIMEATCLICK) >= 0.1667f)
        {
            TIMEATCLICK = PERFECTTIME - 0.1667f;
        }
        // Then the goal stat pulls the touch toward PERFECTTIME by up to 0.1667 s, never past it.
        // With goal 20 and a touch 0.15 s early, it moves 0.033 s, to 0.117 s early.
        if (TIMEATCLICK <= PERFECTTIME)
        {
            TIMEATCLICK += Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f)) * 0.1667f;
            if (TIMEATCLICK > PERFECTTIME) {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        else
        {
            TIMEATCLICK -= Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f)) * 0.1667f;
            if (TIMEATCLICK < PERFECTTIME)
            {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        gonnaToCollideWithNet = false;
        OUT = false;
        float tmp = PERFECTTIME - TIMEATCLICK;
        // Grades: within 0.005 s is PERFECT with bonus 0.56, under 0.01 is GOOD with 0.4, under
        // 0.1 is NOT BAD with 0.2, and anything else gets no bonus. A backward swipe trades these
        // for 0.1, −0.3 and −0.5, which slow the ball.
        if (Mathf.Abs(tmp) <= 0.005f)
        {
            BONUSTIME = 0.56f;
            if (t2.z < -0.7f)
            {
                BONUSTIME = 0.1f;
            }
            howgood.text = "PERFECT";
            howgood.color = Color.red;
            howgood.fontSize = 79;
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
        }
        else if (Mathf.Abs(tmp) < 0.01f)
        {
            BONUSTIME = 0.4f;
            if (t2.z < -0.7f)
            {
                BONUSTIME = -0.3f;
            }
            howgood.text = "GOOD";
            howgood.color = Color.yellow;
        }
        else if (Mathf.Abs(tmp) < 0.1f)
        {
            BONUSTIME = 0.2f;
            if (t2.z < -0.7f)
            {
                BONUSTIME = -0.5f;
            }
            howgood.text = "NOT BAD";
            howgood.fontSize = 79;
            howgood.color = Color.blue;
        }
        else
        {
            BONUSTIME = 0;
            howgood.fontSize = 79;
            howgood.color = Color.black;
            if (Target.z < -0.8)
            {
                BONUSTIME = 0;
            }
            // An ungraded late touch sends the ball into the net.
            if (TIMEATCLICK > PERFECTTIME)
            {
                gonnaToCollideWithNet = true;
                howgood.text = "LATE";

            }
            else
            {
                howgood.color = Color.green;
                // An ungraded early touch whose raw time was more than 0.16 s early goes out, or
                // into the net for a backward swipe. The 0.15 s example above stays in as EARLY.
                if (tmp2 < (PERFECTTIME - 0.16f))
                {
                    OUT = true;
                    if (t2.z < -0.7f)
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
        Text h = Instantiate(howgood, howgood.transform.position, howgood.transform.rotation);
        h.transform.SetParent(canvas1.transform);
        Destroy(h.gameObject, 0.75f);
        howgood.gameObject.SetActive(false);
        // The landing point is pulled back along the aim, measured from (0, 0, −5.4), by a random
        // 0 to 3 × (1 − goal/100). Goal 100 gives no scatter, and goal 50 up to 1.5.
        Vector3 aimdirection = hit_object.point - new Vector3(0, 0, -5.4f);
        aimdirection = aimdirection.normalized;
        Vector3 distancetmp = aimdirection * Random.Range(0, 1 - Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f))) * 3.0f;
        Target = hit_object.point - distancetmp;
        // Strength adds stat/150 to the bonus, and the total is capped at 0.95. A bonus of 0.56
        // with strength 60 is 0.96, which is capped to 0.95.
        BONUSTIME += GAMEMANAGER.Player2_Strong / 150f;
        BONUSTIME = Mathf.Min(BONUSTIME, 0.95f);
        if (OUT)
        {
            OUT = false;
            // A normalized vector has length 1, or 0 when the scatter was zero, so only a zero
            // scatter is replaced by a 0.2 step along the aim.
            if(distancetmp.normalized.magnitude < 0.2) {
                distancetmp = aimdirection * 0.2f;
            }
            // A forced out steps Target outward with doubling steps, 0.2, 0.4, 0.8 and so on,
            // until it passes the half-court bounds. The point is then marked for player 1.
            while(OUT == false) {
                Target = Target + distancetmp;
                if (Target.x < -3.8f || Target.x > 3.95f || Target.z < -12.5f || Target.z > 0)
                {
                    OUT = true;
                    persionisgonnatowin = 1;
                }
                distancetmp *= 2;
            }
        }
        // Every Target ends at height 0.07.
        Target.y = 0.07f;
        Debug.Log(Target + " dfdfdfd ");
    }
    /// <summary>
    /// Strikes player 1's return with the same steps as PLAYER2RETURN, from (0, 0, 6.35) into
    /// player 2's half. It uses the boosted _TMP goal and strength stats and applies the tutorial's
    /// fixed outcomes.
    /// </summary>
    void PLAYER1RETURN()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        BONUSTIME = 0;
        Vector3 t2 = new Vector3((mx + mix) / 2, 0, ((my + miy) / 2));
        t2 = t2.normalized;
        if (t2 == Vector3.zero)
        {
            t2 = new Vector3(0, 0, 1);
        }
        Vector3 location_returnball;
        Vector3 direction_returnball;
        RaycastHit hit_object;
        // A backward swipe aims against layer 13 and sets computerNetRushing, which makes player
        // 2's intercept search try volleys. No axis flip is needed from this end.
        if (t2.z < -0.7f)
        {
            location_returnball = new Vector3(0, 0, 6.35f);
            computerNetRushing = true;
            direction_returnball = location_returnball + t2;
            Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 13);
        }
        else
        {
            // Forward and sideways swipes cannot aim backward and are cast against layer 12.
            if (t2.z <= 0)
            {
                t2.z = 0;
            }
            location_returnball = new Vector3(0, 0, 6.35f);
            direction_returnball = t2 + location_returnball;
            Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 12);
        }
        float tmp2 = TIMEATCLICK;
        if ((PERFECTTIME - TIMEATCLICK) >= 0.1667f)
        {
            TIMEATCLICK = PERFECTTIME - 0.1667f;
        }
        // The boosted goal stat pulls the touch toward PERFECTTIME by up to 0.1667 s.
        if (TIMEATCLICK <= PERFECTTIME)
        {
            TIMEATCLICK += Mathf.Min(1f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f)) * 0.1667f;
            if (TIMEATCLICK > PERFECTTIME) {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        else
        {
            TIMEATCLICK -= Mathf.Min(1f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f)) * 0.1667f;
            if (TIMEATCLICK < PERFECTTIME)
            {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        gonnaToCollideWithNet = false;
        OUT = false;
        float tmp = PERFECTTIME - TIMEATCLICK;
        // The grades and bonuses are the same as PLAYER2RETURN's, including the slower values for
        // a backward swipe.
        if (Mathf.Abs(tmp) <= 0.005f)
        {
            BONUSTIME = 0.56f;
            if (t2.z < -0.7f)
            {
                BONUSTIME = 0.1f;
            }
            howgood.text = "PERFECT";
            howgood.color = Color.red;
            howgood.fontSize = 79;
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
        }
        else if (Mathf.Abs(tmp) < 0.01f)
        {
            BONUSTIME = 0.4f;
            if (t2.z < -0.7f)
            {
                BONUSTIME = -0.3f;
            }
            howgood.text = "GOOD";
            howgood.color = Color.yellow;
        }
        else if (Mathf.Abs(tmp) < 0.1f)
        {
            BONUSTIME = 0.2f;
            if (t2.z < -0.7f)
            {
                BONUSTIME = -0.5f;
            }
            howgood.text = "NOT BAD";
            howgood.fontSize = 79;
            howgood.color = Color.blue;
        }
        else
        {
            BONUSTIME = 0;
            howgood.fontSize = 79;
            howgood.color = Color.black;
            if (Target.z < -0.8)
            {
                BONUSTIME = 0;
            }
            if (TIMEATCLICK > PERFECTTIME)
            {
                gonnaToCollideWithNet = true;
                howgood.text = "LATE";

            }
            else
            {
                howgood.color = Color.green;
                // More than 0.16 s early by the raw touch goes out. A backward swipe turns that
                // into a net ball instead.
                if (tmp2 < (PERFECTTIME - 0.16f))
                {
                    OUT = true;
                    if (t2.z < -0.7f) {
                        OUT = false;
                        gonnaToCollideWithNet = true;
                    }
                    howgood.color = Color.black;
                }
                howgood.text = "EARLY";
            }
        }
        howgood.gameObject.SetActive(true);
        Text h = Instantiate(howgood, howgood.transform.position, howgood.transform.rotation);
        h.transform.SetParent(canvas1.transform);
        Destroy(h.gameObject, 0.75f);
        howgood.gameObject.SetActive(false);
        // Scatter is measured from (0, 0, 5.4) toward the hit point and grows as the boosted goal
        // stat drops.
        Vector3 aimdirection = hit_object.point - new Vector3(0, 0, 5.4f);
        aimdirection = aimdirection.normalized;
        Vector3 distancetmp = aimdirection * Random.Range(0, 1-Mathf.Min(1f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f))) * 3.0f;
        Target = hit_object.point - distancetmp;
        BONUSTIME += GAMEMANAGER.Player1_Strong_TMP / 150f;
        BONUSTIME = Mathf.Min(BONUSTIME, 0.95f);
        // Tutorial phase 6 forces a deep return: a Target with z ≤ 4 is moved to z 9 with bonus
        // 0.2, and it never goes out.
        if (howtoplay && phasehowtoplay == 6)
        {
            if(Target.z <= 4) {
                Target.z = 9;
                BONUSTIME = 0.2f;
            }
            OUT = false;
        }
        // Tutorial phase 9 forces a short return, no deeper than z 2.37, with a slow −0.3 bonus.
        if(howtoplay && phasehowtoplay == 9) {
            if(Target.z > 2.37) {
                Target.z = 2.37f;
                BONUSTIME = -0.3f;
                OUT = false;
            }
        }
        // A forced out steps outward with doubling steps past x −3.8/3.95 or z 0/12.5, and player
        // 2 gets the point.
        if (OUT)
        {
            OUT = false;
            if(distancetmp.normalized.magnitude < 0.2) {
                distancetmp = aimdirection * 0.2f;
            }
            while(OUT == false) {
                Target = Target + distancetmp;
                if (Target.x < -3.8f || Target.x > 3.95f || Target.z > 12.5f || Target.z < 0)
                {
                    OUT = true;
                    persionisgonnatowin = 2;
                }
                distancetmp *= 2;
            }
        }
        Debug.Log(BONUSTIME + " the bonus 1");
        Target.y = 0.07f;
        Debug.Log(Target);
    }
    /// <summary>
    /// Strikes player 1's serve into the diagonal service box. In the tutorial the target and grade
    /// are fixed. Otherwise the swipe aims a ray into layer 11 or 16 by side, timing grades the
    /// bonus and may force a net or out, goal scatters the landing, and any out or net result marks
    /// the serve FAILED.
    /// </summary>
    void PLAYER1SERVE()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        if (howtoplay)
        {
            // The tutorial serve always lands at (−1.4, 0.1, 5.8) with a GOOD grade and bonus
            // 0.15.
            Target = new Vector3(-1.4f, 0.1f, 5.8f);
            BONUSTIME = 0.15f;
            OUT = false;
            gonnaToCollideWithNet = false;
            howgood.text = "GOOD";
            howgood.gameObject.SetActive(true);
            Text h2 = Instantiate(howgood, howgood.transform.position, howgood.transform.rotation);
            Destroy(h2.gameObject, 0.75f);
            h2.transform.SetParent(canvas1.transform);
            howgood.gameObject.SetActive(false);

        }
        else
        {
            BONUSTIME = 0;
            Vector3 t2 = new Vector3((mx + mix) / 2, 0, ((my + miy) / 2));
            // A backward swipe is folded forward, so a serve always aims toward the far side.
            if(t2.z <0) {
                t2.z *= -1; 
            }
            t2 = t2.normalized;
            Vector3 location_returnball;
            Vector3 direction_returnball;
            RaycastHit hit_object;
            // Serving from positive x aims from (−1, 0, 5) into layer 11. An empty swipe defaults
            // to the diagonal (−0.7, 0, 0.7).
            if (BALL.transform.position.x > 0)
            {
                if (t2 == Vector3.zero)
                {
                    t2 = new Vector3(-0.7f, 0, 0.7f);
                }
                location_returnball = new Vector3(-1.0f, 0, 5.0f);
                direction_returnball = location_returnball + t2;
                Debug.DrawRay(location_returnball, (direction_returnball - location_returnball) * 100, Color.yellow, 20.0f);
                Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 11);
                Target = hit_object.point;
                // The hit point is nudged 0.07 in x or z depending on whether it lies on z = 6.3,
                // then x is kept within −3.6 to 0.1.
                if (t2.x >= 0)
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
                if (Target.x < -3.6f)
                {
                    Target.x = -3.60f;
                }
                if (Target.x > 0.1f)
                {
                    Target.x = 0.10f;
                }
            }
            else
            {
                if (t2 == Vector3.zero)
                {
                    t2 = new Vector3(0.7f, 0, 0.7f);
                }
                // Serving from negative x aims from (1, 0, 5) into layer 16, with x kept within
                // −0.1 to 3.74.
                location_returnball = new Vector3(1.0f, 0, 5.0f);
                direction_returnball = location_returnball + t2;
                Debug.DrawRay(location_returnball, (direction_returnball - location_returnball) * 100, Color.yellow, 20.0f);
                Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 16);
                Target = hit_object.point;
                if (t2.x >= 0)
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
                if (Target.x < -0.1f)
                {
                    Target.x = -0.10f;
                }
            }
            // Timing uses the same clamp and boosted goal assist as returns, but the serve grades
            // give 0.5, 0.35, 0.2 or −0.1.
            float tmp2 = TIMEATCLICK;
            if ((PERFECTTIME - TIMEATCLICK) >= 0.1667f)
            {
                TIMEATCLICK = PERFECTTIME - 0.1667f;
            }
            if (TIMEATCLICK <= PERFECTTIME)
            {
                TIMEATCLICK += Mathf.Min(1f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f)) * 0.1667f;
                if (TIMEATCLICK > PERFECTTIME) {
                    TIMEATCLICK = PERFECTTIME;
                }
            }
            else
            {
                TIMEATCLICK -= Mathf.Min(1f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f)) * 0.1667f;
                if (TIMEATCLICK < PERFECTTIME) {
                    TIMEATCLICK = PERFECTTIME;
                }
            }
            float tmp = PERFECTTIME - TIMEATCLICK;
            if (Mathf.Abs(tmp) <= 0.005f)
            {
                BONUSTIME = 0.5f;
                howgood.text = "PERFECT";
                howgood.color = Color.red;
                BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;

            }
            else if (Mathf.Abs(tmp) < 0.01f)
            {
                BONUSTIME = 0.35f;
                howgood.text = "GOOD";
                howgood.color = Color.yellow;
            }
            else if (Mathf.Abs(tmp) < 0.1f)
            {
                BONUSTIME = 0.2f;
                howgood.text = "NOT BAD";
                howgood.color = Color.blue;
            }
            else
            {
                BONUSTIME = -0.1f;
                howgood.color = Color.black;
                if (TIMEATCLICK > PERFECTTIME)
                {
                    gonnaToCollideWithNet = true;
                    howgood.text = "LATE";

                }
                else
                {
                    howgood.color = Color.green;
                    // A serve whose raw touch was more than 0.2 s early goes out.
                    if (tmp2 < (PERFECTTIME - 0.2f))
                    {
                        OUT = true;
                        howgood.color = Color.black;
                    }
                    howgood.text = "EARLY";
                }
            }
            howgood.gameObject.SetActive(true);
            Text h = Instantiate(howgood, howgood.transform.position, howgood.transform.rotation);
            Destroy(h.gameObject, 0.75f);
            h.transform.SetParent(canvas1.transform);
            howgood.gameObject.SetActive(false);
            Vector3 aimdirection = t2.normalized;
            // Serve scatter is at most 2 units along the swipe direction, instead of 3.
            Vector3 distancetmp = aimdirection * Random.Range(0, 1-Mathf.Min(1f, (GAMEMANAGER.Player1_Goal_TMP / 100.0f))) * 2.0f;
            Target = hit_object.point - distancetmp;
            BONUSTIME += GAMEMANAGER.Player1_Strong_TMP / 150f;
            // Serve bonuses are capped at 0.75.
            BONUSTIME = Mathf.Min(BONUSTIME, 0.75f);
            // A forced out steps with doubling steps until it leaves the service box for the
            // server's side, x past 0.17 or −0.17 on the inside, or z beyond 0 to 6.8.
            if (OUT && gonnaToCollideWithNet == false)
            {
                OUT = false;
                if(distancetmp.normalized.magnitude < 0.2) {
                    distancetmp = aimdirection * 0.2f;
                }
                while(OUT == false) {
                    Target = Target + distancetmp;
                    if(PLAYER1.transform.position.x > 0) {
                        if (Target.x < -3.8f || Target.x > 0.17f || Target.z > 6.8 || Target.z < 0)
                        {
                            OUT = true;
                            persionisgonnatowin = 2;
                        }
                    }
                    else {
                        if (Target.x > 3.95f || Target.x < -0.17f || Target.z > 6.8f || Target.z < 0)
                        {
                            OUT = true;
                            persionisgonnatowin = 2;
                        }
                    }
                    distancetmp *= 2;
                }
            }

            Target.y = 0.07f;
            Debug.Log("this target " + Target);
            // An out or net-bound serve is marked FAILED, which the outcome branches count as a
            // fault.
            if(OUT == true || gonnaToCollideWithNet == true) {
                FAILED = true;
            }
        }
    }
    /// <summary>
    /// Strikes player 2's serve from z −5 into layers 18 or 17. It mirrors PLAYER1SERVE, flipping
    /// the aim toward −z and using the base goal and strength stats.
    /// </summary>
    void PLAYER2SERVE()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        BONUSTIME = 0;
        Vector3 t2 = new Vector3((mx + mix) / 2, 0, ((my + miy) / 2));
        if(t2.z <0) {
            t2.z *= -1; 
        }
        t2 = t2.normalized;
        Vector3 location_returnball;
        Vector3 direction_returnball;
        RaycastHit hit_object;

        if (BALL.transform.position.x > 0)
        {
            if (t2 == Vector3.zero)
            {
                t2 = new Vector3(-0.7f, 0, 0.7f);
            }
            // Flipping x and z turns the swipe direction so that it points from player 2's end.
            t2.z *= -1;
            t2.x *= -1;
            location_returnball = new Vector3(-1.0f, 0, -5.0f);
            direction_returnball = location_returnball + t2;
            Debug.DrawRay(location_returnball, (direction_returnball - location_returnball) * 100, Color.yellow, 20.0f);
            Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 18);
            Target = hit_object.point;
            if (t2.x >= 0)
            {
                if (Mathf.Abs(Target.z + 6.3f) > 0.00001)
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
                if (Mathf.Abs(Target.z + 6.3f) < 0.00001)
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
                Target.x = -3.60f;
            }
            if (Target.x > 0.1f)
            {
                Target.x = 0.10f;
            }
            
        }
        else
        {
            if (t2 == Vector3.zero)
            {
                t2 = new Vector3(0.7f, 0, 0.7f);
            }
            t2.z *= -1;
            t2.x *= -1;
            location_returnball = new Vector3(1.0f, 0, -5.0f);
            direction_returnball = location_returnball + t2;
            Debug.DrawRay(location_returnball, (direction_returnball - location_returnball) * 100, Color.yellow, 20.0f);
            Physics.Raycast(location_returnball, direction_returnball - location_returnball, out hit_object, 100, 1 << 17);
            Target = hit_object.point;
            if (t2.x >= 0)
            {
                if (Mathf.Abs(Target.z + 6.3f) > 0.00001)
                {
                    Target.x = Target.x - 0.07f;
                }
                else
                {
                    Target.z = Target.z + 0.07f;
                }
            }
            else
            {
                if (Mathf.Abs(Target.z + 6.3f) < 0.00001)
                {
                    Target.x = Target.x + 0.07f;
                }
                else
                {
                    Target.z = Target.z + 0.07f;
                }
            }
            if (Target.x > 3.74f)
            {
                Target.x = 3.74f;
            }
            if (Target.x < -0.1f)
            {
                Target.x = -0.10f;
            }
            
        }
        float tmp2 = TIMEATCLICK;
        // Timing clamp and goal assist are the same as for player 1's serve.
        if ((PERFECTTIME - TIMEATCLICK) >= 0.1667f)
        {
            TIMEATCLICK = PERFECTTIME - 0.1667f;
        }
        if (TIMEATCLICK <= PERFECTTIME)
        {
            TIMEATCLICK += Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f)) * 0.1667f;
            if (TIMEATCLICK > PERFECTTIME) {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        else
        {
            TIMEATCLICK -= Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f)) * 0.1667f;
            if (TIMEATCLICK < PERFECTTIME) {
                TIMEATCLICK = PERFECTTIME;
            }
        }
        float tmp = PERFECTTIME - TIMEATCLICK;
        // Serve grades give bonuses of 0.5, 0.35, 0.2 or −0.1.
        if (Mathf.Abs(tmp) <= 0.005f)
        {
            BONUSTIME = 0.5f;
            howgood.text = "PERFECT";
            howgood.color = Color.red;
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
        }
        else if (Mathf.Abs(tmp) < 0.01f)
        {
            BONUSTIME = 0.35f;
            howgood.text = "GOOD";
            howgood.color = Color.yellow;
        }
        else if (Mathf.Abs(tmp) < 0.1f)
        {
            BONUSTIME = 0.2f;
            howgood.text = "NOT BAD";
            howgood.color = Color.blue;
        }
        else
        {
            BONUSTIME = -0.1f;
            howgood.color = Color.black;
            if (TIMEATCLICK > PERFECTTIME)
            {
                gonnaToCollideWithNet = true;
                howgood.text = "LATE";

            }
            else
            {
                howgood.color = Color.green;
                if (tmp2 < (PERFECTTIME - 0.2f))
                {
                    OUT = true;
                    howgood.color = Color.black;
                }
                howgood.text = "EARLY";
            }
        }

        howgood.gameObject.SetActive(true);
        Text h = Instantiate(howgood, howgood.transform.position, howgood.transform.rotation);
        Destroy(h.gameObject, 0.75f);
        h.transform.SetParent(canvas1.transform);
        howgood.gameObject.SetActive(false);
        Vector3 aimdirection = t2.normalized;
        Vector3 distancetmp = aimdirection * Random.Range(0, 1 - Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f))) * 2.0f;
        Target = hit_object.point - distancetmp;
        BONUSTIME += GAMEMANAGER.Player2_Strong / 150f;
        BONUSTIME = Mathf.Min(BONUSTIME, 0.75f);
        // A forced out steps outward until it leaves the box, z between −6.8 and 0.
        if (OUT && gonnaToCollideWithNet == false)
        {
            OUT = false;
            if(distancetmp.normalized.magnitude < 0.2) {
                distancetmp = aimdirection * 0.2f;
            }
            while(OUT == false) {
                Target = Target + distancetmp;
                if(PLAYER2.transform.position.x > 0) {
                    if (Target.x < -3.8f || Target.x > 0.17f || Target.z < -6.8f || Target.z > 0)
                    {
                        OUT = true;
                        persionisgonnatowin = 2;
                    }
                }
                else {
                    if (Target.x > 3.95f || Target.x < -0.17f || Target.z < -6.8f || Target.z > 0)
                    {
                        OUT = true;
                        persionisgonnatowin = 2;
                    }
                }
                distancetmp *= 2;
            }
        }
        Target.y = 0.07f;
        Debug.Log("this target " + Target);
        // An out or net-bound serve is a fault.
        if(OUT == true || gonnaToCollideWithNet == true) {
            FAILED = true;
        }
    }
    /// <summary>
    /// Picks a computer serve for player 2 from random rolls: a landing point in the service box
    /// widened by the goal stat, scatter, a strength bonus with chances of a strong shot, a
    /// goal-weighted roll for an out, and a one-in-five roll for the net.
    /// </summary>
    void COMPUTER2SERVE()
    {
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        BONUSTIME = 0;
        Vector3 t2 = Vector3.zero;
        // The landing z is random between −5.4 and −6.24, deep in player 1's service box.
        t2.z = Random.Range(-5.4f, -6.24f);
        t2.y = 0.07f;
        if (!GAMEMANAGER.STANDINRIGHT) {
            // The x range is widened by up to 2 on each side by the goal stat, then clamped. With
            // goal 50 the roll is between −4.6 and 1, then kept within −3.6 to 0.1.
            t2.x = Random.Range(-3.6f - Mathf.Min(1.0f,(GAMEMANAGER.Player2_Goal/ 100.0f))*2,Mathf.Min(1.0f,(GAMEMANAGER.Player2_Goal/ 100.0f))*2);
            if(t2.x < -3.6f) {
                t2.x = -3.6f;
            }
            if(t2.x > 0.1f) {
                t2.x = 0.1f;
            }
        }else {
            t2.x = Random.Range(-Mathf.Min(1.0f,(GAMEMANAGER.Player2_Goal/ 100.0f))*2,3.74f + Mathf.Min(1.0f,(GAMEMANAGER.Player2_Goal/ 100.0f))*2);
            if(t2.x > 3.74f) {
                t2.x = 3.74f;
            }
            if(t2.x < -0.1f) {
                t2.x = -0.0f;
            }
        }
        Vector3 location_returnball = Vector3.zero;
        Vector3 direction_returnball;
        if (BALL.transform.position.x > 0)
        {
            // The scatter direction runs from a point at z −4.4 on the server's side toward the
            // chosen spot.
            location_returnball = t2 - new Vector3(-2.0f, 0.07f, -4.4f);
        }
        else
        {
            location_returnball = t2 - new Vector3(2.0f, 0.07f, -4.4f);
        }
        location_returnball = location_returnball.normalized;
        direction_returnball = location_returnball * Random.Range(0, 1- Mathf.Min(1.0f,(GAMEMANAGER.Player2_Goal/ 100.0f))) * 2.0f;
        t2 -= direction_returnball;
        Target = t2;
        BONUSTIME = GAMEMANAGER.Player2_Strong / 150f;
        // A roll of 0 to 99 at or below goal/2 gives a strong serve of 0.5666. Goal 40 succeeds
        // when the roll is 20 or less.
        if (Random.Range(0, 100) <= (GAMEMANAGER.Player2_Goal * 1.0f)/2)
        {
            BONUSTIME = 0.5666f;
        }
        if(GAMEMANAGER.isOnline && Random.Range(0,100) <= chance) {
            BONUSTIME = 0.5666f;
        }
        // A bonus of 0.5 or more turns the trail red.
        if(BONUSTIME >= 0.5f) {
            BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
        }
        // The roll runs from −4 × (100 − goal) / 100 up to goal + 10, and a negative value sends
        // the serve out. Goal 50 gives −2 to 60, about a 3% chance.
        float randomnumberforOUT = Random.Range((-4.0f) * (100.0f - GAMEMANAGER.Player2_Goal) / 100.0f, GAMEMANAGER.Player2_Goal + 10);
        if (randomnumberforOUT < 0)
        {
            if(direction_returnball.normalized.magnitude < 0.2) {
                direction_returnball = location_returnball * 0.2f;
            }
            // Out serves step outward with doubling steps until they leave the box, with an extra
            // 0.5 margin at the inside edge.
            while(OUT == false) {
                direction_returnball *= 2;
                Target = Target + direction_returnball;
                if(PLAYER2.transform.position.x > 0) {
                    if (Target.x < -3.8f || Target.x > 0.5f || Target.z < -6.8 || Target.z > 0)
                    {
                        OUT = true;
                        persionisgonnatowin = 1;
                    }
                }
                else {
                    if (Target.x > 3.95f || Target.x < -0.5f || Target.z < -6.8f|| Target.z > 0)
                    {
                        OUT = true;
                        persionisgonnatowin = 1;
                    }
                }
            }
        }
        Target.y = 0.07f;
        // The integer roll from 0 to 4 decides whether the serve is headed for the net; a net or
        // out serve is marked FAILED.
        if(Random.Range(0,5) > 4) {
            gonnaToCollideWithNet = true;
        }
        else {
            gonnaToCollideWithNet = false;
        }
        if(OUT == true || gonnaToCollideWithNet == true) {
            FAILED = true;
        }
    }
    /// <summary>
    /// Picks a computer return for player 2. Tutorial phases 3, 6 and 9 get fixed targets and
    /// advance the lesson; otherwise a random side and depth are chosen from the ball's x, with
    /// goal scatter, strength and strong-shot rolls, and rolls for out and net.
    /// </summary>
    void COMPUTERTURN()
    {
        bool shortball = false;
        BALL.GetComponent<TrailRenderer>().materials[0].color = Color.blue;
        // Each tutorial stage sets the time its next freeze or ending waits for, through
        // thowtoplay.
        if(howtoplay && phasehowtoplay == 3) {
            phasehowtoplay = 4;
            thowtoplay = Time.time +0.6f;
            Target = new Vector3(-1.4f,0.07f,-10.8f);
            BONUSTIME = 0.2f;
            OUT = false;
            gonnaToCollideWithNet = false;
        }else if(howtoplay && phasehowtoplay == 6) {
            phasehowtoplay = 7;
            thowtoplay = Time.time + 0.85f;
            Target = new Vector3(-1.4f, 0.07f, -10.8f);
            BONUSTIME = 0.2f;
            OUT = false;
            gonnaToCollideWithNet = false;
        }else if(howtoplay && phasehowtoplay== 9) {
            phasehowtoplay = 10;
            thowtoplay = Time.time + 0.3f;
            Target = new Vector3(-3.4f, 0.07f, -8.8f);
            BONUSTIME = 1;
            OUT = false;
            gonnaToCollideWithNet = false;
        }else {
            BONUSTIME = 0;
            Vector3 location_returnball;
            // A coin flip picks which side of player 1's court to aim at. A ball far outside the
            // sideline gets a sharper angle back.
            if (Random.Range(0, 10) >= 5)
            {
                if (BALL.transform.position.x > 0)
                {
                    if (BALL.transform.position.x <= 3.74f)
                    {
                        Target.z = -8.35f;
                        Target.y = 0.07f;
                        Target.x = Random.Range(-1, 2);
                    }
                    else
                    {
                        Target.z = -8.35f;
                        Target.y = 0.07f;
                        Target.x = Random.Range(2f, 3.74f);
                    }
                    location_returnball = new Vector3(2.0f, 0.07f, -5.4f);
                }
                else
                {
                    if (BALL.transform.position.x < -3.6f)
                    {
                        Target.z = Random.Range(-8.35f, -3.0f);
                        if(Target.z >= -6.4) {
                            Target.z = -6.4f;
                        }
                        Target.y = 0.07f;
                        Target.x = 3.74f;
                    }
                    else
                    {
                        Target.z = -8.35f;
                        Target.y = 0.07f;
                        Target.x = Random.Range(2f, 3.74f);

                    }
                    location_returnball = new Vector3(-2.0f, 0.07f, -5.4f);
                }
                // The short-ball roll sets a Target z of −3, a weaker bonus and player 1's net
                // rushing.
                if (Random.Range(0, 10) > 9)
                {
                    Target.z = -3.0f;
                    shortball = true;
                    Player1NetRushing.isOn = true;
                }
            }
            else
            {
                if (BALL.transform.position.x < 0)
                {
                    if (BALL.transform.position.x <= -3.6f)
                    {
                        Target.z = -8.35f;
                        Target.y = 0.07f;
                        Target.x = Random.Range(-2, 1);
                    }
                    else {
                        Target.z = -8.35f;
                        Target.y = 0.07f;
                        Target.x = Random.Range(-2f, -3.6f);
                    }
                    location_returnball = new Vector3(-2.0f, 0.07f, -5.4f);
                }
                else
                {
                    if (BALL.transform.position.x > 3.74f)
                    {
                        Target.z = Random.Range(-8.35f, -3.0f);
                        if(Target.z >= -6.4) {
                            Target.z = -6.4f;
                        }
                        Target.y = 0.07f;
                        Target.x = -3.6f;
                    }
                    else
                    {
                        Target.z = -8.35f;
                        Target.y = 0.07f;
                        Target.x = Random.Range(-3.6f, -2f);

                    }
                    location_returnball = new Vector3(-2.0f, 0.07f, -5.4f);

                }
                if (Random.Range(0, 10) > 9)
                {
                    Target.z = -3.0f;
                    shortball = true;
                    Player1NetRushing.isOn = true;
                }
            }
            // The landing point is pulled back along the line from location_returnball by up to 2
            // × (1 − goal/100).
            Vector3 distance_adjust = Target - location_returnball;
            distance_adjust = distance_adjust.normalized;
            Vector3 distancetmp = distance_adjust * Random.Range(0, 1 - Mathf.Min(1f, (GAMEMANAGER.Player2_Goal / 100.0f))) * 2.0f;
            Target = Target - distancetmp;
            // The out roll has the same range as the serve's, −4 × (100 − goal) / 100 up to goal +
            // 10.
            float actuallModifyOut = Random.Range((-4.0f) * (100.0f - GAMEMANAGER.Player2_Goal) / 100.0f, GAMEMANAGER.Player2_Goal + 10);
            // Later lines win: the strength bonus can be replaced by the online strong shot, then
            // the short-ball penalty, then the goal-weighted strong shot.
            BONUSTIME = GAMEMANAGER.Player2_Strong / 150f;
            if(GAMEMANAGER.isOnline && Random.Range(0,100) <= chance)
            {
                BONUSTIME = 0.5666f;
            }
            if (shortball)
            {
                BONUSTIME = -0.5f + (GAMEMANAGER.Player2_Strong / 150f);
            }
            if (Random.Range(0, 100) <= (GAMEMANAGER.Player2_Goal * 1.0f)/2)
            {
                BONUSTIME = 0.5666f;
            }
            if(BONUSTIME >= 0.5f) {
                BALL.GetComponent<TrailRenderer>().materials[0].color = Color.red;
            }
            // An out return steps outward with doubling steps until it crosses a sideline or
            // player 1's baseline at z −12.5, and player 1 gets the point.
            if (actuallModifyOut < 0)
            {
                if(distancetmp.magnitude < 0.2) {
                    distancetmp = distance_adjust * 0.2f;
                }
                while(OUT == false) {
                    distancetmp *= 2;
                    Target = Target + distancetmp;
                    if (Target.x < -3.8f || Target.x > 3.95f || Target.z < -12.5f)
                    {
                        OUT = true;
                        
                        persionisgonnatowin = 1;
                    }
                }
            }
            Debug.Log(BONUSTIME + " the bonus 2");

            Target.y = 0.07f;
            // Net balls only come from rolls that already went out or hit exactly zero, at one
            // chance in five.
            if(Random.Range(0,5) >= 4 && actuallModifyOut <= 0) {
                gonnaToCollideWithNet = true;
            }
            else {
                gonnaToCollideWithNet = false;
            }
        }
    }
    /// <summary>
    /// Returns a launch velocity at a fixed elevation angle in degrees. The direction is the flat
    /// offset to target tilted by the angle, and the speed comes from the range formula v² = g·R /
    /// sin 2θ. R is extended by the height difference / tanθ, and g is Physics.gravity.magnitude.
    /// At 45° with a flat distance of 10 and equal heights, v = √(10 × 9.81) ≈ 9.9.
    /// </summary>
    public Vector3 BallisticVelocity_angle(Vector3 target, float angle)
    {
        Vector3 distance = target - BALL.transform.position;
        float yLimit = distance.y;
        distance.y = 0f;
        float horizontalLimit = distance.magnitude;
        float angle_changing_degree_radian = angle * Mathf.PI / 180f;
        distance.y = horizontalLimit * Mathf.Tan(angle_changing_degree_radian);
        horizontalLimit += yLimit / Mathf.Tan(angle_changing_degree_radian);
        float velocity_magnitude = Mathf.Sqrt(horizontalLimit * Physics.gravity.magnitude / Mathf.Sin(2 * angle_changing_degree_radian));
        return velocity_magnitude * distance.normalized;
    }
    /// <summary>
    /// Maps a time value to a bonus: under 0.1 gives 0.5, under 0.2 gives 0.4, under 0.3 gives 0.3,
    /// under 0.4 gives 0.4, under 0.5 gives 0, under 0.7 gives −0.2, and anything else −0.17.
    /// </summary>
    void UPDATEBONUS(float tmp)
    {
        if (tmp < 0.1) {
            BONUSTIME = 0.5f;
        }else if(tmp < 0.2) {
            BONUSTIME = 0.4f;
        }else if(tmp < 0.3) {
            BONUSTIME = 0.3f;
        }else if(tmp < 0.4) {
            BONUSTIME = 0.4f;
        }else if(tmp < 0.5) {
            BONUSTIME = 0.0f;
        }else if(tmp < 0.7) {
            BONUSTIME = -0.2f;
        }else {
            BONUSTIME = -0.17f;
        }
    }
    /// <summary>
    /// Solves the launch velocity that reaches target's x and z, and height 0.07, after exactly
    /// `time` seconds under 9.81 gravity. Both branches give vy = 4.905·time − (y − 0.07) / time.
    /// From y 2.4 with time 0.5 this is 2.45 − 4.66 = −2.21, and a time of 0 would divide by zero.
    /// </summary>
    public Vector3 BallisticVelocity_time(Vector3 target, float time)
    {
        float yCollision;
        if(time * time * 0.5f * 9.81f <= BALL.transform.position.y - 0.07f) {
            yCollision = -(((BALL.transform.position.y -0.07f - time * time * 0.5f * 9.81f))/ time);
        }else {
            yCollision = ((time * time * 9.81f ) - 2 *(BALL.transform.position.y - 0.07f)) / (19.62f * time);
            yCollision *= 9.81f;
        }
        return new Vector3((target.x - BALL.transform.position.x) / time,yCollision,(target.z - BALL.transform.position.z ) / time);
    }
    void LateUpdate()
    {
    }
    /// <summary>
    /// Spends stored energy on a one-point boost of a player 1 stat to 100: t = 1 is speed for 20,
    /// t = 2 goal for 50, and t = 3 strength for 50. It does nothing online, and a boost is skipped
    /// when the stat is already 100 or energy is short.
    /// </summary>
    public void Increase(int t)
    {
        if(GAMEMANAGER.isOnline == true) {
            return;
        }
        int tmp = PlayerPrefs.GetInt("myenergy");

        AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
        if (t == 1)
        {
            if (GAMEMANAGER.Player1_Speed_TMP < 100 && tmp >= 20)
            {
                GAMEMANAGER.Player1_Speed_TMP = 100;
                tmp -= 20;
                // A speed boost also updates the run speed at once, to 5 + 10 = 15.
                GetComponent<SceneControllerOnlineFinal>().Player1_Speed = 5 + Mathf.Min(1.0f, (GAMEMANAGER.Player1_Speed_TMP / 100.0f)) * 10;
                AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
            }
        }
        else if (t == 2)
        {
            if (GAMEMANAGER.Player1_Goal_TMP < 100 && tmp >= 50)
            {
                GAMEMANAGER.Player1_Goal_TMP = 100;
                tmp -= 50;
                AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
            }
        }
        else if (t == 3)
        {
            if (GAMEMANAGER.Player1_Strong_TMP < 100 && tmp >= 50)
            {
                GAMEMANAGER.Player1_Strong_TMP = 100;
                AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
                tmp -= 50;
            }
        }
        // Energy is written back and saved even when nothing was bought, in which case the value
        // is unchanged.
        PlayerPrefs.SetInt("myenergy", tmp);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Shows who serves: after 0.05 s it sets displayscore, which holds FixedUpdate in its idle
    /// path, fills every "INFO" child of "Canvas" with the server's name, and after 2 s clears
    /// both.
    /// </summary>
    IEnumerator display()
    {
        yield return new WaitForSeconds(0.05f);
        GameManager tmp = GameObject.Find("GameManager").GetComponent<GameManager>();
        tmp.displayscore = true;
        GameObject r = GameObject.Find("Canvas");
        foreach (Transform child in r.transform)
        {
            if (child.name == "INFO")
            {
                if (tmp.Player1Turn == true)
                {
                    child.GetChild(0).GetComponent<Text>().text = "Serve " + tmp.Player1_Name;
                }
                else
                {
                    child.GetChild(0).GetComponent<Text>().text = "Serve " + tmp.Player2_Name;
                }
                child.gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(2.00f);
        tmp.displayscore = false;
        foreach (Transform child in r.transform)
        {
            if (child.name == "INFO")
            {
                child.gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Starting by name lets this be wired to a button or called from ready.
    /// </summary>
    public void startCo()
    {
        StartCoroutine("display");
    }
    /// <summary>
    /// Posts the player's chosen quick reply: the text of button c in messagepanel is copied into a
    /// bubble 100 pixels above player 1, shifted 140 pixels sideways, for 3.5 seconds.
    /// </summary>
    public void messagepress(int c) {
        Image msg = Instantiate(message, Vector3.zero, Quaternion.identity);
        msg.gameObject.transform.SetParent(canvas1.transform);
        msg.gameObject.transform.GetChild(0).GetComponent<Text>().text = messagepanel.transform.GetChild(c).transform.GetChild(0).GetComponent<Text>().text;
        Vector2 tmp = Camera.main.WorldToScreenPoint(PLAYER1.transform.position);
        if(PLAYER1.transform.position.x > 0) {
            msg.transform.position = new Vector3(tmp.x-140, tmp.y+100);
        }
        else {
            msg.transform.position = new Vector3(tmp.x+140, tmp.y+100);
        } 
        Destroy(msg.gameObject,3.5f);
    }
    /// <summary>
    /// Fills the four reply buttons with one random line from each block of five, winning lines
    /// when player 1 takes the point and losing lines otherwise. The float-to-int casts keep each
    /// index inside its block, for example 5 to 9 for the second button.
    /// </summary>
    public void showmessagebutton()
    {
        string[] winmessage = new string[20] { "Ohhhhh", "It was Perfect!XD", "I am so good! :)", "My real skill is here", "You are unlucky!", "Better next time:)", "I am sorry for this.", "am I insance?", "You should play more", "You are so good, But I am better :)", "My shot is unbelieveable real", "My Shot is simple unreturnable :)", "You need more level, i think", "I am simple the Champion", "I am the best kkk", "It is your fault", "Not my fault :)", "Never give up :)", "Not you i think", "You are easy for me :p" };
        string[] losemessage = new string[20] { "Hmnmmmmmmmmmm", "It was a nice shot", "It was close", "I am unlucky :(", "I will try next time !! ", "This is your real identity?", "are u a machine?", "I should play more", "You are good :(", "Your shot is unreal", "My bad :(", "I need more level, i think", "I am never the loser", "This is unbelieveable my skill kkk", "It is my fault", "Not my fault :)", "I Never give up :)", "Not me this point", "You are too hard for me :(", "Not think is impossible" };
        messagepanel.gameObject.SetActive(true);
        if (persionisgonnatowin == 1)
        {
            messagepanel.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)Random.Range(0, 4.99f)];
            messagepanel.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)Random.Range(5, 9.99f)];
            messagepanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)Random.Range(10, 14.99f)];
            messagepanel.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = winmessage[(int)Random.Range(15, 19.99f)];
        }
        else
        {
            messagepanel.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)Random.Range(0, 4.99f)];
            messagepanel.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)Random.Range(5, 9.99f)];
            messagepanel.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)Random.Range(10, 14.99f)];
            messagepanel.transform.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = losemessage[(int)Random.Range(15, 19.99f)];
        }
    }
    /// <summary>
    /// Ends the intro and starts play. The audience is cleared and the menu shown, then either the
    /// server announcement or the tutorial's first hint is started. isDemo is turned off, a respawn
    /// is requested and the game camera is fixed, mirrored for player 2.
    /// </summary>
    public void ready() {
        GameObject.Find("AudienceController").GetComponent<audiencecontroller>().delete();
        mainmenu.gameObject.SetActive(true);
        isDemo = true;
        AudioManager.instance.CROWD.Stop();
        canvas2.SetActive(false);
        if(!howtoplay) {
            startCo();
        }
        else {
            phasehowtoplay =1;
            howtoplaytext.gameObject.SetActive(true);
            howtoplayimage.gameObject.SetActive(true);
        }
        // With isDemo false the next FixedUpdate goes past the intro return and runs the respawn
        // requested just below.
        isDemo = false;

        GAMEMANAGER.NewPoint = true;
        cm.transform.position = new Vector3(0, 17.14f, -44.34f);
        // CameraMotor is turned off so that it no longer moves the fixed game camera.
        cm.GetComponent<CameraMotor>().enabled = false;
        cm.transform.rotation = Quaternion.Euler(new Vector3(23.31f, 0f, 0f));
        if (GAMEMANAGER.WhoIAm == 2)
        {
            cm.transform.position = new Vector3(cm.transform.position.x, cm.transform.position.y, cm.transform.position.z * -1);
            cm.transform.rotation = Quaternion.Euler(new Vector3(157, -0.5f, 180));
        }
    }
    /// <summary>
    /// Links this scene to the network. Among objects tagged "FakePlayer" the local player's
    /// InterfaceDatas is kept, and readiness is flagged on Datas by the server or sent with a Cmd
    /// by a client. If no local player is found, interf stays null and the next line throws.
    /// </summary>
    public void matchready() {
        GameObject[] q = GameObject.FindGameObjectsWithTag("FakePlayer");
        foreach(GameObject t in q) {
            if(t.GetComponent<NetworkIdentity>().isLocalPlayer == true) {
                interf = t.GetComponent<InterfaceDatas>();
            }  
        }
        Datas tmp = GameObject.Find("Datas").GetComponent<Datas>();
        if(interf.isServer) {
            tmp.Networkmatchreadyserver = true;
        }else {
            interf.CallCmdmatchreadyclient();
        }
    }
}
