/*
 * Runs one spawned effect through its lifetime inside a coroutine. When the action names an end
 * location, the end point is resolved, offset and handed to ProjectileUpdate, and the routine ends
 * there. Otherwise it waits as the autoDestroy option says: a delay, the particle systems dying
 * out, the audio stopping, or an animation or ability event. It then marks the effect complete and
 * recycles or destroys the object. The Off option marks it complete at once and leaves the object
 * in place.
 */
using System.Collections;
using UnityEngine;

public partial class VisualEffects
{
    /// <summary>
    /// Runs one spawned effect of a module action to its end. With an end location it travels
    /// there as a projectile (which then destroys itself as autoDestroy says); otherwise it stays
    /// until its autoDestroy option lets it go, and is then recycled.
    /// </summary>
    IEnumerator ExecuteFX(int index, ModuleFXAction fx, Vector3? castPosition, Transform caster, Transform target, string endTransform, SpawnedEffect spawnedEffect, PooledDictionary<int, PooledList<SpawnedEffect>> previousEffects, PooledList<Coroutine> allRoutines)
    {
        var spawnedObject = spawnedEffect.gameObject;

        if(fx.endPosition != FXSpawnLocation.None)
        {
            Transform endParent;
            var endPosition = GetFXLocation(index, fx, fx.endPosition, castPosition, caster, target, endTransform, previousEffects, false, false, out endParent, spawnedObject.transform);
            // In Self space with an end parent found, the offset is read in that parent's local
            // space and replaces the resolved position. Otherwise it is added as a world offset.
            if(fx.endOffsetSpace == Space.Self && endParent)
                endPosition = endParent.TransformPoint(fx.endOffsetPosition);
            else
                endPosition += fx.endOffsetPosition;

            yield return ProjectileUpdate(spawnedEffect, target, fx, endPosition, previousEffects[index]);
            yield break;
        }

        switch(fx.autoDestroy)
        {
            case FXAutoDestroyOption.Off:
                spawnedEffect.complete = true;
                yield break;

            case FXAutoDestroyOption.Delayed:
                yield return Yielders.Seconds(fx.destroyDelay);
                break;

            case FXAutoDestroyOption.ParticleSystemIsAlive:
                var particleSystems = spawnedObject.GetComponentsAndInChildren<ParticleSystem>();
                // Each particle system is waited on in turn. The wait also stops early once the
                // object is destroyed or deactivated.
                for(var k = 0; k < particleSystems.Length; k++)
                {
                    while(spawnedObject && spawnedObject.activeSelf && particleSystems[k].IsAlive(true))
                        yield return null;
                }
                break;

            case FXAutoDestroyOption.AudioClipCompleted:
                var audioSource = spawnedObject.GetComponentInChildren<AudioSource>();
                while(audioSource && audioSource.isPlaying)
                    yield return null;
                break;

            case FXAutoDestroyOption.AnimationEvent:
            case FXAutoDestroyOption.AbilityEvent:
                // The timeout object comes from ObjectPool and goes back to it after the wait. Its
                // fields are reset here because a pooled object may carry values from an earlier
                // use.
                var timeout = ObjectPool<TimeoutCoroutine>.Get(true);
                timeout.isAnimEvent = fx.autoDestroy == FXAutoDestroyOption.AnimationEvent;
                timeout.eventFired = false;
                timeout.animEventName = fx.destroyAnimationEvent;
                timeout.dataEventType = fx.destroyAbilityEvent;
                timeout.timeout = 99999f;
                yield return VisualEffectsManager.Instance.StartCoroutine(WaitForTimeoutEvent(timeout));
                ObjectPool<TimeoutCoroutine>.Return(timeout);
                break;

            default:
                yield return Yielders.Seconds(fx.destroyDelay);
                break;
        }

        // Completion is flagged before the object goes away. Passing true to Recycle parks the
        // object under the recycler's own root, so it outlives its current parent.
        spawnedEffect.complete = true;
        if(spawnedObject)
        {
            if(fx.useRecycler)
                Recycler.Recycle(spawnedObject, true);
            else
                Destroy(spawnedObject);
        }
    }
}
