/*
 * Animates local scale from animation curves. Awake records the starting scale, and each enable
 * restores it and restarts the clock. Update then sets the scale to the curve values, so the
 * curves give an absolute scale rather than a factor.
 */
using UnityEngine;

public class Scaler : MonoBehaviour
{
	public bool uniform = true;

	public float Speed = 1f;

	public AnimationCurve xCurve;

	public AnimationCurve yCurve;

	public AnimationCurve zCurve;

	private Transform _Transform;

	private Vector3 OriginalScale;

	private Vector3 Temp;

	private float StartTime;

	private void Awake()
	{
		this._Transform = base.transform;
		this.OriginalScale = this._Transform.localScale;
	}

	private void OnEnable()
	{
		this._Transform.localScale = this.OriginalScale;
		this.StartTime = Time.time;
	}

	private void Update()
	{
		// Speed divides the elapsed time, so Speed 2 after 1 second samples the curves at 0.5.
		float currentTime = (Time.time - this.StartTime) / this.Speed;
		if (this.uniform)
		{
			// Uniform mode uses xCurve for all three axes.
			this.Temp = new Vector3(this.xCurve.Evaluate(currentTime), this.xCurve.Evaluate(currentTime), this.xCurve.Evaluate(currentTime));
		}
		else
		{
			this.Temp = new Vector3(this.xCurve.Evaluate(currentTime), this.yCurve.Evaluate(currentTime), this.zCurve.Evaluate(currentTime));
		}
		this._Transform.localScale = this.Temp;
	}
}
