/*
 * Relays animation events from the animated object to its parent objects, through
 * SendMessageUpwards and the AnimationEvent C# event, and forwards movement claims and locks to
 * the GameUnit found above it. Most relay methods share one toggle set. The first call with a key
 * forwards and records it, and the next call with that key only clears it, so calls alternate
 * between forwarded and swallowed. Awake must run before any lock call, because it builds the lock
 * key. OnDisable releases the claim and both locks held under that key.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class AnimationEventForwarder : MonoBehaviour
{
    private Animator animator;

    /// <summary>
    /// Resolved anew through SearchParents on every access and never cached, so each method that
    /// uses it twice repeats the lookup.
    /// </summary>
    private GameUnit unit
    {
        get
        {
            return gameObject.SearchParents<GameUnit>();
        }
    }

    private void Awake()
    {
        this.animator = gameObject.GetComponent<Animator>();
        // The instance ID makes the key distinct per component, so unlocking here leaves locks
        // taken under other keys in place.
        mMovementLockString = "AnimationEventForwarder " + GetInstanceID();
    }

    private static Dictionary<string, int> arf;
    /// <summary>
    /// Holds keys whose last call was forwarded; the next call with the same key removes the key
    /// instead of forwarding.
    /// </summary>
    private HashSet<string> triggeredEvents = new HashSet<string>();

    public event Action<string> AnimationEvent;

    /// <summary>
    /// NonSerialized keeps the Awake-built key out of saved scene and prefab data; it stays empty
    /// until Awake runs.
    /// </summary>
    [NonSerialized] public string mMovementLockString = String.Empty;

    private void OnDisable()
    {
        // Releases the claim made with this component as requester and drops both locks, so
        // disabling the object cannot leave the unit locked.
        ReleaseMovement(this);
        if (unit)
        {
            unit.UnlockMovement(mMovementLockString);
            unit.UnlockRotation(mMovementLockString);
        }
    }

    public void OnAnimationEvent(string key)
    {
        // Toggle per key: three calls with "Hit" forward the first and third, while the second
        // only removes "Hit" from the set.
        if(triggeredEvents.Contains(key))
        {
            triggeredEvents.Remove(key);
            return;
        }
        triggeredEvents.Add(key);

        // DontRequireReceiver means no error when no ancestor handles the message; C# subscribers
        // are notified after the upward message.
        SendMessageUpwards("OnAnimationEvent", key, SendMessageOptions.DontRequireReceiver);

        if(AnimationEvent != null)
        {
            AnimationEvent(key);
        }
    }

    /// <summary>
    /// Module names go into the same set as event keys, so an event key equal to a module name
    /// toggles the same entry.
    /// </summary>
    public void ForceModuleExecute(string module)
    {
        if (triggeredEvents.Contains(module))
        {
            triggeredEvents.Remove(module);
            return;
        }
        triggeredEvents.Add(module);

        SendMessageUpwards("ForceModuleExecute", module, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// This method and the relays below use their method name as the key, so the toggle ignores the
    /// argument: SetAlpha(0.2) then SetAlpha(0.8) forwards only 0.2.
    /// </summary>
    public void ShakeCamera(float intensity)
    {
        if (triggeredEvents.Contains("ShakeCamera"))
        {
            triggeredEvents.Remove("ShakeCamera");
            return;
        }
        triggeredEvents.Add("ShakeCamera");

        SendMessageUpwards("ShakeCamera", intensity, SendMessageOptions.DontRequireReceiver);
    }

    // Black, Blue, Clear, Cyan, Gray, Green, Grey, Magenta, Red, White, Yellow
    public void ScreenFlash(string color)
    {
        // The switch is case-sensitive, so names such as "Red", or unknown names, keep this white
        // default; this method has no toggle.
        Color flashColor = Color.white;
        switch (color)
        {
            case "black":
                flashColor = Color.black;
                break;

            case "blue":
                flashColor = Color.blue;
                break;

            case "clear":
                flashColor = Color.clear;
                break;

            case "cyan":
                flashColor = Color.cyan;
                break;

            case "gray":
                flashColor = Color.gray;
                break;

            case "green":
                flashColor = Color.green;
                break;

            case "grey":
                flashColor = Color.grey;
                break;

            case "magenta":
                flashColor = Color.magenta;
                break;

            case "red":
                flashColor = Color.red;
                break;

            case "white":
                flashColor = Color.white;
                break;

            case "yellow":
                flashColor = Color.yellow;
                break;
        }

        // Alpha is forced to 0.5 for every color, so "clear" becomes half-transparent black.
        flashColor.a = 0.5f;
        GameCamera.ScreenFlash(flashColor);
    }

    public void SetAlpha(float alpha)
    {
        if (triggeredEvents.Contains("SetAlpha"))
        {
            triggeredEvents.Remove("SetAlpha");
            return;
        }
        triggeredEvents.Add("SetAlpha");

        SendMessageUpwards("SetAlpha", alpha, SendMessageOptions.DontRequireReceiver);
    }

    public void ParentCamera(string boneName)
    {
        if (triggeredEvents.Contains("ParentCamera"))
        {
            triggeredEvents.Remove("ParentCamera");
            return;
        }
        triggeredEvents.Add("ParentCamera");

        SendMessageUpwards("ParentCamera", boneName, SendMessageOptions.DontRequireReceiver);
    }

    public void UnparentCamera()
    {
        if (triggeredEvents.Contains("UnparentCamera"))
        {
            triggeredEvents.Remove("UnparentCamera");
            return;
        }
        triggeredEvents.Add("UnparentCamera");

        SendMessageUpwards("UnparentCamera", SendMessageOptions.DontRequireReceiver);
    }

    public void ShowIntroOverlay()
    {
        if (triggeredEvents.Contains("ShowIntroOverlay"))
        {
            triggeredEvents.Remove("ShowIntroOverlay");
            return;
        }
        triggeredEvents.Add("ShowIntroOverlay");

        SendMessageUpwards("ShowIntroOverlay", SendMessageOptions.DontRequireReceiver);
    }

    public void SetFocalLength(float length)
    {
        if (triggeredEvents.Contains("SetFocalLength"))
        {
            triggeredEvents.Remove("SetFocalLength");
            return;
        }
        triggeredEvents.Add("SetFocalLength");

        SendMessageUpwards("SetFocalLength", length, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Has no toggle and does nothing without an Animator on this object; after the delay, speed is
    /// set back to 1 rather than to its earlier value.
    /// </summary>
    public void PauseAnimation(float length)
    {
        if (animator)
        {
            animator.speed = 0.0f;
            ThreadedDelegate.ExecuteDelayed(length, delegate
            {
                this.animator.speed = 1.0f;
            }, null);
        }
    }

    /// <summary>
    /// Claims go through only when a unit is found; the parameterless overloads use this component
    /// as requester, which matches the release in OnDisable.
    /// </summary>
    public void ClaimMovement(object requester)
    {
        if(unit) {
            unit.ClaimMovement(requester);
        }
    }

    public void ReleaseMovement(object requester)
    {
        if(unit) {
            unit.ReleaseMovement(requester);
        }
    }

    public void ClaimMovement()
    {
        ClaimMovement(this);
    }

    public void ReleaseMovement()
    {
        ReleaseMovement(this);
    }

    /// <summary>
    /// All lock and unlock calls use the per-instance key built in Awake.
    /// </summary>
    public void LockUnitMovement()
    {
        if (unit)
        {
            unit.LockMovement(mMovementLockString);
        }
    }

    public void UnlockUnitMovement()
    {
        if (unit)
        {
            unit.UnlockMovement(mMovementLockString);
        }
    }

    public void LockUnitRotation()
    {
        if (unit)
        {
            unit.LockRotation(mMovementLockString);
        }
    }

    public void UnlockUnitRotation()
    {
        if (unit)
        {
            unit.UnlockRotation(mMovementLockString);
        }
    }

    public void ClearTarget()
    {
        if (unit)
        {
            unit.ClearTargetFocus();
        }
    }

    public void ShowCharacterIntro()
    {
        if (unit) {
            unit.ShowCharacterIntro(false);
        }
    }
}
