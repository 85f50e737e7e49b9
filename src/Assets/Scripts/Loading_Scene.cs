using UnityEngine;
using System;
using UnityEngine.UI;


public class Loading_Scene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time >= 3.5f) {
			Application.LoadLevel(1);
		} else if (Time.time < 3f && UnityEngine.Random.Range(1, 40) < 5) {
			Vector3 v = transform.localScale;
			v.x = Time.time / 3f;
			transform.localScale = v;
		}
	}
}
