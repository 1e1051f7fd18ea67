/*
 * After Delay seconds, rotates this transform in one of three modes. With time set, it spins for
 * Duration seconds at Spin degrees per second times Speed. With target set, it interpolates from
 * StartSpin to EndSpin over Duration. Otherwise it spins indefinitely. time takes precedence over
 * target.
 */
using System.Collections;
using UnityEngine;

public class Spinner : MonoBehaviour
{
	public Vector3 Spin;

	public float Duration = 1f;

	public float Speed = 1f;

	public bool target;

	public bool time;

	public Vector3 StartSpin;

	public Vector3 EndSpin;

	public float Delay;

	private Transform mTrans;

	private void OnEnable()
	{
		this.mTrans = base.transform;
		this.StartCoroutine(this.Run());
	}

	private IEnumerator Run()
	{
		yield return Yielders.Seconds(this.Delay);
		float delta = 0f;
		if (this.time)
		{
			while (delta < this.Duration)
			{
				// Spin (0, 90, 0) with Speed 2 turns 180 degrees per second around Y in local
				// space.
				this.mTrans.Rotate(this.Spin.x * Time.deltaTime * this.Speed, this.Spin.y * Time.deltaTime * this.Speed, this.Spin.z * Time.deltaTime * this.Speed);
				delta += Time.deltaTime;
				yield return null;
			}
			yield break;
		}
		if (this.target)
		{
			float lerp = 0f;
			while (delta < this.Duration)
			{
				lerp = delta / this.Duration;
				// Sets the world rotation directly from delta / Duration, replacing any other
				// rotation on this transform.
				this.mTrans.rotation = Quaternion.Lerp(Quaternion.Euler(this.StartSpin), Quaternion.Euler(this.EndSpin), lerp);
				delta += Time.deltaTime;
				yield return null;
			}
			yield break;
		}
		while (base.isActiveAndEnabled)
		{
			this.mTrans.Rotate(this.Spin.x * Time.deltaTime * this.Speed, this.Spin.y * Time.deltaTime * this.Speed, this.Spin.z * Time.deltaTime * this.Speed);
			yield return null;
		}
		yield break;
	}
}
