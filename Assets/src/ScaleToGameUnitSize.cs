/*
 * Waits frame by frame until a parent GameUnit exists and is initialized, then sets a uniform
 * local scale of its radius times scaleMultiplier; for example, radius 2 and multiplier 1.5 give
 * 3.
 */
using System.Collections;
using UnityEngine;

public class ScaleToGameUnitSize : MonoBehaviour
{
	public float scaleMultiplier = 1f;

	private IEnumerator Start()
	{
		GameUnit unit;
		while ((unit = base.gameObject.SearchParents<GameUnit>()) == null)
		{
			yield return null;
		}
		while (!unit.isInitialized)
		{
			yield return null;
		}
		base.transform.localScale = Vector3.one * unit.radius * this.scaleMultiplier;
	}
}
