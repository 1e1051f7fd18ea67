using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Forwards every parameter call to all tracked Animators. With an empty array, every call does
/// nothing.
/// </summary>
public class MultiAnimator : MonoBehaviour {
    public Animator[]       animators       = new Animator[0];

    /// <summary>
    /// Add the specified animator to the list of animators to be tracked.
    /// </summary>
    /// <param name="a">Source animator.</param>
    public void AddAnimator(Animator a) {
        if (a == null)
            return;

        // The array is rebuilt rather than changed in place, so a copy held elsewhere is
        // unaffected.
        List<Animator> anims = new List<Animator>(animators);
        anims.Add(a);
        animators = anims.ToArray();
    }

    /// <summary>
    /// Remove the specified animator from the list of animators to be tracked.
    /// </summary>
    /// <param name="a">Source animator.</param>
    public void RemoveAnimator(Animator a) {
        if (a == null)
            return;

        List<Animator> anims = new List<Animator>(animators);
        // Removes only the first occurrence. An animator added twice stays tracked once.
        anims.Remove(a);
        animators = anims.ToArray();
    }

    /// <summary>
    /// Sets a trigger on all tracked animators by name.
    /// </summary>
    /// <param name="trigger">The name of the trigger to set.</param>
    public void SetTrigger(string trigger) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetTrigger(trigger);
    }

    /// <summary>
    /// Sets a trigger on all tracked animators by Id.
    /// </summary>
    /// <param name="trigger">The Id of the trigger to set.</param>
    public void SetTrigger(int trigger) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetTrigger(trigger);
    }

    /// <summary>
    /// Set a combined float property to the value on all tracked animators.
    /// </summary>
    /// <param name="name">The name of the property to set.</param>
    /// <param name="value">The desired value.</param>
    public void SetFloat(string name, float value) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetFloat(name, value);
    }

    /// <summary>
    /// Set a combined float property to the value on all tracked animators.
    /// </summary>
    /// <param name="index">The index of the property to set.</param>
    /// <param name="value">The desired value.</param>
    public void SetFloat(int index, float value) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetFloat(index, value);
    }

    /// <summary>
    /// Set a combined integer property to the value on all tracked animators.
    /// </summary>
    /// <param name="name">The name of the property to set.</param>
    /// <param name="value">The desired value.</param>
    public void SetInteger(string name, int value) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetInteger(name, value);
    }

    /// <summary>
    /// Set a combined integer property to the value on all tracked animators.
    /// </summary>
    /// <param name="index">The index of the property to set.</param>
    /// <param name="value">The desired value.</param>
    public void SetInteger(int index, int value) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetInteger(index, value);
    }

    /// <summary>
    /// Set a combined boolean property to the value on all tracked animators.
    /// </summary>
    /// <param name="name">The name of the property to set.</param>
    /// <param name="value">The desired value.</param>
    public void SetBool(string name, bool value) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetBool(name, value);
    }

    /// <summary>
    /// Set a combined boolean property to the value on all tracked animators.
    /// </summary>
    /// <param name="index">The index of the property to set.</param>
    /// <param name="value">The desired value.</param>
    public void SetBool(int index, bool value) {
        for (int i = 0; i < animators.Length; i++)
            animators[i].SetBool(index, value);
    }
}
