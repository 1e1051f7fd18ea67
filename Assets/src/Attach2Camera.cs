/*
 * Places this object at offset in the main camera's local space on Start. With parent set it stays
 * a child and follows the camera; without it, it is unparented right away and keeps that world
 * position.
 */
using UnityEngine;

public class Attach2Camera : MonoBehaviour
{
    private Camera c;

    public Vector3 offset = Vector3.zero;
    public bool parent = true;

    void Start()
    {
        c = Camera.main;
        if (parent)
        {
            transform.parent = c.transform;
            transform.localPosition = offset;
        }
        else
        {
            transform.parent = c.transform;
            transform.localPosition = offset;
            transform.parent = null;
        }
    }
}
