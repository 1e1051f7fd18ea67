using UnityEngine;

public class HighlighterTest : MonoBehaviour
{
	public Menu_RectTransformHighlighter.HighlightType type;
	public RectTransform start;
	public RectTransform end;

	public Vector2 center;

	// Use this for initialization
	void Start()
	{
		// Waits one unit of delay so the target rect transforms have been laid out before
		// highlighting. This starts on its own in Start, so it runs in any scene that contains
		// this component.
		ThreadedDelegate.ExecuteDelayed(1, () =>
		{
			Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(start)
				{
					type = type,
					dragStart = start,
					dragEnd = end
				});
		});
	}

	// Update is called once per frame
	void Update()
	{

	}
}
