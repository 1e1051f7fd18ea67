using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(NetView))]
public class ToggleInteractionVolume : InteractionVolume 
{
	public bool isToggledOn = true;
	public ToggleUnitEvent OnToggled;

	//Needs to be public so it can be serialized by serializaton framework.
	[System.Serializable]public class ToggleUnitEvent : UnityEvent<bool>{}

	protected override void Awake()
	{
		base.Awake();
		// Added after the base listener, so it runs after an exhausted volume has cleared its
		// popup.
		OnInteraction.AddListener(()=>{
			// Flips on every interaction, so with one interaction allowed it toggles only once.
			isToggledOn = !isToggledOn;
			OnToggled.Invoke(isToggledOn);
		});
	}

}
