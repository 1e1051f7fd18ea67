/*
 * Exposes the two ends of a LineRenderer as properties. Setters write vertex 0 or 1 and cache the
 * value, and getters return that cache without reading the line. line is fetched in OnEnable,
 * which the setters rely on.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class StretchyLine : MonoBehaviour
{
	[HideInInspector]
	public LineRenderer line;

	private Vector3 mStart;

	private Vector3 mEnd;

	public Vector3 start
	{
		get
		{
			return this.mStart;
		}
		set
		{
			this.line.SetPosition(0, value);
			this.mStart = value;
		}
	}

	public Vector3 end
	{
		get
		{
			return this.mEnd;
		}
		set
		{
			this.line.SetPosition(1, value);
			this.mEnd = value;
		}
	}

	private void OnEnable()
	{
		this.line = base.GetComponent<LineRenderer>();
	}
}
