/*
 * Replays rally events on the receiving peer by writing into the fields of whichever online scene
 * controller is loaded, found on each message through a dynamic reference so both controller
 * classes share one code path. Player 1's events leave the server as RPCs and player 2's reach it
 * as commands; both end in the same private helpers. Flight carries most state: it rebuilds the
 * launch velocity from the sent target and travel time, corrects a serve with OverNet and resets
 * the per-shot flags. Controller members bind at run time, so a field renamed on either controller
 * fails only when a message using it arrives.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

// On each player's FakePlayer object: the messages of an online match. Each CallCmdX / CallRpcX is the
// sender that UNet's weaver makes; CmdX runs on the server, RpcX on the clients (the host ignores its own),
// and each replays the sender's action on this peer's scene controller with the values sent.
public class InterfaceDatas : NetworkBehaviour
{
	// The online scene controller of this scene: SceneControllerOnlineFinal or SceneControllerOnline.
	dynamic Controller()
	{
		// Searches the scene on each call and prefers the final controller; with neither present,
		// the null result makes any member access throw at run time.
		SceneControllerOnlineFinal final = FindObjectOfType<SceneControllerOnlineFinal>();
		if (final != null)
		{
			return final;
		}
		return FindObjectOfType<SceneControllerOnline>();
	}

	GameObject Player(dynamic sc, int player)
	{
		// Any number other than 1 selects PLAYER2.
		return player == 1 ? sc.PLAYER1 : sc.PLAYER2;
	}

	/// <summary>
	/// Each sender names its target method by string, so renaming an Rpc or Cmd method means
	/// changing the string too.
	/// </summary>
	public void CallRpcplayer1toss() { SendRPCInternal("Rpcplayer1toss"); }
	public void CallRpcplayer1serve() { SendRPCInternal("Rpcplayer1serve"); }
	public void CallRpcplayer1serve5() { SendRPCInternal("Rpcplayer1serve5"); }
	public void CallRpcplayer1serve6() { SendRPCInternal("Rpcplayer1serve6"); }
	public void CallRpcplayer1serve7(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		SendRPCInternal("Rpcplayer1serve7", travel, target, outBall, net, destination1, destination2, tp);
	}
	public void CallRpcplayer1return() { SendRPCInternal("Rpcplayer1return"); }
	public void CallRpcplayer1return2(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		SendRPCInternal("Rpcplayer1return2", travel, target, outBall, net, destination1, destination2, tp);
	}
	public void CallRpcwin1() { SendRPCInternal("Rpcwin1"); }
	public void CallRpcwin2() { SendRPCInternal("Rpcwin2"); }
	public void CallRpcwin3() { SendRPCInternal("Rpcwin3"); }
	public void CallRpcwin4() { SendRPCInternal("Rpcwin4"); }

	public void CallCmdplayer2toss() { SendCommandInternal("Cmdplayer2toss"); }
	public void CallCmdplayer2serve() { SendCommandInternal("Cmdplayer2serve"); }
	public void CallCmdplayer2serve5() { SendCommandInternal("Cmdplayer2serve5"); }
	public void CallCmdplayer2serve6() { SendCommandInternal("Cmdplayer2serve6"); }
	public void CallCmdplayer2serve7(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		SendCommandInternal("Cmdplayer2serve7", travel, target, outBall, net, destination1, destination2, tp);
	}
	public void CallCmdplayer2return() { SendCommandInternal("Cmdplayer2return"); }
	public void CallCmdplayer2return2(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		SendCommandInternal("Cmdplayer2return2", travel, target, outBall, net, destination1, destination2, tp);
	}
	public void CallCmdwin1() { SendCommandInternal("Cmdwin1"); }
	public void CallCmdwin2() { SendCommandInternal("Cmdwin2"); }
	public void CallCmdwin3() { SendCommandInternal("Cmdwin3"); }
	public void CallCmdwin4() { SendCommandInternal("Cmdwin4"); }
	public void CallCmdmatchreadyclient() { SendCommandInternal("Cmdmatchreadyclient"); }
	public void CallCmdtest() { SendCommandInternal("Cmdtest"); }

	/// <summary>
	/// The isServer guard leaves player 1's events to pure clients; the commands below need none,
	/// since they run only on the server.
	/// </summary>
	[ClientRpc] public void Rpcplayer1toss() { if (!isServer) Toss(1); }
	[ClientRpc] public void Rpcplayer1serve() { if (!isServer) Serve(1); }
	[ClientRpc] public void Rpcplayer1serve5() { if (!isServer) Controller().FIRST_STAGE = false; }
	[ClientRpc] public void Rpcplayer1serve6() { if (!isServer) Fault(); }
	[ClientRpc]
	public void Rpcplayer1serve7(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		if (!isServer) Flight(1, true, travel, target, outBall, net, destination1, destination2, tp);
	}
	[ClientRpc] public void Rpcplayer1return() { if (!isServer) Swing(1); }
	[ClientRpc]
	public void Rpcplayer1return2(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		if (!isServer) Flight(1, false, travel, target, outBall, net, destination1, destination2, tp);
	}
	/// <summary>
	/// The numbers are crossed: win1 gives the point to player 2, and win2 gives it to player 1.
	/// </summary>
	[ClientRpc] public void Rpcwin1() { if (!isServer) PointWon(2); }
	[ClientRpc] public void Rpcwin2() { if (!isServer) PointWon(1); }
	[ClientRpc] public void Rpcwin3() { if (!isServer) Cheer(); }
	[ClientRpc] public void Rpcwin4() { if (!isServer) PointOver(); }

	[Command] public void Cmdplayer2toss() { Toss(2); }
	[Command] public void Cmdplayer2serve() { Serve(2); }
	[Command] public void Cmdplayer2serve5() { Controller().FIRST_STAGE = false; }
	[Command] public void Cmdplayer2serve6() { Fault(); }
	[Command]
	public void Cmdplayer2serve7(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		Flight(2, true, travel, target, outBall, net, destination1, destination2, tp);
	}
	[Command] public void Cmdplayer2return() { Swing(2); }
	[Command]
	public void Cmdplayer2return2(float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		Flight(2, false, travel, target, outBall, net, destination1, destination2, tp);
	}
	[Command] public void Cmdwin1() { PointWon(2); }
	[Command] public void Cmdwin2() { PointWon(1); }
	[Command] public void Cmdwin3() { Cheer(); }
	[Command] public void Cmdwin4() { PointOver(); }
	/// <summary>
	/// Needs an object named exactly Datas; once matchreadyserver is also true, Datas.Update on the
	/// server sets readyforprematch.
	/// </summary>
	[Command] public void Cmdmatchreadyclient() { GameObject.Find("Datas").GetComponent<Datas>().matchreadyclient = true; }
	[Command] public void Cmdtest() { Debug.Log("test"); }

	// The toss: the ball thrown up from its place, the Click animation.
	void Toss(int player)
	{
		dynamic sc = Controller();
		Rigidbody rb = sc.rb;
		GameObject ball = sc.BALL;
		sc.atbeginingstage = false;
		sc.click_toss = true;
		sc.t1 = Time.time;
		// The ball goes back to default_position at rest before the impulse, so each toss starts
		// the same way.
		rb.isKinematic = false;
		rb.velocity = Vector3.zero;
		ball.transform.position = sc.default_position;
		rb.AddForce(new Vector3(0f, 5.9f, 0f), ForceMode.Impulse);
		// 0.852 − 0.25 puts PERFECTTIME 0.602 s after the toss.
		sc.PERFECTTIME = Time.time + 0.852f - 0.25f;
		Player(sc, player).GetComponent<Animator>().SetBool("Click", true);
	}

	// The serve's swing: the Serve animation and sound.
	void Serve(int player)
	{
		dynamic sc = Controller();
		Player(sc, player).GetComponent<Animator>().SetBool("Serve", true);
		AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.serve);
		sc.click_swipe = true;
		sc.TIMEATCLICK = Time.time;
	}

	void Fault()
	{
		dynamic sc = Controller();
		sc.FAILED = true;
		sc.time_detect_out_or_fail = Time.time;
		// The count is not reset here: the first fault shows Fault, and the second shows Double
		// Fault.
		sc.number_of_fail++;
		Text fault = sc.fault_text;
		fault.text = sc.number_of_fail >= 2 ? "Double Fault" : "Fault";
		// The final controller shows its INFO object instead of enabling the text.
		if (sc is SceneControllerOnlineFinal final)
		{
			final.INFO.gameObject.SetActive(true);
		}
		else
		{
			fault.enabled = true;
		}
	}

	// The return's swing, as the hitter played it.
	void Swing(int player)
	{
		dynamic sc = Controller();
		GameObject hitter = Player(sc, player);
		Vector3 destination = sc.DESTINATION;
		sc.DIDANIMATED = true;
		sc.TIMEDIDANIMATED = Time.time;
		AudioManager.instance.MUSIC2.PlayOneShot(AudioManager.instance.turn);
		// The check is mirrored per player: a hitter at x 2 with destination x 0 gives true, which
		// gives Hit1 for player 1 and Hit2 for player 2.
		hitter.GetComponent<Animator>().Play(hitter.transform.position.x > destination.x == (player == 1) ? "Hit1" : "Hit2");
	}

	// The ball's flight after a serve or a return: from the values sent, as the hitter's controller set it. The
	// first scene sends the time left to its PERFECTTIME where the final scene sends tp, the time from the bounce
	// to the hit.
	void Flight(int player, bool serve, float travel, Vector3 target, bool outBall, bool net, Vector3 destination1, Vector3 destination2, float tp)
	{
		dynamic sc = Controller();
		if (sc is SceneControllerOnline)
		{
			// From PERFECTTIME = now + travel + tp − 0.1667: a sent value of 1.0 with travel 0.6
			// becomes a tp of 0.5667.
			tp += 0.1667f - travel;
		}
		Rigidbody rb = sc.rb;
		GameObject ball = sc.BALL;
		sc.TIME_TRAVEL = travel;
		sc.Target = target;
		sc.OUT = outBall;
		// A return always clears FAILED, even when it goes out.
		sc.FAILED = serve && (outBall || net);
		if (outBall)
		{
			// 3 − player is the opponent; when the ball is in, the previous value is kept.
			sc.persionisgonnatowin = 3 - player;
		}
		sc.gonnaToCollideWithNet = net;
		sc.PLAYER1DESTINATION = destination1;
		sc.PLAYER2DESTINATION = destination2;
		sc.isServe = serve;
		sc.FIRST_STAGE = false;
		sc.click_toss = false;
		rb.isKinematic = false;
		// The velocity is rebuilt on this peer from target and travel; it is not sent.
		rb.velocity = sc.BallisticVelocity_time(target, travel);
		if (serve)
		{
			Image board = sc.SpeedBoard;
			board.GetComponent<SpeedBoard>().time = Time.time + 0.25f;
			Text speed = sc.SpeedText;
			// Read before OverNet, so it shows the uncorrected speed: a magnitude of 20 gives 45
			// mph.
			speed.text = System.Math.Round(rb.velocity.magnitude * 2.25f, 2) + " mph";
			rb.velocity = OverNet(ball.transform.position, rb.velocity, net);
		}
		// Carries the ball past the target for three quarters of tp at ground level: target
		// (0,0,10), velocity x 2, z 8 and tp 0.5 give (0.75, 0, 13). OverNet leaves x and z
		// unchanged.
		sc.DESTINATION = new Vector3(target.x + rb.velocity.x * tp * 0.75f, 0f, target.z + rb.velocity.z * tp * 0.75f);
		sc.PERFECTTIME = Time.time + travel + tp - 0.1667f;
		sc.timeToCollide = Time.time + travel;
		sc.didAdjustBall = false;
		sc.isReachedDestination = false;
		sc.HAVECLICKEDINNEWPHASE = false;
		sc.DIDANIMATED = false;
		sc.DONE = false;
		// The turn passes to the opponent; PointOver reads it to pick the winner.
		sc.Player1HittingTurn = player == 2;
		GameObject p1 = sc.PLAYER1;
		GameObject p2 = sc.PLAYER2;
		p1.transform.rotation = Quaternion.LookRotation(destination1 - p1.transform.position);
		p2.transform.rotation = Quaternion.LookRotation(destination2 - p2.transform.position);
	}

	// The serve's height over the net, corrected as the server's controller corrects it: under the net (0.9)
	// for a serve into the net, over 1.18 otherwise.
	static Vector3 OverNet(Vector3 position, Vector3 velocity, bool net)
	{
		// t1 is the time the ball takes to reach z = 0 at its current z speed.
		float t1 = Mathf.Abs(position.z / velocity.z);
		// At most 1000 corrections; if neither test ends the loop, the last velocity is returned.
		for (int i = 0; i < 1000; i++)
		{
			// top is the time to the apex; both branches give the same parabolic height at t1.
			float top = velocity.y / 9.81f;
			float height;
			if (top < 0 || top >= t1)
			{
				height = position.y + velocity.y * t1 - 9.81f * t1 * t1 / 2f;
			}
			else
			{
				height = position.y + velocity.y * top - 9.81f * top * top / 2f - (t1 - top) * (t1 - top) * 9.81f / 2f;
			}
			// A rising vy is divided by 1.1 (1.0 → 0.91) and a falling one by 0.9, which pushes it
			// further down; a vy in [0, 0.1) jumps to −0.5, since dividing 0 would leave it at 0.
			if (net && height - 0.9f >= 0)
			{
				velocity.y = top > 0 ? velocity.y / 1.1f : velocity.y / 0.9f;
				if (velocity.y < 0.1f && velocity.y >= 0)
				{
					velocity.y = -0.5f;
				}
			}
			else if (!net && height - 1.18f <= 0)
			{
				// A rising vy grows ×1.2, while a falling one shrinks ×0.8 toward zero; a vy in
				// (−0.5, 0) jumps to +0.5, since shrinking alone never turns it upward.
				velocity.y = top > 0 ? velocity.y * 1.2f : velocity.y * 0.8f;
				if (velocity.y > -0.5f && velocity.y < 0)
				{
					velocity.y = 0.5f;
				}
			}
			else
			{
				break;
			}
		}
		return velocity;
	}

	// The point won by a player: the winner's joy, the loser still.
	void PointWon(int winner)
	{
		dynamic sc = Controller();
		sc.persionisgonnatowin = winner;
		Player(sc, winner).GetComponent<Animator>().Play("Fun");
		Animator loser = Player(sc, 3 - winner).GetComponent<Animator>();
		loser.Play("Idle");
		// Besides playing Idle, the loser's Speed is set to 0.
		loser.SetFloat("Speed", 0);
	}

	void Cheer()
	{
		dynamic sc = Controller();
		sc.ANIMATEDWON = false;
		AudioManager.instance.MUSIC.PlayOneShot(AudioManager.instance.cheer);
	}

	// The point's end: it goes to the player who did not miss.
	void PointOver()
	{
		dynamic sc = Controller();
		// Needs an object named exactly GameManager in the scene.
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		sc.faultRemember = false;
		// The player whose turn it was missed: Player1HittingTurn true gives the point to 2, and
		// false gives it to 1.
		gm.WhoWinLastPoint = sc.Player1HittingTurn ? 2 : 1;
	}
}
