/*
 * Grows a loading bar's x scale from 0 to 1 over duration seconds, then loads scene level. When
 * time is up it stops the AudioManager music for level 2, or otherwise restarts it if it is
 * silent. If a GameManager object is in tournament mode, it destroys Player objects and loads
 * scene 6 instead, except for level 16.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading_Intro : MonoBehaviour {
	private float time;
	public int level;
	public float duration;
	void Awake(){
		// A duration of -1 skips the bar and loads scene 1 at once.
		if(duration==-1){
			Application.LoadLevel(1);
		}
	}
	void Start () {
		time = Time.time;
		transform.localScale = new Vector3 (0,1,1);

	}
	void Update () {
		if (Time.time>=time+duration){

			if (level==2){
				AudioManager.instance.MUSIC.Stop();
			}
			else if (AudioManager.instance!=null && !AudioManager.instance.MUSIC.isPlaying)
				AudioManager.instance.MUSIC.Play();

			if (GameObject.Find("GameManager") != null && GameObject.Find("GameManager").GetComponent<GameManager> ().isOnTournaments && level!=16) {
				GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
				foreach(GameObject obj in go) {
					Destroy(obj);
				}
				Application.LoadLevel (6);
			}
			else {
				if(level==1 || level == 0){
					GameObject[] rm = GameObject.FindGameObjectsWithTag("Finish");
					foreach(GameObject obj in rm) {
						Destroy(obj);
					}
					GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
					foreach(GameObject obj in go) {
						Destroy(obj);
					}
				}
				else if(level==7){
					GameObject[] go = GameObject.FindGameObjectsWithTag("Player");
					foreach(GameObject obj in go) {
						// For level 7, Player objects are kept but moved to (100,0) before the
						// scene loads.
						obj.transform.position = new Vector3(100,0);
					}
				}
				Application.LoadLevel (level);
			}

		} else {
			// The integer Random.Range(1,40) returns 1 to 39, so only about 4 in 39 frames redraw
			// the bar, which then advances in jumps.
			if (Time.time - time < duration && Random.Range(1,40)<5) {
				Vector3 s = transform.localScale;
				// For example, with duration 4 and 2 seconds elapsed, x is 0.5.
				s.x = (Time.time - time) / duration;
				transform.localScale = s;
			}
		}
	}
}
