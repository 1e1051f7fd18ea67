/*
 * Component with no members; its attributes let it run in edit mode and allow only one per
 * GameObject.
 */
using UnityEngine;

[ExecuteInEditMode]
[DisallowMultipleComponent]
public class TransformLocker : MonoBehaviour
{
}
