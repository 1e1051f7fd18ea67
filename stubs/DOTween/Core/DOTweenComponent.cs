// Stand-in for DOTween (DG.Tweening.Core): the hidden runner that DOTween puts on a DontDestroyOnLoad
// GameObject; each frame of the Unity stand-in it advances the tweens.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }
}
