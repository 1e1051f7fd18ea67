/*
 * Keeps this circle in GLCircleDrawer's shared list while enabled; Awake and OnEnable both add it,
 * and the drawer skips duplicates.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GLCircle : CachedMonoBehaviour {
	public float radius = 5f;
	public Color color = Color.white;
	public float step = 0.01f;

	void Awake() {
        GLCircleDrawer.AddCircle(this);
	}

    void OnEnable() {
        GLCircleDrawer.AddCircle(this);
    }

    void OnDisable() {
        GLCircleDrawer.RemoveCircle(this);
    }

    void OnDestroy() {
        GLCircleDrawer.RemoveCircle(this);
    }
}
