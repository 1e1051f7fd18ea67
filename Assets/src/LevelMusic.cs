/*
 * Requires an AudioSource and holds fade settings; a static map keyed by LevelMusic drops this
 * component's entry when it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LevelMusic : MonoBehaviour
{
	public bool disableOthersOnEnable = true;
	public float fadeInTime = 1f;
	public float otherFadeOutTime = 1f;

	private static Dictionary<LevelMusic, AudioSource> musicSources = new Dictionary<LevelMusic, AudioSource>();

	void OnEnable()
	{
	}
 
	void OnDestroy()
	{
		musicSources.Remove(this);
	}
}
