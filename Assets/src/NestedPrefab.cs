/*
 * Keeps one instance of sourcePrefab as a child, in edit mode as well. Update spawns the instance
 * when it is missing and removes it when the source is cleared or differs from currentPrefab,
 * which records where the current copy came from. The copy is flagged DontSave and NotEditable, so
 * it is not saved with the scene. In play mode with runOnceInBuild set, the component disables
 * itself after its first Update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NestedPrefab : MonoBehaviour, ISerializationCallbackReceiver {
    public GameObject   sourcePrefab;

    [HideInInspector]
    public GameObject   displayedObject;

    [HideInInspector]
    public GameObject   currentPrefab;

    public bool         runOnceInBuild  = true;

    protected virtual void Update() {
        
        if (displayedObject == null && sourcePrefab) {
            SpawnPrefab();
        }
        else if ((sourcePrefab == null && displayedObject) || sourcePrefab != currentPrefab) {
            DestroyPrefab(false);
        }

        if (Application.isPlaying && runOnceInBuild) {
            enabled = false;
        }
    }

    protected virtual void SpawnPrefab() {
        DestroyPrefab(false);

        displayedObject             = InstantiatePrefab();
        displayedObject.transform.parent = transform; 
        displayedObject.transform.localScale = Vector3.one;
        displayedObject.name        = sourcePrefab.name;
        displayedObject.SetFlagsRecursively(HideFlags.DontSave | HideFlags.NotEditable);
        currentPrefab               = sourcePrefab;
    }

    protected virtual GameObject InstantiatePrefab() {
        return Instantiate(sourcePrefab, transform.position, transform.rotation) as GameObject;
    }

    protected virtual void DestroyPrefab(bool destroying) {
        if (displayedObject) {
            if (!Application.isPlaying) {
                DestroyImmediate(displayedObject);

                // Runs Update again right away, so a changed source respawns within the same call;
                // this is skipped from OnDestroy so the child is not recreated.
                if (!destroying)
                    Update();
            } else
                Destroy(displayedObject);
        }
    }

    protected virtual void OnDestroy() {
        DestroyPrefab(true);
    }

    public virtual void OnBeforeSerialize() {

    }

    public virtual void OnAfterDeserialize() {
    }
}
