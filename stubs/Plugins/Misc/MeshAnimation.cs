// Stand-in for Mesh Animator: a baked animation clip.
using UnityEngine;

public class MeshAnimation : ScriptableObject
{
    public float length;
}
