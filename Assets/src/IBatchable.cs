using UnityEngine;

/// <summary>
/// A component that PostNavmeshBatcher keeps on batched meshes: its settings string groups the
/// meshes, and Clone copies it onto the combined mesh's object.
/// </summary>
public interface IBatchable
{
    string GetSettings();
    void Clone(GameObject other);
}
