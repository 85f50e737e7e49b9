/*
 * Loads a scene by build index from a UI button, first shutting down any networking object named
 * Matchmaker, and plays a positive or negative tap sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class LoadLevelOnClick : MonoBehaviour
{
	public void LoadScene(int level)
	{
		GameObject[] objectsMatchmaker =
			GameObject.FindGameObjectsWithTag("Finish");
		foreach (GameObject check in objectsMatchmaker)
		{
			if (check.gameObject.name == "Matchmaker")
			{
				check.gameObject.GetComponent<NetworkManager>().matchMaker = null;
				check.gameObject.GetComponent<NetworkManager>().StopHost();
				check.gameObject.GetComponent<NetworkManager>().StopClient();
				Destroy(check);
			}
		}
		// A negative level plays the negative sound and is negated to get the index; 0 also takes
		// this branch.
		if (level > 0)
		{
			AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
		}
		else
		{
			level = level * (-1);
			AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
		}

		PlayerPrefs.Save();
		SceneManager.LoadScene(level);
	}
}
