/*
 * On the server, Update sets readyforprematch once both ready flags are true, and SyncVar carries
 * it to clients; nothing here clears it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Datas : NetworkBehaviour
{
	[SyncVar]
	public bool matchreadyserver;
	[SyncVar]
	public bool matchreadyclient;
	[SyncVar]
	public bool readyforprematch;

	public bool Networkmatchreadyserver
	{
		get { return matchreadyserver; }
		set { matchreadyserver = value; }
	}

	void Update()
	{
		if (isServer && matchreadyserver && matchreadyclient)
		{
			readyforprematch = true;
		}
	}
}
