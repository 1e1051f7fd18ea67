/*
 * Editor-side list of world-space points, drawn as a connected line in pathColor; loopMode is only
 * stored here.
 */
using System.Collections.Generic;
using UnityEngine;


public class PresetPath : CachedMonoBehaviour {
    public enum LoopMode {
        PingPong,
        Loop,
        Stop,
    }
    public LoopMode loopMode = LoopMode.Stop;
    public Color pathColor = Color.red;


    [SerializeField]
    public List<Vector3> pathPoints = new List<Vector3>();

    /// <summary>
    /// A new point goes one unit along +x from the last point, or from this object's position when
    /// the list is empty.
    /// </summary>
    public void AddPoint() {
        if(pathPoints.Count > 0) {
            pathPoints.Add(pathPoints[pathPoints.Count - 1] + Vector3.right);
        } else {
            pathPoints.Add(mTransform.position + Vector3.right);
        }
    }
    public void RemovePoint(int index) {
        pathPoints.RemoveAt(index);
    }
    public void RemovePoint(Vector3 p) {
        // Removes every point equal to p under Vector3's approximate equality.
        pathPoints.RemoveAll((q) => q == p);
    }

    void OnDrawGizmos() {
        for(int i = 1; i < pathPoints.Count; i++) {
            Gizmos.color = pathColor;
            Gizmos.DrawLine(pathPoints[i], pathPoints[i - 1]);
        }
    }
}
