/*
 * Handles UI button actions: quitting, loading scenes with tap sounds, pausing, showing a rewarded
 * ad, and the continue flow after a round. Scene loads pass a level number, and a negative number
 * plays the negative tap and loads its absolute value. Several paths destroy Player-tagged objects
 * before loading. remember stores a scene index in PlayerPrefs that loadremember reads back.
 * Continue compares the GameManager's won-game counts with reachToWin to choose between loading
 * scene 10, opening the LEVELUP panel, or resuming play through SceneController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

public class ButtonPress : MonoBehaviour {
	public Text warning2;
	public void quitgame(){
        Application.Quit();
    }

	/// <summary>
	/// Loads scene 0 when remember was never called, since PlayerPrefs.GetInt returns 0 for a
	/// missing key.
	/// </summary>
	public void loadremember()
	{
		AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
		
		GameObject[] objectsToRemove = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject obj in objectsToRemove)
			Destroy(obj);
		Application.LoadLevel(PlayerPrefs.GetInt("rememberscene"));
	}
	public void remember(int z){
		PlayerPrefs.SetInt("rememberscene", z);
	}
	/// <summary>
	/// Shows warning2 for two seconds, fades its alpha to zero over 0.3 seconds, then deactivates
	/// it.
	/// </summary>
	IEnumerator warnning2(){
		warning2.gameObject.SetActive(true);
		yield return new WaitForSeconds(2);
		warning2.CrossFadeAlpha (0, .3f, true);
		yield return new WaitForSeconds(.3f);
		warning2.gameObject.SetActive(false);
	}
    public void LoadScene(int level) {
		// Scene 18 is refused while the saved ProfileLevel is below 15: the warning shows and no
		// scene loads.
		if (level == 18 && PlayerPrefs.GetInt("ProfileLevel") < 15) {
			StartCoroutine("warnning2");
			AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
		} else {
			// A negative argument marks a back action; for example -1 plays the negative tap and
			// becomes 1 before the checks below.
			if (level > 0) {
				AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
			} else {
				level *= -1;
				AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
			}
			// For levels 0 and 1, the scroll view is stopped on the OnlineBattle scene and its
			// controller objects are destroyed. Every Finish-tagged object is destroyed, and the
			// one named Matchmaker first has its NetworkManager stopped as host and client.
			if (level == 1 || level == 0) {
				if (SceneManager.GetActiveScene().name == "OnlineBattle") {
					foreach (Transform child in GameObject.Find("Canvas").transform) {
						if(child.gameObject.name == "Scroll View"){
							child.gameObject.GetComponent<ScrollRect>().StopMovement ();
						}
					}
					Destroy(GameObject.Find("Highscores").gameObject);
					Destroy(GameObject.Find("OnlineBattleController").gameObject);
				}
				GameObject[] objectsMatchmaker = GameObject.FindGameObjectsWithTag("Finish");
				foreach(GameObject obj in objectsMatchmaker) {
					if(obj.gameObject.name=="Matchmaker"){
						obj.gameObject.GetComponent<NetworkManager>().matchMaker = null;
						obj.gameObject.GetComponent<NetworkManager>().StopHost();
						obj.gameObject.GetComponent<NetworkManager>().StopClient();
					}
					
					Destroy(obj);
				}


				GameObject[] objectsToRemove = GameObject.FindGameObjectsWithTag("Player");
				foreach(GameObject obj in objectsToRemove)
					Destroy(obj);
			} else if (level == 7) {
				GameObject[] objectsToRemove = GameObject.FindGameObjectsWithTag("Player");
				// For level 7, Player objects are kept and moved to x = 100 instead of being
				// destroyed.
				foreach(GameObject obj in objectsToRemove) {
					obj.transform.position = new Vector3(100,0,0);
				}
					
			} else if (level == 6) {
				GameObject[] objectsToRemove = GameObject.FindGameObjectsWithTag("Player");
				foreach(GameObject obj in objectsToRemove)
					Destroy(obj);
			}

			// Resets timeScale to 1 so a scene left while paused does not load frozen.
			PlayerPrefs.Save();
			Time.timeScale=1f;


			Application.LoadLevel(level);
		}  
    }

    public void watchadd()
    {
        UnityAds unityads = GameObject.Find("Advertisment").GetComponent<UnityAds>();
        unityads.ShowRewardedAd();
    }

	public void Continue()
	{
		
		GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager>();
		// The match is over once either player's won games equals reachToWin.
		if (gm.Player1NumberCurrentWonGames == gm.reachToWin || gm.Player2NumberCurrentWonGames == gm.reachToWin) {
			AdmobVNTIS._showBanner ();
			if (gm.isOnTournaments || gm.isOnline) {
				Time.timeScale=1f;
				AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
				Application.LoadLevel (10);
			} else {
				AdmobVNTIS._showBanner ();

				GameObject gameObject = GameObject.Find("Canvas");

				foreach (Transform child in gameObject.transform) {
					if (child.gameObject.name=="LEVELUP"){

						if (gm.isOnline) {
							foreach (Transform child2 in child.transform) {
								if (child2.name=="mmr") {
									child2.gameObject.SetActive(true);
								}
								if (child2.name=="mymmr") {
									child2.gameObject.SetActive(true);
									int mymmr = PlayerPrefs.GetInt("mymmr");
									if (gm.Player1NumberCurrentWonGames == gm.reachToWin){
										mymmr = mymmr + 25;
										child2.GetComponent<Text>().text = mymmr.ToString()  + " ( + 25 )";
									} else {
										mymmr = mymmr - 25;
										child2.GetComponent<Text>().text = mymmr.ToString()   + " ( - 25 )";
									}
									PlayerPrefs.SetInt("mymmr",mymmr);
								}
							}
						} 
						// The panel is activated before Start2 is called on its bonuscontroller.
						child.gameObject.SetActive(true);
						StartCoroutine(playbonussound());
						child.gameObject.GetComponent<bonuscontroller>().Start2();
					}
				}
			}
		} else {
			// If the match is not over, this object is hidden, time is unpaused, and
			// SceneController starts the next round through startCo.
			AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
			gameObject.SetActive(false);
			Time.timeScale=1f;
			
			GameObject.Find("SceneController").GetComponent<SceneController>().startCo();
		}
	}
	IEnumerator playbonussound(){
		yield return new WaitForSeconds(0.02f);
		AudioManager.instance.CROWD.PlayOneShot(AudioManager.instance.bonussound);
	}

	public void pause(){
		// Flips between 0 and 1 only while timeScale is 0 or 1; a value of 0.5 would stay 0.5.
		Time.timeScale = 1-Time.timeScale;
	}
	public void timescale1(){
		Time.timeScale = 1;
		GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();

		gm.Player2NumberCurrentWonGames = 0;
		gm.Player1NumberCurrentWonGames = 0;
		gm.Player1CurrentPoint = 0;
		gm.Player2CurrentPoint = 0;
		gm.NewPoint = true;
	}
	public void timescale0(){
		Time.timeScale = 0;
	}
    public void PlayAgain()
    {
        GameObject gameObject = GameObject.Find("GameManager");
        // Does nothing when no GameManager object exists in the scene.
        if(gameObject!=null){
            gameObject.GetComponent<GameManager>().Player1Turn = true;
            gameObject.GetComponent<GameManager>().NewPoint = true;
        }
    }

	public void closeapanel(){
		AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
		gameObject.SetActive(false);
	}

}
