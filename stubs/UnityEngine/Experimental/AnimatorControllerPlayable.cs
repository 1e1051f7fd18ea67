// Stand-in for the Unity engine (UnityEngine.Experimental.Director, Unity 5.x): AnimatorControllerPlayable,
// named in StateMachineBehaviour overrides; plain.
namespace UnityEngine.Experimental.Director
{
    public class AnimatorControllerPlayable
    {
    }
}
