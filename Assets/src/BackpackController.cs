/*
 * Moves an object so it trails a point held at offset in the target's local space. Each frame it
 * steers toward that point and stops steering once within followDistance. It eases toward that
 * velocity, turns to face its motion and spins forward while moving. It bobs up and down while its
 * eased velocity is exactly zero. SetTarget assigns the target and snaps the object behind it at
 * once.
 */
using UnityEngine;

public class BackpackController : CachedMonoBehaviour {
    public Transform target;
    public Vector3 offset = new Vector3(0, 2, 0);
    public float followDistance = 1.0f;
    public float followSpeed = 10.0f;
    public float acceleration = 3.0f;
	
    private Vector3 velocity;
    private Vector3 targetVelocity;

    private void Update() {
        if (target) {
            velocity = (target.TransformPoint(offset) - mTransform.position);
            velocity.Normalize();
            // Inside followDistance the desired velocity becomes zero, so targetVelocity eases
            // toward zero and the object slows down short of the point.
            if(Vector3.Distance(target.TransformPoint(offset), mTransform.position) < followDistance) {
                velocity = Vector3.zero;
            }
            targetVelocity = Vector3.Lerp(targetVelocity, velocity, Time.deltaTime * acceleration);
            if (targetVelocity != Vector3.zero) {
                mTransform.position += targetVelocity * Time.deltaTime * followSpeed;

                Quaternion targetRot = Quaternion.LookRotation(targetVelocity, Vector3.up);
                mTransform.rotation = Quaternion.Slerp(mTransform.rotation, targetRot, Time.deltaTime * acceleration * 6);
                // This extra roll is added after the slerp and grows with speed, so the object
                // tumbles forward faster as it moves quicker.
                mTransform.Rotate(new Vector3((targetVelocity.magnitude * 400 * Time.deltaTime), 0, 0), Space.Self);
            } else {
                mTransform.position += Vector3.up * Mathf.Sin(Time.time * 3) * Time.deltaTime * 0.5f;
            }
        }
    }

    public void SetTarget(Transform target) {
        this.target = target;
        // Here offset is added in world axes, while Update applies it through TransformPoint in
        // the target's local axes.
        mTransform.position = target.position + offset - target.forward * followDistance;
        mTransform.LookAt(target.position + offset);
    }
}
