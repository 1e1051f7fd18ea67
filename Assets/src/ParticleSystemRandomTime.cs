/*
 * On each enable, starts the particle system at a random point within its duration so that copies
 * fall out of step; without a ParticleSystem it logs and disables itself.
 */
using System;
using UnityEngine;

public class ParticleSystemRandomTime : MonoBehaviour
{
	private void OnEnable()
	{
		ParticleSystem ps = base.GetComponent<ParticleSystem>();
		if (ps == null)
		{
			GLog.Log(GLogCategory.Gameplay, "No Particle System");
			base.enabled = false;
		}
		else
		{
			ps.time = UnityEngine.Random.Range(0f, ps.duration);
		}
	}
}
