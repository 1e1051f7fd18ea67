/*
 * A component that exposes two int arrays, marked with UnitDataAttribute and AbilityDataAttribute.
 */
using UnityEngine;

public class DataModelInfoContainer : MonoBehaviour {
	[UnitDataAttribute]
	public int[] unitDataInfo;
	[AbilityDataAttribute]
	public int[] abilityDataInfo;
}
