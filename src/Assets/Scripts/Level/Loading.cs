/*
 * Stretches the object's x scale as game time over three until three seconds, then loads scene
 * index 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class Loading : MonoBehaviour
{
	void Start()
	{
	}
	void Update()
	{
		if (Time.time >= 3.5f)
		{
			SceneManager.LoadScene(1);
		}
		else if (Time.time < 3f)
		{
			Vector3 x = transform.localScale;
			// At 1.5 seconds, x becomes 0.5.
			x.x = Time.time / 3.0F;
			transform.localScale = x;
		}



	}
}
