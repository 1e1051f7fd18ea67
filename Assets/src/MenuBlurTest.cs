using UnityEngine;

public class MenuBlurTest : MonoBehaviour
{

    public Canvas canvas;
    public RectTransform unblurred;

    private CanvasGroup group;
    private float initX;
	// Use this for initialization
	void Awake ()
	{
        group = unblurred.GetComponent<CanvasGroup>();
	}

    void Start()
    {
        // Start runs after every Awake, so the panel's authored x is read before it is moved to
        // the origin.
        initX = unblurred.anchoredPosition.x;
        unblurred.anchoredPosition = Vector2.zero;
    }

    // Update is called once per frame
    void Update () {
	    
	}
}
