// Stand-in for Mesh Animator: plays baked mesh animations; it keeps the current clip, nothing is drawn.
using UnityEngine;

public class MeshAnimator : MonoBehaviour
{
    public MeshAnimation[] animations = new MeshAnimation[0];
    public MeshAnimation currentAnimation;

    public void Crossfade(string animationName, float speed)
    {
        foreach (var animation in animations)
        {
            if (animation != null && animation.name == animationName)
            {
                currentAnimation = animation;
                return;
            }
        }
    }

    public void Pause()
    {
    }
}
