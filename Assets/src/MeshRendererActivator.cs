/*
 * Sets enabled on every listed renderer, skipping null or destroyed entries through Unity's
 * object-to-bool check.
 */
using UnityEngine;

public class MeshRendererActivator : MonoBehaviour {
    public MeshRenderer[] renderers;

    public void SetEnabled(bool isEnabled) {
        for (int i = 0; i < renderers.Length; i++) {
            if (renderers[i] == true)
                renderers[i].enabled = isEnabled;
        }
    }
}
