/*
 * Moves the object from its start along a path and restarts about every second: type 4 moves along
 * (w, h), types 5 and 6 move up 150·y, and other types stay put.
 */
using UnityEngine;

public class imagemoving : MonoBehaviour
{
	public int type;
	public float y = 1f;
	public Vector3 origin;
	public float w;
	public float h;
	private float progress;

	void Start()
	{
		origin = transform.position;
	}

	void Update()
	{
		progress += Time.deltaTime;
		if (progress > 1f)
		{
			progress = 0f;
		}
		Vector3 path = Vector3.zero;
		if (type == 4)
		{
			path = new Vector3(w, h, 0f);
		}
		else if (type == 5 || type == 6)
		{
			path = new Vector3(0f, 150f * y, 0f);
		}
		transform.position = origin + path * progress;
	}
}
