// Stand-in for Unity's UNet (UnityEngine.Networking), plain and without transport. Messages are delivered in
// this one process as UNet delivers them on a host: a command runs on the server's object of the same
// network id, a client RPC on each client's object of that id (the host's own included); with no server in
// the process a command reaches nobody. The host sets each NetworkIdentity's roles, as UNet's spawn would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Match;

namespace UnityEngine
{
	public struct NetworkPlayer { }
}

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }

	public class NetworkWriter { }
	public class NetworkReader { }

	public class NetworkIdentity : Behaviour
	{
		public uint netId;
		public bool isServer;
		public bool isClient;
		public bool isLocalPlayer;
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		NetworkIdentity identity { get { return GetComponent<NetworkIdentity>(); } }
		public bool isServer { get { return identity != null && identity.isServer; } }
		public bool isClient { get { return identity != null && identity.isClient; } }
		public bool isLocalPlayer { get { return identity != null && identity.isLocalPlayer; } }

		// The stand-in's record of the messages sent, in order.
		public static readonly List<string> sent = new List<string>();

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

		// What the weaver's CallCmdX sends: runs CmdX on the server's object.
		protected void SendCommandInternal(string cmdName, params object[] args)
		{
			sent.Add(cmdName);
			foreach (NetworkBehaviour peer in Peers()) if (peer.isServer) Invoke(peer, cmdName, args);
		}

		// What the weaver's CallRpcX sends from the server: runs RpcX on each client's object.
		protected void SendRPCInternal(string rpcName, params object[] args)
		{
			if (!isServer) return;
			sent.Add(rpcName);
			foreach (NetworkBehaviour peer in Peers()) if (peer.isClient) Invoke(peer, rpcName, args);
		}

		List<NetworkBehaviour> Peers()
		{
			uint id = identity == null ? 0 : identity.netId;
			return GameObject.FindGameObjectsWithTag(tag)
				.Select(go => go.GetComponent(GetType()) as NetworkBehaviour)
				.Where(nb => nb != null && nb.identity != null && nb.identity.netId == id).ToList();
		}

		static void Invoke(NetworkBehaviour target, string name, object[] args)
		{
			Engine.FindMethod(target.GetType(), name).Invoke(target, args);
		}
	}

	public class NetworkManager : MonoBehaviour
	{
		public NetworkMatch matchMaker;
		// The stand-in's record of the stops asked for.
		public int hostStops, clientStops;

		public void StopHost() { hostStops++; }
		public void StopClient() { clientStops++; }
	}
}

namespace UnityEngine.Networking.Match
{
	public class NetworkMatch : MonoBehaviour { }
}
