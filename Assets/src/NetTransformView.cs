using UnityEngine;
using TorlaNex.RocketBoy.Contracts;

/// <summary>
/// Handles syncing the current transform of the GameObject with all NetViews
/// </summary>
[RequireComponent(typeof(NetView))]
public class NetTransformView : CachedMonoBehaviour
{
	#region Public Fields
	/// <summary>
	/// Determines if the remote player transform should be interpolated
	/// </summary>
	public bool interpolate = true;

	/// <summary>
	/// The speed at which the remote player sync should interpolate
	/// </summary>
	public float interpolationSpeed = 10;

	/// <summary>
	/// Not passed to NetView here: each state updater is registered with this value as its
	/// tick-rate override, and NetView raises it to at least its own updateRate.
	/// </summary>
	public float updateRate = 0.1f; 
	#endregion Public Fields

	#region Private Fields
	/// <summary>
	/// State updater keys for position, rotation, and scale
	/// </summary>
	private const string pos_sync = "pos_sync", rot_sync = "rot_sync", scale_sync = "scale_sync";
	
	/// <summary>
	/// Determines if the state was recieved
	/// </summary>
	private bool stateRecieved = false;

	/// <summary>
	/// The network transforms
	/// </summary>
	private Vector3 remotePos;
	private Quaternion remoteRot;
	private Vector3 remoteScale;
	#endregion Private Fields
	
	#region Unity Methods
	/// <summary>
	/// Initialize the instance fields upon its creation
	/// </summary>
	private void OnEnable()
	{
		// Seed the remote targets from the current transform so a non-owner holds still until the
		// first network update arrives, instead of sliding toward zero.
		remotePos = mTransform.position;
		remoteRot = mTransform.rotation;
		remoteScale = mTransform.localScale;

		//Add the syncronizers
		mNetworkView.AddStateUpdater<SerializedVector3>(pos_sync,
		() => GetPosSync(), p => SetPosSync(p), updateRate, (x, y) => { return x.Equals(y); });
		// Rotation and scale are registered like position, each with its own key, tick rate and
		// value comparer.
		mNetworkView.AddStateUpdater<SerializedQuaternion>(rot_sync,
		() => GetRotSync(), q => SetRotSync(q), updateRate, (x, y) => { return x.Equals(y); });
		mNetworkView.AddStateUpdater<SerializedVector3>(scale_sync,
		() => GetScaleSync(), s => SetScaleSync(s), updateRate, (x, y) => { return x.Equals(y); });
	}
	
	/// <summary>
	/// Update the position, scale and rotation if this GameObject is a remote player
	/// </summary>
	private void Update()
	{
		// Only remote copies follow the received values. The owner's transform is the source that
		// the getters read.
		if (!mNetworkView.isOwner)
		{
			if (interpolate)
			{
				// The blend factor is interpolationSpeed * deltaTime, for example 10 * 0.016 =
				// 0.16 of the remaining gap per frame. It goes above 1 when deltaTime is above
				// 1/interpolationSpeed.
				mTransform.position = Vector3.Slerp(mTransform.position, remotePos, 
				                                    interpolationSpeed * Time.deltaTime);
				mTransform.rotation = Quaternion.Slerp(mTransform.rotation, remoteRot,
				                                       interpolationSpeed * Time.deltaTime);
				mTransform.localScale = Vector3.Slerp(mTransform.localScale, remoteScale,
				                                      interpolationSpeed * Time.deltaTime);
			}
			else
			{
				// Without interpolation the copy jumps straight to the last received values.
				mTransform.position = remotePos;
				mTransform.rotation = remoteRot;
				mTransform.localScale = remoteScale;
			}
		}
	}

	/// <summary>
	/// Remove the state updaters
	/// </summary>
	private void OnDisable()
	{
		// The keys must match the ones registered in OnEnable, so the next OnEnable can register
		// them again.
		mNetworkView.RemoveStateUpdater(pos_sync);
		mNetworkView.RemoveStateUpdater(rot_sync);
		mNetworkView.RemoveStateUpdater(scale_sync);
	}
	#endregion Unity Methods
	#region Syncronizers
	/// <summary>
	/// Gets the position of the local player to pass to the remote player
	/// </summary>
	/// <returns>The position</returns>
	private SerializedVector3 GetPosSync()
	{
		// Set whenever the owner-side position getter runs, not when a remote update is received.
		stateRecieved = true;
		
		return mTransform.position.ToSerializedVector();
	}
	
	/// <summary>
	/// Sets the remote player position
	/// </summary>
	/// <param name="pos">The position.</param>
	private void SetPosSync(SerializedVector3 pos)
	{
		// Only stores the target. Update applies it on the next frame.
		remotePos = pos.ToVector3();
	}
	
	/// <summary>
	/// Gets the rotation to syncronize with remote player
	/// </summary>
	/// <returns>The rotation</returns>
	private SerializedQuaternion GetRotSync()
	{
		return mTransform.rotation.ToSerializedQuaternion();
	}
	
	/// <summary>
	/// Sets the remote player rotation
	/// </summary>
	/// <param name="rot">The rotation.</param>
	private void SetRotSync(SerializedQuaternion rot)
	{
		remoteRot = rot.ToQuaternion();
	}
	
	/// <summary>
	/// Gets the scale to syncronize with remote player
	/// </summary>
	/// <returns>The scale</returns>
	private SerializedVector3 GetScaleSync()
	{
		return mTransform.localScale.ToSerializedVector();
	}
	
	/// <summary>
	/// Sets the remote scale
	/// </summary>
	/// <param name="scale">The scale.</param>
	private void SetScaleSync(SerializedVector3 scale)
	{
		remoteScale = scale.ToVector3();
	}
	#endregion Syncronizers
}
