using UnityEngine;
using System.Collections.Generic;

public class MultiAnimation : MonoBehaviour {
    public Animation[]              animators       = new Animation[0];
    /// <summary>
    /// Index-aligned with animators, holding the last state started on each one. It is reset
    /// whenever the list changes.
    /// </summary>
    public AnimationState[]         currentAnims    = new AnimationState[0];

    /// <summary>
    /// Add the specified animator to the list of animations to be tracked.
    /// </summary>
    /// <param name="a">Source animator.</param>
    public void AddAnimator(Animation a) {
        if (a == null)
            return;

        List<Animation> anims = new List<Animation>(animators);
        anims.Add(a);
        // Also prunes destroyed animations, which compare equal to null in Unity. Duplicates are
        // not prevented.
        anims.RemoveAll(
            q => q == null
        );
        animators = anims.ToArray();
        // Recreated at the new length, which discards every tracked state.
        currentAnims = new AnimationState[animators.Length];
    }

    /// <summary>
    /// Remove the specified animator from the list of animations to be tracked.
    /// </summary>
    /// <param name="a">Source animator.</param>
    public void RemoveAnimator(Animation a) {
        if (a == null)
            return;

        List<Animation> anims = new List<Animation>(animators);
        anims.Remove(a);
        anims.RemoveAll(
            q => q == null
        );
        animators = anims.ToArray();
        currentAnims = new AnimationState[animators.Length];
    }

    /// <summary>
    /// Play all child animators.
    /// </summary>
    public void Play() {
        // Re-enables components that Stop or Pause turned off. Without it, Play would not advance.
        Resume();

        for (int i = 0; i < animators.Length; i++)
            animators[i].Play();
    }

    /// <summary>
    /// Play a specific clip on all child animators.
    /// </summary>
    /// <param name="anim">Clip.</param>
    public void Play(string anim) {
        Resume();

        for (int i = 0; i < animators.Length; i++) {
            // Animators without the clip are skipped, and their currentAnims entry keeps its
            // earlier value.
            if (animators[i].GetClip(anim)) {
                animators[i].Play(anim);
                currentAnims[i] = animators[i][anim];
            }
        }
    }

    /// <summary>
    /// Crossfade a clip on all child animators.
    /// </summary>
    /// <param name="anim">Clip.</param>
    public void Crossfade(string anim, float speed = 0.1f) {
        Resume();

        for (int i = 0; i < animators.Length; i++) {
            if (animators[i].GetClip(anim)) {
                animators[i].CrossFade(anim, speed);
                currentAnims[i] = animators[i][anim];
            }
        }
    }

    /// <summary>
    /// Stop all child animators.
    /// </summary>
    public void Stop() {
        for (int i = 0; i < animators.Length; i++) {
            // Unlike Pause, this also disables every state on the animation, not only the
            // component.
            foreach (AnimationState s in animators[i])
                s.enabled = false;
            animators[i].enabled = false;   
        }
    }

    /// <summary>
    /// Resume all child animators.
    /// </summary>
    public void Resume() {
        for (int i = 0; i < animators.Length; i++)
            animators[i].enabled = true;
    }

    /// <summary>
    /// Pause all child animators.
    /// </summary>
    public void Pause() {
        for (int i = 0; i < animators.Length; i++)
            animators[i].enabled = false;
    }

    /// <summary>
    /// Sets a custom speed on a specific clip on all child animators.
    /// </summary>
    /// <param name="anim">Clip</param>
    /// <param name="speed">Custom animation speed</param>
    public void SetAnimationSpeed(string anim, float speed) {
        for (int i = 0; i < animators.Length; i++) {
            if (animators[i].GetClip(anim))
                animators[i][anim].speed = speed;
        }
    }

    /// <summary>
    /// Sets a custom length on a specific clip on all child animators.
    /// </summary>
    /// <param name="anim">Clip</param>
    /// <param name="length">The custom length of the animation</param>
    public void SetAnimationLength(string anim, float length) {
        for (int i = 0; i < animators.Length; i++) {
            if (animators[i].GetClip(anim))
                animators[i][anim].speed = animators[i][anim].length / length;
        }
    }

    /// <summary>
    /// Sets the animation time on a specific clip on all child animators
    /// </summary>
    /// <param name="anim">Clip</param>
    /// <param name="time">The time to set the animation to</param>
    public void SetAnimationTime(string anim, float time) {
        for (int i = 0; i < animators.Length; i++) {
            if (animators[i].GetClip(anim))
                animators[i][anim].time = time;
        }
    }

    /// <summary>
    /// Gets the animation length of a specific clip from the first child animator that has it
    /// </summary>
    /// <param name="anim">Anim.</param>
    public float GetAnimationLength(string anim) {
        // The first animator in array order that has the clip decides the result.
        for (int i = 0; i < animators.Length; i++) {
            if (animators[i].GetClip(anim))
                return animators[i][anim].length;
        }

        // Returned when no tracked animator has the clip.
        return 0;
    }
}
