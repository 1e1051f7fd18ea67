using UnityEngine;
using System.Collections;
#pragma warning disable 1591

/// <summary>
/// Holds a lookup texture and blend amount for Amplify Color. The component disables itself on start
/// and clears the effect's lookup texture when destroyed.
/// </summary>
public class AmplifyColorChanger : MonoBehaviour
{
	public Texture2D texture;

	private AmplifyColorEffect col;
	
	public float blendAmount = 1f;

	/// <summary>
	/// Disables itself on the first frame, so only the fields and OnDestroy are active afterwards.
	/// </summary>
	private IEnumerator Start()
	{
		enabled = false;
		yield break;
	}

	void OnDestroy()
	{
		// col is private and never assigned here, so this branch runs only if col is set
		// elsewhere.
		if (col)
		{
			col.LutTexture = null;
		}
	}
}
#pragma warning restore 1591
