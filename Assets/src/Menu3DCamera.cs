using System;

using UnityEngine;

/// <summary>
/// This component handles the visibility of a 3D cam based on whether or not the menu has been opened.
/// </summary>
public class Menu3DCamera : MonoBehaviour {
    public string targetLayer;

    private Menu parent;

    void Start() {
        parent = transform.SearchParents<Menu>();
        // The camera object follows its menu's visibility through these listeners.
        parent.OnMenuClosed.AddListener((m) => this.gameObject.SetActive(false));
        parent.OnMenuDisplayed.AddListener((m) => this.gameObject.SetActive(true));
        // Detaches from the menu so its UI scaling does not affect the 3D camera; the scale is
        // reset to one afterwards.
        transform.SetParent(null);
        if (!String.IsNullOrEmpty(targetLayer)) {
            transform.SetLayersRecursively(LayerMask.NameToLayer(targetLayer));
        }
        transform.localScale = Vector3.one;
    }

    void Update() {
        // Once the menu is destroyed, this detached object removes itself.
        if (parent == null) {
            Destroy(gameObject);
        }
    }
}
