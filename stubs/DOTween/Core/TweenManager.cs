// Stand-in for DOTween (DG.Tweening.Core): holds the running tweens and advances them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        internal static void Add(Tween t)
        {
            EnsureRunner();
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void EnsureRunner()
        {
            if (runner != null)
            {
                return;
            }
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenComponent>();
        }

        /// <summary>
        /// Every tween is advanced from Unity's Update alone here, unlike DOTween, which also
        /// offers late, fixed and manual update types.
        /// </summary>
        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in tweens.ToArray())
            {
                t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
        }

        internal static List<Tween> Find(object targetOrId)
        {
            return tweens.FindAll(t => t.active && (targetOrId == null || t.IsFor(targetOrId)));
        }
    }
}
