/*
 * Turns the object every frame, in edit mode too, so its forward axis points at the main camera,
 * or away from it when reverse is set, with world up kept as up. Nothing happens while there is no
 * main camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Camera_Facing : MonoBehaviour
{
    public bool reverse;
    private Transform _Transform;

    void Awake()
    {
        _Transform = transform;
    }

    void Update()
    {
        if (Camera.main)
        {
            Vector3 dif = Camera.main.transform.position - _Transform.position;
            if (reverse)
            {
                dif *= -1;
            }
            Quaternion targetRotation = Quaternion.LookRotation(dif, Vector3.up);

            // Actually do the turning
            _Transform.rotation = targetRotation;
        }
    }
}
