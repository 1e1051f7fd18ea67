/*
 * Sends RPCs through the inherited mNetworkView; RequireComponent keeps a NetView on the object.
 */
using UnityEngine;

[RequireComponent(typeof(NetView))]
public class NetServiceCachedMonoBehaviour : CachedMonoBehaviour {
    public void RPC(NetRPCMethod method, params object[] parameters) {
        mNetworkView.RPC(method, parameters);
    } 
}
