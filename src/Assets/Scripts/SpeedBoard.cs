/*
 * Grows the y scale from 0 to 1 over the 0.25 s after time.
 */
using UnityEngine;

public class SpeedBoard : MonoBehaviour
{
	public float time;

	void Update()
	{
		if (Time.time >= time && Time.time <= time + 1f)
		{
			Vector3 s = transform.localScale;
			s.y = Mathf.Min(1f, (Time.time - time) * 4f);
			transform.localScale = s;
		}
	}
}
