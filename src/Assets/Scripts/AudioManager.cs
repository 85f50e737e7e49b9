/*
 * Keeps the game's audio sources and clips in one object that lasts across scenes, and other
 * scripts reach it through the static instance field. Awake keeps the first AudioManager and makes
 * it survive scene loads, so a later copy never replaces instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioSource SFX;
	public AudioSource INFO;
	public AudioSource MUSIC;
	public AudioSource MUSIC2;
	public AudioSource CROWD;

	public AudioClip positivetap;
	public AudioClip negativetap;
	public AudioClip cheer;
	public AudioClip serve;
	public AudioClip turn;
	public AudioClip let;
	public AudioClip Out;
	public AudioClip game;
	public AudioClip bonussound;

	public AudioClip score0_15;
	public AudioClip score0_30;
	public AudioClip score0_40;
	public AudioClip score15_0;
	public AudioClip score15_15;
	public AudioClip score15_30;
	public AudioClip score15_40;
	public AudioClip score30_0;
	public AudioClip score30_15;
	public AudioClip score30_30;
	public AudioClip score30_40;
	public AudioClip score40_0;
	public AudioClip score40_15;
	public AudioClip score40_30;
	public AudioClip score40_40;
	public AudioClip score50_40;
	public AudioClip score40_50;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			// Destroying the copy removes its whole GameObject, along with anything else attached
			// to it.
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
