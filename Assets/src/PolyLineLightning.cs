/*
 * Draws a jagged line between two transforms on a LineRenderer. Each frame, Update sizes the point
 * count from the distance. At most every wInterval seconds, and on the first frame after enable,
 * UpdateOffset regenerates random sideways offsets. In between, the stored offsets are reused
 * while the straight line keeps following start and end.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class PolyLineLightning : MonoBehaviour
{
	public Transform start;

	public Transform end;

	public float minDistance = 0.5f;

	public float wInterval = 0.25f;

	public float wVarence = 1f;

	public float zVarenceLimit = 0.25f;

	public AnimationCurve varenceCurve;

	private Vector3[] mOffsets = new Vector3[0];

	private LineRenderer line;

	private float delta;

	private Vector3 dir;

	private float intervalTime;

	private bool resetOffset;

	private int points;

	private bool intital;

	private void OnEnable()
	{
		this.intital = true;
	}

	private void Start()
	{
		this.line = base.GetComponent<LineRenderer>();
		if (this.line == null)
		{
			base.enabled = false;
			GLog.LogError(GLogCategory.Gameplay, "A LineRenderer is needed for this script", this);
			return;
		}
		this.intervalTime = Time.time;
	}

	private void Update()
	{
		if (this.start == null || this.end == null)
		{
			base.enabled = false;
			return;
		}
		this.dir = this.end.position - this.start.position;
		float dirSqrMag = this.dir.sqrMagnitude;
		// The count grows with the squared distance. A length of 2 with minDistance 0.5 gives 4 /
		// 0.25 = 16 points, and the result is clamped to 2..100.
		this.points = Mathf.Max(Mathf.FloorToInt(dirSqrMag / (this.minDistance * this.minDistance)), 2);
		this.points = Mathf.Min(this.points, 100);
		if (Time.time - this.intervalTime > this.wInterval)
		{
			this.resetOffset = true;
		}
		else
		{
			this.resetOffset = false;
		}
		if (this.resetOffset || this.intital)
		{
			this.intital = false;
			this.UpdateOffset();
		}
		// The vertex count follows mOffsets, which is resized only inside UpdateOffset, so a new
		// point count shows at the next regeneration.
		this.line.SetVertexCount(this.mOffsets.Length);
		for (int i = 0; i < this.mOffsets.Length; i++)
		{
			// delta runs from 0 to 1, so the first vertex sits at start and the last at end, each
			// displaced by its offset.
			this.delta = (float)i / ((float)this.mOffsets.Length - 1f);
			this.line.SetPosition(i, this.start.position + this.delta * this.dir + this.mOffsets[i]);
		}
	}

	private void UpdateOffset()
	{
		this.resetOffset = false;
		this.intervalTime = Time.time;
		if (this.mOffsets.Length != this.points)
		{
			AllocatedArray<Vector3>.Return(this.mOffsets);
			this.mOffsets = AllocatedArray<Vector3>.Get(this.points);
		}
		// LookRotation needs a non-zero direction, so offsets are not filled when start and end
		// coincide.
		if (this.dir == Vector3.zero)
		{
			return;
		}
		for (int i = 0; i < this.points; i++)
		{
			// A random point in the unit sphere is scaled by the curve at i/points and by
			// wVarence. After the rotation below, z lies along the line and is shrunk by
			// zVarenceLimit.
			Vector3 randomValue = UnityEngine.Random.insideUnitSphere * this.varenceCurve.Evaluate((float)i / (float)this.points) * this.wVarence;
			randomValue.z *= this.zVarenceLimit;
			this.mOffsets[i] = Vector3.zero;
			Quaternion rot = Quaternion.LookRotation(this.dir);
			this.mOffsets[i] += rot * Vector3.right * randomValue.x;
			this.mOffsets[i] += rot * Vector3.up * randomValue.y;
			this.mOffsets[i] += rot * Vector3.forward * randomValue.z;
		}
	}
}
