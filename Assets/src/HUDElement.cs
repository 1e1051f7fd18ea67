using System;

using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

using TorlaNex.RocketBoy.Contracts.AbilitySystem;

[DisallowMultipleComponent]
public class HUDElement : MonoBehaviour
{
	[Serializable]
	public class OnToggleEvent : UnityEvent<bool>
	{

	}

	//this component needs a reference to swap-out this object for a different one, so make this setting easier to do with a template
	public DataDrivenUnitAbilityUITemplate template;

	public Image weaponIcon;

	public OnToggleEvent onToggle;
	public OnToggleEvent onToggleInverse;

	/// <summary>
	/// Both events fire on every call, one with the value and one with its inverse, so listeners
	/// can show one state and hide the other.
	/// </summary>
	public void Toggle(bool isUsing)
	{
		onToggle.Invoke(isUsing);
		onToggleInverse.Invoke(!isUsing);
	}

	public void SetWeaponIcon(Sprite sprite)
	{
		if (weaponIcon)
		{
			weaponIcon.sprite = sprite;
			// The icon is tinted black whenever a sprite is set, null included, and only when a
			// weapon icon is assigned.
			weaponIcon.color = Color.black;
		}
	}
}
