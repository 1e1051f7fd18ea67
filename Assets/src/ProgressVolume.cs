/*
 * Tracks a progress value between 0 and 1. The host advances it on a timer while objects are
 * inside the volume and can let it decay while the volume is empty. The host sends each changed
 * value as an RPC to SetProgress, which stores it, raises the float and vector events, and fires
 * onProgressComplete once endingProgress is reached. Completion disables the component, which
 * cancels the timer. Setting startingProgress above endingProgress makes progress run downward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(NetView))]
public class ProgressVolume : TriggerVolume 
{
	public float requiredDuration = 3;
	public bool unitsInsideMultiplySpeed = false;
	public float degenerationRate = 0;
	[Range(0f, 1f)] public float startingProgress = 0;
	[Range(0f, 1f)] public float endingProgress = 1;
	[Range(0.1f, 1f)] public float tickRate = 0.25f;

	public Slider.SliderEvent onValueChanged;
	public UnityEvent onProgressComplete;

	public ProgressVectorEvent onValueChangedVector;
	public UnityExtensions.Axis populatedVectorAxis;
	public Vector3 defaultVectorValues = Vector3.one;

	[ReadOnly] public float currentProgress;

	private bool invert {get{return startingProgress > endingProgress;}}

	//Needs to be public so it can be serialized by serializaton framework.
	[System.Serializable]public class ProgressVectorEvent : UnityEvent<Vector3>{};

	protected override void OnEnable()
	{
		base.OnEnable();
		// Every enable restarts progress from startingProgress, setting only the local value with
		// no RPC.
		currentProgress = startingProgress;
		onProgressComplete.AddListener(OnCompletedProgress);

		//Executed with invocations instead of ienumerator so the network object doesn't need to automatically be disabled/enabled when activating/deactivating rooms.
		InvokeRepeating("UpdateTick", tickRate, tickRate);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		onProgressComplete.RemoveListener(OnCompletedProgress);
		CancelInvoke();
	}

	private void OnCompletedProgress()
	{
		enabled = false;
	}

	private void UpdateTick()
	{
		//Only the host should be making modifications to the progress.
		if(!Game.isHost)
			return;

		float changedProgress = currentProgress;
	
		if(objectsInside.Count > 0)
		{			
			// Each tick adds tickRate/requiredDuration: with the defaults 3 s and 0.25, that is
			// about 0.0833 per tick, so 12 ticks go from 0 to 1; with unitsInsideMultiplySpeed and
			// two objects inside, each tick adds about 0.1667.
			float increment = unitsInsideMultiplySpeed ? objectsInside.Count : 1;
			if(invert)
				changedProgress -= tickRate * increment * (1f/requiredDuration);
			else
				changedProgress += tickRate * increment * (1f/requiredDuration);
		}
		else if(degenerationRate > 0)	//Don't degenerate if not occupied, unless necessary.
		{
			// degenerationRate is progress lost per second, against the fill direction: a rate of
			// 0.1 with tickRate 0.25 moves 0.025 per tick.
			if(invert)
				changedProgress += tickRate * degenerationRate;
			else
				changedProgress -= tickRate * degenerationRate;
		}

		changedProgress = Mathf.Clamp01(changedProgress);
		// Only a changed value is sent, so a value held at the 0 or 1 clamp stops producing RPCs.
		if(changedProgress != currentProgress)
			mNetworkView.RPC(NetRPCMethod.SetProgress_ProgressVolume, changedProgress);
	}

	/// <summary>
	/// Sets the progress locally.
	/// </summary>
	/// <param name="progress">Progress.</param>
	[NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
	protected void SetProgress(float progress)
	{
		currentProgress = progress;
		onValueChanged.Invoke(currentProgress);
		
		// Axes other than populatedVectorAxis keep their defaultVectorValues: with axis Y,
		// defaults (1,1,1) and progress 0.4, the event receives (1,0.4,1).
		Vector3 v = defaultVectorValues;
		switch (populatedVectorAxis)
		{
			case UnityExtensions.Axis.X:
				v.x = currentProgress;
				break;
			case UnityExtensions.Axis.Y:
				v.y = currentProgress;	
				break;
			case UnityExtensions.Axis.Z:
				v.z = currentProgress;
				break;
		}
		onValueChangedVector.Invoke(v);
		
		// Completion is checked on every set, so any value at or beyond endingProgress fires it,
		// and the listener then disables the component.
		if (invert)
		{
			if (currentProgress <= endingProgress)
				onProgressComplete.Invoke();
		}
		else
		{
			if (currentProgress >= endingProgress)
				onProgressComplete.Invoke();
		}
	}
}
