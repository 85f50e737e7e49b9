/*
 * Checks reachability every frame; timedis holds the time of the latest drop from reachable to
 * unreachable, or the Awake time if none has happened.
 */
using UnityEngine;

public class InternetChecker : MonoBehaviour
{
	public static InternetChecker instance;
	public bool internet;
	public float timedis;

	void Awake()
	{
		instance = this;
		internet = Application.internetReachability != NetworkReachability.NotReachable;
		timedis = Time.time;
	}

	void Update()
	{
		bool now = Application.internetReachability != NetworkReachability.NotReachable;
		if (internet && !now)
		{
			timedis = Time.time;
		}
		internet = now;
	}
}
