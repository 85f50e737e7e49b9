using UnityEngine;
using UnityEngine.Networking;

public class LocalPlayerChecker : NetworkBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
