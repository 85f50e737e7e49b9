/*
 * delete destroys every child not named audience.
 */
using UnityEngine;

public class audiencecontroller : MonoBehaviour
{
	public void delete()
	{
		foreach (Transform child in transform)
		{
			if (child.name != "audience")
			{
				Destroy(child.gameObject);
			}
		}
	}
}
