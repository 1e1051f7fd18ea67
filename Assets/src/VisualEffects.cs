using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using TorlaNex.RocketBoy.Utilities;

#if UNITY_EDITOR
using UnityEditor;
#endif

using UnityEngine.Audio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class VisualEffects : CachedMonoBehaviour
{
    static GameObject emptyObject;
    static GameObject emptyAudioObject;
    public VisualEffects source;
    public GameUnitDataDrivenAbility assignedAbility;

    #region Run time variables
    PooledList<TimeoutCoroutine> runningRoutines;
    PooledDictionary<string, float> animationEventTimes;
    PooledDictionary<DataDrivenAbilityEvent, float> abilityEventTimes;
    PooledDictionary<GameObject, int> spawnedPrefabCounts;
    PooledDictionary<string, Transform> cachedCasterTransforms;
    PooledDictionary<AnimationCurve, Keyframe[]> cachedRandomCurveKeyframes;
    #endregion

    [SerializeField]
    public List<AnimationVFX> animationEffects = new List<AnimationVFX>();

    [SerializeField]
    public List<DataDrivenVFX> dataDrivenEffects = new List<DataDrivenVFX>();

    class TimeoutCoroutine : IPooledObject
    {
        public bool isAnimEvent = true;
        public string animEventName = string.Empty;
        public DataDrivenAbilityEvent dataEventType;
        public float timeout = 99999f;
        public bool eventFired = false;

        public bool isPooled { get; set; }

        public void OnPoppedFromPool()
        {
            this.isAnimEvent = true;
            this.animEventName = string.Empty;
            this.dataEventType = (DataDrivenAbilityEvent)35;
            this.timeout = 99999f;
            this.eventFired = false;
        }

        public void OnPushedToPool()
        {
            
        }
    }

    private void Awake()
    {
        if(!emptyObject)
        {
            emptyObject = new GameObject("vfxOffset");
            emptyObject.SetActive(false);
            emptyObject.transform.SetParent(LevelManager.Instance.transform);
        }

        cachedCasterTransforms = PooledDictionary<string, Transform>.Get(1, Comparers.String);
        cachedRandomCurveKeyframes = PooledDictionary<AnimationCurve, Keyframe[]>.Get();
    }

    private void OnEnable()
    {
        runningRoutines = PooledList<TimeoutCoroutine>.Get();
        animationEventTimes = PooledDictionary<string, float>.Get(Comparers.String);
        abilityEventTimes = PooledDictionary<DataDrivenAbilityEvent, float>.Get(DataDrivenAbility.EventComparer);
        spawnedPrefabCounts = PooledDictionary<GameObject, int>.Get();
    }

    private void OnDisable()
    {
        runningRoutines.ReturnToPool();
        animationEventTimes.ReturnToPool();
        abilityEventTimes.ReturnToPool();
        spawnedPrefabCounts.ReturnToPool();

        runningRoutines = null;
        animationEventTimes = null;
        abilityEventTimes = null;
        spawnedPrefabCounts = null;
    }

    private void OnDestroy()
    {
        cachedRandomCurveKeyframes.ReturnToPool();
        cachedCasterTransforms.ReturnToPool();

        cachedCasterTransforms = null;
        cachedRandomCurveKeyframes = null;
    }

    public VisualEffects Clone(GameObject newParent)
    {
        if(mGameObject == newParent)
            return this;
        
        var newVFX = newParent.AddComponent<VisualEffects>();
        newVFX.animationEffects = animationEffects;
        newVFX.dataDrivenEffects = dataDrivenEffects;
        newVFX.source = this;

        for(var i = 0; i < dataDrivenEffects.Count; i++)
        {
            for(var j = 0; j < dataDrivenEffects[i].effects.Count; j++)
            {
                if(dataDrivenEffects[i].effects[j].useRecycler && dataDrivenEffects[i].effects[j].prefab)
                {
                    var numToPool = Mathf.Max(0, 3 - Recycler.GetPoolCount(dataDrivenEffects[i].effects[j].prefab));
                    Recycler.Pool(dataDrivenEffects[i].effects[j].prefab, numToPool);
                }
            }
        }
        
        return newVFX;
    }

    public void ExecuteSequence(GameObject spawner, DataDrivenAbilityEvent type, Vector3? castPosition = null, Transform caster = null, Transform target = null)
    {
        //Explicitly check for null as Destroy on a component can call OnDisable and OnDestroy in the same frame
        if(this == null || !isActiveAndEnabled)
            return;

        abilityEventTimes.AddOrUpdate(type, Time.time);

        if(!castPosition.HasValue)
        {
            if(caster)
                castPosition = caster.position;
            else if(target)
                castPosition = target.position;
        }
        
        for(var i = 0; i < dataDrivenEffects.Count; i++)
        {
            var vfx = dataDrivenEffects[i];
            if(vfx.triggerEvent == type)
            {
                for(var j = 0; j < vfx.executionCount; j++)
                {
                    VisualEffectsManager.Instance.StartCoroutine(ExecuteModuleSequence(j * vfx.executionDelay, vfx.effects, castPosition, caster, target));
                }
            }
        }

        for(var i = 0; i < runningRoutines.Count; i++)
        {
            if(!runningRoutines[i].isAnimEvent && runningRoutines[i].dataEventType == type)
                runningRoutines[i].eventFired = true;
        }
    }

    public void OnAnimationEvent(string eventName)
    {
        animationEventTimes.AddOrUpdate(eventName, Time.time);

        for(var i = 0; i < animationEffects.Count; i++)
        {
            var shouldExecute = false;
            var firstAction = animationEffects[i].effects[0];
            switch(firstAction.action)
            {
                case FXAction.WaitForAnimEventThenSpawn:
                case FXAction.WaitForAnimEvent:
                    if(firstAction.requiredAnimationEvent == eventName)
                        shouldExecute = true;
                    break;
            }

            if(shouldExecute)
            {
                for(var j = 0; j < animationEffects[i].executionCount; j++)
                {
                    VisualEffectsManager.Instance.StartCoroutine(ExecuteModuleSequence(0f, animationEffects[i].effects, mTransform.position, mTransform, mTransform));
                }
            }
        }

        for(var i = 0; i < runningRoutines.Count; i++)
        {
            if(runningRoutines[i].isAnimEvent && runningRoutines[i].animEventName == eventName)
                runningRoutines[i].eventFired = true;
        }
    }

    IEnumerator WaitForTimeoutEvent(TimeoutCoroutine result)
    {
        if(runningRoutines == null)
            yield break;
        
        runningRoutines.Add(result);

        if(result.isAnimEvent && string.IsNullOrEmpty(result.animEventName))
        {
            GLog.LogWarning(GLogCategory.VFX, "FX set to WaitForAnimEvent with no eventName specified", this);
            yield break;
        }

        var timeElapsed = 0f;
        while(!result.eventFired)
        {
            //Explicitly check for null as Destroy on a component can call OnDisable and OnDestroy in the same frame
            if(this == null || !isActiveAndEnabled)
                yield break;

            if(result.timeout > 0)
            {
                var lastTime = float.MinValue;
                if(result.isAnimEvent)
                {
                    if(animationEventTimes.ContainsKey(result.animEventName))
                        lastTime = animationEventTimes[result.animEventName];
                }
                else if(abilityEventTimes.ContainsKey(result.dataEventType))
                    lastTime = abilityEventTimes[result.dataEventType];

                if(Time.time - lastTime <= result.timeout)
                {
                    result.eventFired = true;
                    break;
                }
                else if(timeElapsed >= result.timeout)
                    break;
            }

            yield return Yielders.FixedUpdate;
            timeElapsed += Time.fixedDeltaTime;
        }

        runningRoutines.Remove(result);
        yield break;
    }

    void SetFXAudioProperties(AudioSource audioSource, ModuleFXAction fx)
    {
        if(audioSource == null)
        {
            GLog.LogWarningFormat(GLogCategory.VFX, "FX {0} has a FXAction.PlayAudio action with a prefab that doesn't contain an AudioSource component", fx.comment);
            return;
        }

        if(fx.audioClip == null)
        {
            GLog.LogErrorFormat(GLogCategory.VFX, "Null audio effect {0}", fx.comment);
            return;
        }

        audioSource.clip = fx.audioClip;
        audioSource.outputAudioMixerGroup = fx.audioMixer;
        audioSource.loop = fx.audioLoop;
        audioSource.pitch = fx.audioPitch + UnityEngine.Random.Range(-fx.audioRandomizePitchAmount, fx.audioRandomizePitchAmount);
        audioSource.spatialBlend = fx.audioSpatialBlend;
        audioSource.playOnAwake = false;
        audioSource.volume = 0f;
        audioSource.time = fx.audioStartTime;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.minDistance = fx.audioStartFalloff;
        audioSource.maxDistance = fx.audioEndFalloff;
        DOTween.Kill(audioSource);

        audioSource.DOFade(fx.audioVolume, fx.audioFadeInDuration).SetDelay(fx.delay);

        if(fx.delay > 0)
            audioSource.PlayDelayed(Mathf.Min(fx.delay, fx.audioClip.length));
        else
            audioSource.Play();

        if(!fx.audioLoop)
        {
            if(fx.audioEndTime == 0f)
                fx.audioEndTime = fx.audioClip.length;
            audioSource.DOFade(0f, fx.audioFadeOutDuration).SetDelay(fx.audioEndTime - fx.audioFadeOutDuration + fx.delay);
        }
    }

    public void ClearCachedTransforms()
    {
        if(cachedCasterTransforms != null)
            cachedCasterTransforms.Clear();
    }

    IEnumerator ExecuteModuleSequence(float initialDelay, List<ModuleFXAction> actions, Vector3? castPosition = null, Transform caster = null, Transform target = null)
    {
        yield return Yielders.Seconds(initialDelay);
        
        var previousEffects = PooledDictionary<int, PooledList<SpawnedEffect>>.Get(actions.Count, Comparers.Int);
        var allRoutines = PooledList<Coroutine>.Get(actions.Count * 2);
        var orIndex = -1;

        for(var i = 0; i < actions.Count; i++)
        {
            var fx = actions[i];
            var currentActionIndex = i;

            if(!fx.enabled)
                continue;

            switch(fx.spawnCondition)
            {
                case FXSpawnCondition.HasTarget:
                    if(!target)
                        continue;
                    break;

                case FXSpawnCondition.NoTarget:
                    if(target)
                        continue;
                    break;
            }

            switch(fx.eligibleTargetCondition)
            {
                case FXTargetCondition.Others:
                    if(target == caster)
                        continue;
                    break;

                case FXTargetCondition.Self:
                    if(target != caster)
                        continue;
                    break;
            }

            var chance = UnityEngine.Random.Range(0f, 1f);
            if(chance > fx.executeChance)
                continue;

            var prefab = fx.prefab;
            switch(fx.action)
            {
                case FXAction.Wait:
                    yield return Yielders.Seconds(fx.delay);
                    continue;

                case FXAction.SetEffectParent:
                    if(previousEffects.ContainsKey(fx.parentActionIndex) && previousEffects[fx.parentActionIndex][0].gameObject != null)
                    {
                        var parentAction = previousEffects[fx.parentActionIndex][0].gameObject.transform;
                        Transform newParent = null;
                        switch(fx.parentTarget)
                        {
                            case FXParent.Null:
                                newParent = null;
                                break;

                            case FXParent.Caster:
                            case FXParent.Target:
                                if(fx.parentTarget == FXParent.Caster)
                                {
                                    if(caster == null)
                                    {
                                        GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1} is set to parent to caster: caster is null on object {2}", fx.comment, i, gameObject);
                                        newParent = parentAction.transform.parent;
                                    }
                                    else
                                        newParent = caster;
                                }
                                else if(fx.parentTarget == FXParent.Target)
                                {
                                    if(target == null)
                                    {
                                        GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1} is set to parent to target: target is null on object {2}", fx.comment, i, gameObject);
                                        newParent = parentAction.transform.parent;
                                    }
                                    else
                                        newParent = target;
                                }
                                break;
                        }
                        if(!string.IsNullOrEmpty(fx.parentTransform) && newParent)
                        {
                            var t = newParent.Search(fx.parentTransform);
                            if(t)
                            {
                                newParent = t;
                            }
                        }
                        if(!string.IsNullOrEmpty(fx.parentActionTransform))
                        {
                            var t = parentAction.Search(fx.parentActionTransform);
                            if(t)
                            {
                                parentAction = t;
                                previousEffects[fx.parentActionIndex].Add(new VisualEffects.SpawnedEffect
                                    {
                                        complete = true,
                                        gameObject = parentAction.gameObject,
                                        originalParent = t.parent,
                                        originalPosition = t.localPosition,
                                        originalRotation = t.localRotation,
                                        originalScale = t.localScale
                                    });
                            }
                        }
                        
                        parentAction.transform.parent = newParent;
                        if(newParent)
                        {
                            if(fx.snapToParent)
                            {
                                if(fx.snapToSpace == Space.World)
                                    parentAction.position = newParent.position + fx.snapToParentOffset;
                                else
                                    parentAction.localPosition = fx.snapToParentOffset;
                            }
                            if(fx.inheritStartRotation)
                                parentAction.localRotation = Quaternion.Euler(fx.startOffsetRotation);
                        }
                    }
                    continue;

                case FXAction.ThenSpawn:
                    if(i > 0)
                    {
                        var checkIndex = i - 1;

                        if(actions[i - 1].action == FXAction.OrSpawn)
                            checkIndex = orIndex;

                        if(previousEffects.ContainsKey(checkIndex))
                        {
                            var effects = previousEffects[checkIndex];
                            for(var j = 0; j < effects.Count; j++)
                            {
                                var previousEffect = effects[j];
                                while(!previousEffect.complete)
                                {
                                    yield return null;
                                }
                            }
                        }
                    }
                    break;
                
                case FXAction.OrSpawn:
                    if(orIndex > -1 && orIndex != currentActionIndex)
                        continue;
                    if(orIndex == -1)
                    {
                        var eligibleOrIndices = PooledList<int>.Get();
                        for(var j = i; j < actions.Count; j++)
                        {
                            if(!actions[j].enabled)
                                continue;
                            if(actions[j].action != FXAction.OrSpawn)
                                break;
                            eligibleOrIndices.Add(j);
                        }
                        orIndex = eligibleOrIndices[UnityEngine.Random.Range(0, eligibleOrIndices.Count)];
                        eligibleOrIndices.ReturnToPool();
                    }
                    if(orIndex != currentActionIndex)
                        continue;
                    break;

                case FXAction.WaitForAnimEventThenSpawn:
                    var animEventTimeout = ObjectPool<TimeoutCoroutine>.Get(true);
                    animEventTimeout.isAnimEvent = true;
                    animEventTimeout.eventFired = false;
                    animEventTimeout.animEventName = fx.requiredAnimationEvent;
                    animEventTimeout.timeout = fx.animEventTimeout;
                    yield return VisualEffectsManager.Instance.StartCoroutine(WaitForTimeoutEvent(animEventTimeout));
                    if(!animEventTimeout.eventFired && !fx.forceFireAfterTimeout)
                    {
                        ObjectPool<TimeoutCoroutine>.Return(animEventTimeout);
                        continue;
                    }
                    ObjectPool<TimeoutCoroutine>.Return(animEventTimeout);
                    orIndex = -1;
                    break;

                case FXAction.WaitForAnimEvent:
                    var animEventTimeout2 = ObjectPool<TimeoutCoroutine>.Get(true);
                    animEventTimeout2.isAnimEvent = true;
                    animEventTimeout2.eventFired = false;
                    animEventTimeout2.animEventName = fx.requiredAnimationEvent;
                    animEventTimeout2.timeout = fx.animEventTimeout;
                    yield return VisualEffectsManager.Instance.StartCoroutine(WaitForTimeoutEvent(animEventTimeout2));
                    if(!animEventTimeout2.eventFired && !fx.forceFireAfterTimeout)
                    {
                        ObjectPool<TimeoutCoroutine>.Return(animEventTimeout2);
                        continue;
                    }
                    ObjectPool<TimeoutCoroutine>.Return(animEventTimeout2);
                    orIndex = -1;
                    continue;

                case FXAction.WaitForAbilityEvent:
                    var abilityEventTimeout = ObjectPool<TimeoutCoroutine>.Get(true);
                    abilityEventTimeout.isAnimEvent = false;
                    abilityEventTimeout.dataEventType = fx.waitForAbilityEvent;
                    abilityEventTimeout.timeout = fx.animEventTimeout;
                    yield return VisualEffectsManager.Instance.StartCoroutine(WaitForTimeoutEvent(abilityEventTimeout));
                    if(!abilityEventTimeout.eventFired && !fx.forceFireAfterTimeout)
                    {
                        ObjectPool<TimeoutCoroutine>.Return(abilityEventTimeout);
                        continue;
                    }
                    ObjectPool<TimeoutCoroutine>.Return(abilityEventTimeout);
                    orIndex = -1;
                    continue;

                case FXAction.PlayAudio:
                    if(emptyAudioObject == null)
                    {
                        emptyAudioObject = new GameObject("VFXAudioObject");
                        emptyAudioObject.transform.SetParent(LevelManager.Instance.transform);
                        emptyAudioObject.AddComponent<AudioSource>();
                    }

                    if(prefab == null)
                        prefab = emptyAudioObject;
                    break;
                
                default:
                    break;
            }

            if(fx.action != FXAction.OrSpawn)
                orIndex = -1;

            var spawnCount = (int)UnityEngine.Random.Range(fx.spawnCountMinMax.x, fx.spawnCountMinMax.y);
            for(var j = 0; j < spawnCount; j++)
            {
                GameObject spawnedObject = null;

                Transform parentTransform;
                var position = GetFXLocation(i, fx, fx.startPosition, castPosition, caster, target, fx.startTransform, previousEffects, fx.inheritStartRotation, true, out parentTransform);
                if(fx.snapToNavmesh != Vector3.zero)
                {
                    var navmeshHit = World.ClosestPointOnNavmesh(position);
                    if(fx.snapToNavmesh.x == 1)
                        position.x = navmeshHit.x;
                    if(fx.snapToNavmesh.y == 1)
                        position.y = navmeshHit.y;
                    if(fx.snapToNavmesh.z == 1)
                        position.z = navmeshHit.z;

                }

                var actualOffset = fx.startOffsetPosition;
                if(fx.randomStartOffsetPosition != Vector3.zero)
                    actualOffset += new Vector3(UnityEngine.Random.Range(-fx.randomStartOffsetPosition.x, fx.randomStartOffsetPosition.x), UnityEngine.Random.Range(-fx.randomStartOffsetPosition.y, fx.randomStartOffsetPosition.y), UnityEngine.Random.Range(-fx.randomStartOffsetPosition.z, fx.randomStartOffsetPosition.z));

                if(fx.startOffsetSpace == Space.Self && parentTransform)
                    position = parentTransform.TransformPoint(actualOffset);
                else
                    position += actualOffset;

                var rotation = (fx.inheritStartRotation && parentTransform) ? parentTransform.rotation : prefab.transform.rotation;

                actualOffset = fx.startOffsetRotation;
                if(fx.randomStartOffsetRotation != Vector3.zero)
                    actualOffset += new Vector3(UnityEngine.Random.Range(-fx.randomStartOffsetRotation.x, fx.randomStartOffsetRotation.x), UnityEngine.Random.Range(-fx.randomStartOffsetRotation.y, fx.randomStartOffsetRotation.y), UnityEngine.Random.Range(-fx.randomStartOffsetRotation.z, fx.randomStartOffsetRotation.z));

                if(fx.inheritStartRotation)
                    rotation *= Quaternion.Euler(actualOffset);
                else
                    rotation = Quaternion.Euler(actualOffset);

                var onscreen = UnityEngine.Camera.main.IsPointOnScreen(position, 0.1f);

                if(fx.maxOnscreenSpawns > 0 && fx.currentOnscreenCount >= fx.maxOnscreenSpawns && onscreen)
                    break;
                else if(onscreen) fx.currentOnscreenCount++;
                
                if(fx.useRecycler)
                    spawnedObject = Recycler.Instantiate(prefab, position, rotation);
                else
                    spawnedObject = (GameObject)Instantiate(prefab, position, rotation);

                if(parentTransform)
                {
                    switch(fx.parentToStart)
                    {
                        case FXParentType.Parent:
                            spawnedObject.transform.SetParent(parentTransform);
                            break;

                        case FXParentType.PointConstraint:
                        case FXParentType.PointAndRotateConstraint:
                            var constraint = spawnedObject.GetOrAdd<TransformConstraint>();
                            constraint.target = parentTransform;
                            constraint.positionOffset = fx.startOffsetPosition;
                            constraint.rotationOffset = fx.startOffsetRotation;
                            constraint.position = true;
                            constraint.offsetSpace = fx.startOffsetSpace;
                            constraint.rotation = fx.parentToStart == FXParentType.PointAndRotateConstraint;
                            break;
                    }
                }
                if(fx.useRecycler && fx.stopParticlesOnImpact)
                {
                    var particleSystems = spawnedObject.GetComponentsAndInChildren<ParticleSystem>();
                    for(var k = 0; k < particleSystems.Length; k++)
                    {
                        var emission = particleSystems[k].emission;
                        emission.enabled = true;
                    }
                }
                if(fx.action == FXAction.PlayAudio)
                    SetFXAudioProperties(spawnedObject.GetComponentInChildren<AudioSource>(), fx);
                
                var indexList = PooledList<int>.Get();
                indexList.Add(i);

                var spawnedEffect = ObjectPool<SpawnedEffect>.Get(true);
                spawnedEffect.gameObject = spawnedObject;

                if(fx.action == FXAction.OrSpawn)
                {
                    for(var k = i - 1; k >= 0; k--)
                    {
                        if(actions[k].action != FXAction.OrSpawn)
                            break;
                        indexList.Add(k);
                    }
                    for(var k = i + 1; k < actions.Count; k++)
                    {
                        if(actions[k].action != FXAction.OrSpawn)
                            break;
                        indexList.Add(k);
                    }
                }


                for(var k = 0; k < indexList.Count; k++)
                {
                    var index = indexList[k];

                    if(!previousEffects.ContainsKey(index))
                        previousEffects.Add(index, PooledList<SpawnedEffect>.Get(spawnCount));
                    previousEffects[index].Add(spawnedEffect);
                }

                indexList.ReturnToPool();

                allRoutines.Add(VisualEffectsManager.Instance.StartCoroutine(ExecuteFX(i, fx, castPosition, caster, target, fx.endTransform, spawnedEffect, previousEffects, allRoutines)));
            }
        }

        while (allRoutines.Count > 0)
        {
            yield return allRoutines[0];
            allRoutines.RemoveAt(0);
        }

        
        yield return Yielders.Seconds(1);

        foreach(var list in previousEffects)
        {
            while (list.Value.Count > 0)
            {
                var effect = list.Value[0];
                ObjectPool<SpawnedEffect>.Return(effect);
                list.Value.RemoveAt(0);
            }
            
            list.Value.ReturnToPool();
        }
        
        previousEffects.ReturnToPool();
    }

    IEnumerator ProjectileUpdate(SpawnedEffect spawnedEffect, Transform target, ModuleFXAction fx, Vector3 targetPosition, PooledList<SpawnedEffect> effects)
    {
        var spawnedFX = spawnedEffect.gameObject.transform;
        var easingFunction = EasingFunctions.GetEasingFunction(fx.easeCurve);
        
        var estimatedDuration = Vector3.Distance(spawnedFX.position, targetPosition) / fx.speed;
        estimatedDuration = Mathf.Max(fx.minimumDuration, estimatedDuration);
        
        var elapsedDelta = 0f;

        var currentPosition = spawnedFX.position;
        var matchedYPos = new Vector3(currentPosition.x, targetPosition.y, currentPosition.z);
        var startPosition = spawnedFX.position;
    
        var actualTargetPosition = targetPosition;
        var velocity = actualTargetPosition - currentPosition;

        var dirVector = actualTargetPosition - matchedYPos;

        ProjectileProperties props = ObjectPool<ProjectileProperties>.Get(true);
        props.fx = fx;
        props.spawnedObject = spawnedFX.gameObject;
        props.target = target;
        props.sender = this;
        props.spawnedEffects = effects;
        props.impactPosition = currentPosition;

        spawnedEffect.isProjectile = true;
        spawnedEffect.projectile = props;

        VisualEffectsProjectile projectile = null;
        projectile = spawnedFX.gameObject.GetOrAdd<VisualEffectsProjectile>();
         
        projectile.SetInfo(this, fx, props);
        projectile.enabled = true;

        mGameObject.SendMessageUpwards("OnProjectileSpawned", props, SendMessageOptions.DontRequireReceiver);

        var randomizedCurveX = fx.xRandomizedMovementCurves ? GenerateRandomizedCurve(fx.xVelCurve, fx.xVelMaxCurve) : fx.xVelCurve;
        var randomizedCurveY = fx.yRandomizedMovementCurves ? GenerateRandomizedCurve(fx.yVelCurve, fx.yVelMaxCurve) : fx.yVelCurve;
        var randomizedCurveZ = fx.zRandomizedMovementCurves ? GenerateRandomizedCurve(fx.zVelCurve, fx.zVelMaxCurve) : fx.zVelCurve;

        var rb = projectile.mRigidbody;
        var percentage = 0f;

        while(percentage < 1f && spawnedFX && spawnedFX.gameObject.activeSelf)
        {
            if(projectile && projectile.isFinished)
                yield break;
            
            if(target && target.gameObject.activeSelf && fx.updateTargetPosition)
            {
                actualTargetPosition = target.position;
                targetPosition = actualTargetPosition;
            }
            
            props.impactPosition = currentPosition;
            
            var previousPosition = currentPosition;

            if(!Mathf.Approximately(estimatedDuration, 0f))
                percentage = Mathf.Clamp01(elapsedDelta / estimatedDuration);
            else
                percentage = 0f;

            currentPosition.x = (easingFunction(startPosition.x, actualTargetPosition.x, percentage));
            currentPosition.y = (easingFunction(startPosition.y, actualTargetPosition.y, percentage));
            currentPosition.z = (easingFunction(startPosition.z, actualTargetPosition.z, percentage));

            if(dirVector != Vector3.zero)
            {
                var dirVec = Quaternion.LookRotation(dirVector);
                currentPosition += dirVec * Vector3.right * randomizedCurveX.Evaluate(percentage);
                currentPosition += dirVec * Vector3.up * randomizedCurveY.Evaluate(percentage);
                currentPosition += dirVec * Vector3.forward * randomizedCurveZ.Evaluate(percentage);
            }

            velocity = currentPosition - previousPosition;

            if(fx.lookAtPath && currentPosition != actualTargetPosition && velocity != Vector3.zero)
                spawnedFX.LookAt(spawnedFX.position + velocity);

            props.velocity = velocity;

            if(velocity.sqrMagnitude > 2f)
            {
                var hits = AllocatedArray<RaycastHit>.Get(20);
                var hitCount = Physics.RaycastNonAlloc(previousPosition, velocity, hits, velocity.magnitude);
                for(var i = 0; i < hitCount; i++)
                {
                    projectile.CheckFastCollision(hits[i].collider, hits[i].point);
                }
                AllocatedArray<RaycastHit>.Return(hits);
            }
            
            rb.MovePosition(currentPosition);
            
            if(currentPosition == actualTargetPosition)
                break;

            yield return Yielders.FixedUpdate;
            elapsedDelta += Time.fixedDeltaTime;
        }
        
        mGameObject.SendMessageUpwards("OnProjectileComplete", props, SendMessageOptions.DontRequireReceiver);

        projectile.isFinished = true;
        spawnedEffect.complete = true;

        if(assignedAbility && !assignedAbility.isActiveAndEnabled)
            OnProjectileComplete(props);
    }

    void OnProjectileImpact(ProjectileProperties projectile)
    {
        Recycler.Recycle(projectile.target, true);

        if(projectile.fx.autoDestroy != FXAutoDestroyOption.Projectile_OnImpact)
            return;

        DestroyProjectile(projectile);            
    }

    void OnProjectileComplete(ProjectileProperties projectile)
    {
        Recycler.Recycle(projectile.target, true);

        if(projectile.fx.autoDestroy != FXAutoDestroyOption.Projectile_OnMaxRange && projectile.fx.autoDestroy != FXAutoDestroyOption.Projectile_OnImpact)
            return;

        DestroyProjectile(projectile);
    }

    void DestroyProjectile(ProjectileProperties projectile)
    {
        if(projectile.hasBeenDestroyed)
            return;
        projectile.hasBeenDestroyed = true;
        if(projectile.fx.stopParticlesOnImpact && projectile.spawnedObject)
        {
            var particleSystems = projectile.spawnedObject.GetComponentsAndInChildren<ParticleSystem>();
            for(var k = 0; k < particleSystems.Length; k++)
            {
                var emission = particleSystems[k].emission;
                emission.enabled = false;
            }
        }

        projectile.fx.currentOnscreenCount = Mathf.Max(0, projectile.fx.currentOnscreenCount - 1);
        projectile.projectile.isFinished = true;

        var delay = projectile.fx.destroyDelay;

        var spawnedProjectileObject = projectile.spawnedObject;
        
        if(projectile.spawnedEffects != null)
        {
            for(var k = 0; k < projectile.spawnedEffects.Count; k++)
            {
                var otherFX = projectile.spawnedEffects[k];
                if(otherFX.originalParent && otherFX.gameObject)
                {
                    otherFX.gameObject.transform.SetParent(otherFX.originalParent);
                    otherFX.gameObject.transform.localPosition = otherFX.originalPosition;
                    otherFX.gameObject.transform.localRotation = otherFX.originalRotation;
                    otherFX.gameObject.transform.localScale = otherFX.originalScale;
                }
                otherFX.complete = true;
            }
        }

        if(delay > 0)
            ThreadedDelegate.ExecuteDelayed(delay, () => Recycler.Recycle(spawnedProjectileObject, true));
        else
            Recycler.Recycle(spawnedProjectileObject, true);
    }

    private Vector3 GetFXLocation(int index, ModuleFXAction fx, FXSpawnLocation location, Vector3? castPosition, Transform caster, Transform target, string transformName, PooledDictionary<int, PooledList<SpawnedEffect>> previousEffects, bool inherit, bool isStart, out Transform tForm, Transform projectilePosition = null)
    {   
        var spawnPosition = Vector3.zero;
        tForm = null;

        var useNullTargetBehaviour = false;

        switch(location)
        {
            case FXSpawnLocation.TargetCenter:
            case FXSpawnLocation.CasterCenter:
                tForm = location == FXSpawnLocation.TargetCenter ? target : caster;
                if(tForm)
                {
                    var gameUnit = tForm.GetComponent<GameUnit>();
                    if(gameUnit)
                        spawnPosition = gameUnit.center;
                    else if((gameUnit = tForm.GetComponentInParent<GameUnit>()))
                        spawnPosition = gameUnit.center;
                    else
                    {
                        GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1}: location is set to {2}: transform is not a GameUnit", name, index, location);
                        spawnPosition = tForm.position;
                    }
                }
                else
                    useNullTargetBehaviour = true;
                break;

            case FXSpawnLocation.TargetPosition:
            case FXSpawnLocation.CasterPosition:
                tForm = location == FXSpawnLocation.TargetPosition ? target : caster;
                if(tForm)
                    spawnPosition = tForm.position;
                else
                    useNullTargetBehaviour = true;
                break;

            case FXSpawnLocation.TargetTransform:
            case FXSpawnLocation.CasterTransform:
                tForm = location == FXSpawnLocation.TargetTransform ? target : caster;
                var boneName = transformName;

                if(tForm)
                {
                    if(location == FXSpawnLocation.CasterTransform && cachedCasterTransforms.ContainsKey(boneName) && cachedCasterTransforms[boneName])
                    {
                        tForm = cachedCasterTransforms[boneName];
                        spawnPosition = tForm.position;
                    }
                    else
                    {
                        var boneTransform = tForm.Search(boneName);
                        if(boneTransform)
                        {
                            spawnPosition = boneTransform.position;
                            tForm = boneTransform;

                            if(location == FXSpawnLocation.CasterTransform)
                                cachedCasterTransforms.AddOrUpdate(boneName, tForm);
                        }
                        else
                        {
                            GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1}: location is set to {2}: bone not found {3}", name, index, location, boneName);
                        }
                    }
                }
                else
                    useNullTargetBehaviour = true;
                break;

            case FXSpawnLocation.PreviousEffectPosition:
                var previousIndex = isStart ? fx.startPreviousEffectIndex : fx.endPreviousEffectIndex;
                var found = false;
                while(previousIndex >= 0 && !found)
                {
                    if(previousEffects.ContainsKey(previousIndex))
                    {
                        foreach(var effect in previousEffects[previousIndex])
                        {
                            if(effect.gameObject)
                            {
                                tForm = effect.gameObject.transform;
                                spawnPosition = tForm.position;
                                found = true;
                            }
                        }
                    }
                    previousIndex--;
                }

                if(!found)
                    GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1}: location is set to {2}: no previous effect found", name, index, location);
                break;

            case FXSpawnLocation.CastPosition:
                if(castPosition.HasValue)
                    spawnPosition = castPosition.Value;
                else
                    GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1}: location is set to {2}: cast position is null", name, index, location);
                break;

            case FXSpawnLocation.WorldPosition:
                spawnPosition = Vector3.zero;
                break;

            case FXSpawnLocation.SpawnPosition:
                if(projectilePosition)
                    spawnPosition = projectilePosition.position;
                else
                    GLog.LogWarningFormat(GLogCategory.VFX, "Effect {0} module action {1}: location is set to {2}: projectilePosition is null", name, index, location);
                break;
        }

        if(!useNullTargetBehaviour)
            return spawnPosition;

        var range = 0f;
        if(assignedAbility)
            range = assignedAbility.GetFloatValue(assignedAbility.abilityData.defaultTargeter.targeterShape.range);
        switch(fx.nullTargetBehaviour)
        {
            case NullTargetBehaviour.MaxRangeForward:
                castPosition = projectilePosition ? projectilePosition.position : mTransform.position;
                castPosition = castPosition + mTransform.forward * range;
                break;

            case NullTargetBehaviour.MaxRangeRandom:
                castPosition = projectilePosition ? projectilePosition.position : mTransform.position;

                var xDir = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
                
                xDir.Normalize();

                castPosition = castPosition + xDir * range;
                break;

            case NullTargetBehaviour.AnyRangeRandom:
                castPosition = projectilePosition ? projectilePosition.position : mTransform.position;
                    
                var xDir2 = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));

                castPosition = castPosition + xDir2 * UnityEngine.Random.Range(0, range);
                break;
            
            case NullTargetBehaviour.TargetSelf:
                castPosition = mTransform.position;
                break;

            case NullTargetBehaviour.NoMovement:
                break;

            case NullTargetBehaviour.CastPosition:
                break;
        }

        if(castPosition.HasValue)
            spawnPosition = castPosition.Value;

        return spawnPosition;
    }

    private void OnUnitDied(GameUnit unit, SpawnedEffect spawnedEffect)
    {
        if(!spawnedEffect.complete && spawnedEffect.gameObject && spawnedEffect.gameObject.transform.SearchParents<GameUnit>() == unit && !spawnedEffect.isProjectile)
        {
            spawnedEffect.complete = true;
            Recycler.Recycle(spawnedEffect.gameObject, true);
        }
    }

    private AnimationCurve GenerateRandomizedCurve(AnimationCurve min, AnimationCurve max)
    {
        if(min.length != max.length)
            return min;

        if(!cachedRandomCurveKeyframes.ContainsKey(min))
            cachedRandomCurveKeyframes.Add(min, min.keys);
        if(!cachedRandomCurveKeyframes.ContainsKey(max))
            cachedRandomCurveKeyframes.Add(max, max.keys);
        
        var minKeyframes = cachedRandomCurveKeyframes[min];
        var maxKeyframes = cachedRandomCurveKeyframes[max];
        var randomKeyframes = AllocatedArray<Keyframe>.Get(minKeyframes.Length);

        for(var i = 0; i < randomKeyframes.Length; i++)
        {
            var refKeyframe = minKeyframes[i];
            var maxKeyframe = maxKeyframes[i];
            var time = refKeyframe.time;

            randomKeyframes[i].value = UnityEngine.Random.Range(min.Evaluate(time), max.Evaluate(time));
            randomKeyframes[i].inTangent = UnityEngine.Random.Range(refKeyframe.inTangent, maxKeyframe.inTangent);
            randomKeyframes[i].outTangent = UnityEngine.Random.Range(refKeyframe.outTangent, maxKeyframe.outTangent);
            randomKeyframes[i].tangentMode = UnityEngine.Random.value > 0.5f ? refKeyframe.tangentMode : maxKeyframe.tangentMode;
            randomKeyframes[i].time = refKeyframe.time;
        }

        var result = new AnimationCurve(randomKeyframes);

        AllocatedArray<Keyframe>.Return(randomKeyframes);

        return result;
    }

    [Serializable]
    public class VFXBase
    {
        public string name;
        public float executionDelay = 0f;
        public int executionCount = 1;
    }

    [Serializable]
    public class AnimationVFX : VFXBase
    {
        [SerializeField]
        public List<ModuleFXAction> effects = new List<ModuleFXAction>();
    }

    [Serializable]
    public class DataDrivenVFX : VFXBase
    {
        public DataDrivenAbilityEvent triggerEvent;
        
        [SerializeField]
        public List<ModuleFXAction> effects = new List<ModuleFXAction>();
    }

    [Serializable]
    public class ModuleFXAction
    {
        #region Top Level
        public FXAction action;
        public string comment;
        public FXSpawnLocation startPosition = FXSpawnLocation.CasterCenter;
        public FXSpawnCondition spawnCondition = FXSpawnCondition.Always;
        public FXTargetCondition eligibleTargetCondition;
        #endregion

        #region Cached Positions
        public int startPreviousEffectIndex = 0;
        public int endPreviousEffectIndex = 0;
        #endregion

        #region Start
        public FXSpawnLocation endPosition = FXSpawnLocation.None;
        public NullTargetBehaviour nullTargetBehaviour = NullTargetBehaviour.NoMovement;

        public bool inheritStartRotation = true;
        public string startTransform;
        public string endTransform;

        public Space startOffsetSpace = Space.World;
        public Vector3 startOffsetPosition = Vector3.zero;
        public Vector3 startOffsetRotation = Vector3.zero;

        public Space endOffsetSpace = Space.World;
        public Vector3 endOffsetPosition = Vector3.zero;
        public Vector3 endOffsetRotation = Vector3.zero;
        
        public Vector3 randomStartOffsetPosition = Vector3.zero;
        public Vector3 randomStartOffsetRotation = Vector3.zero;
        
        public Vector3 randomEndOffsetPosition = Vector3.zero;
        public Vector3 randomEndOffsetRotation = Vector3.zero;

        public FXParentType parentToStart = FXParentType.None;
        public FXParentType parentToEnd = FXParentType.None;
        public GameObject prefab;

        public string requiredAnimationEvent = string.Empty;
        public float animEventTimeout = 1f;
        public FXAutoDestroyOption autoDestroy = FXAutoDestroyOption.Off;
        public float destroyDelay = 0;
        public DataDrivenAbilityEvent destroyAbilityEvent;
        #endregion

        #region General
        public float executeChance = 1f;
        public float delay = 0;

        public int parentActionIndex = 0;
        public FXParent parentTarget = FXParent.Null;

        public Vector2 spawnCountMinMax = new Vector2(1, 1);

        public float minimumDuration = 0;
        public float projectileRadius = 0f;

        public FXVisibility offscreenSetting = FXVisibility.HideOffscreen;
        public bool useRecycler = true;
        public bool hitsCollision = false;
        public string destroyAnimationEvent = string.Empty;

        public bool stopParticlesOnImpact = true;

        public FXUnitStatCondition destroyStatCondition;
        public UnitStatType destroyStatType = UnitStatType.CurrentHealth;
        public float destroyStatValue = 0;

        public bool forceFireAfterTimeout = false;
        
        public int maxOnscreenSpawns = 0;
        public int currentOnscreenCount = 0;
        #endregion

        #region Parent
        public string parentActionTransform = string.Empty;
        public string parentTransform = string.Empty;
        #endregion

        #region Audio
        public AudioClip audioClip;
        public AudioMixerGroup audioMixer;
        public float audioVolume = 1f;
        public float audioPitch = 1f;
        public float audioRandomizePitchAmount = 0f;
        public bool audioLoop = false;

        public float audioStartTime = 0f;
        public float audioFadeInDuration = 0f;
        public float audioFadeOutDuration = 0f;
        public float audioEndTime = 1f;

        public float audioSpatialBlend = 0f;
        public float audioStartFalloff = 1f;
        public float audioEndFalloff = 50f;
        #endregion

        #region Parent
        public bool snapToParent = true;
        public Space snapToSpace = Space.Self;
        public Vector3 snapToParentOffset = Vector3.zero;
        #endregion

        #region Projectiles
        public float speed = 50;
        public bool lookAtPath = true;
        public Ease easeType = Ease.Linear;
        public AnimationCurve easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        public bool updateTargetPosition = true;
        public Vector3 snapToNavmesh = Vector3.zero;
        public Vector3 snapToNavmeshEnd = Vector3.zero;

        public bool xRandomizedMovementCurves = true;
        public bool yRandomizedMovementCurves = true;
        public bool zRandomizedMovementCurves = true;
        public AnimationCurve xVelCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,0));
        public AnimationCurve yVelCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,0));
        public AnimationCurve zVelCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,0));
        public AnimationCurve xVelMaxCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,0));
        public AnimationCurve yVelMaxCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,0));
        public AnimationCurve zVelMaxCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,0));

        public DataDrivenAbilityEvent waitForAbilityEvent = DataDrivenAbilityEvent.OnDamage;
        #endregion

        public bool enabled = true;

        public ModuleFXAction Clone()
        {
            var newFX = new ModuleFXAction
            {
                maxOnscreenSpawns = maxOnscreenSpawns,
                
                snapToParent = snapToParent,
	            snapToSpace = snapToSpace,
	            snapToParentOffset = snapToParentOffset,

                minimumDuration = minimumDuration,
                enabled = enabled,
                nullTargetBehaviour = nullTargetBehaviour,
                action = action,
	            animEventTimeout = animEventTimeout,
                autoDestroy = autoDestroy,
                hitsCollision = hitsCollision,
	            comment = comment,
	            delay = delay,
                destroyAnimationEvent = destroyAnimationEvent,
	            destroyDelay = destroyDelay,
	            easeCurve = new AnimationCurve(easeCurve.keys),
	            easeType = easeType,
                endOffsetPosition = endOffsetPosition,
	            endOffsetRotation = endOffsetRotation,
	            endOffsetSpace = endOffsetSpace,
	            endPosition = endPosition,
                endTransform = endTransform,
	            executeChance = executeChance,
	            inheritStartRotation = inheritStartRotation,
	            lookAtPath = lookAtPath,
	            spawnCountMinMax = spawnCountMinMax,
                offscreenSetting = offscreenSetting,
                parentActionIndex = parentActionIndex,
                parentActionTransform = parentActionTransform,
                parentTarget = parentTarget,
                parentToEnd = parentToEnd,
                parentToStart = parentToStart,
                parentTransform = parentTransform,
                prefab = prefab,
                randomEndOffsetPosition = randomEndOffsetPosition,
	            randomEndOffsetRotation = randomEndOffsetRotation,
                randomStartOffsetPosition = randomStartOffsetPosition,
	            randomStartOffsetRotation = randomStartOffsetRotation,
	            requiredAnimationEvent = requiredAnimationEvent,
	            speed = speed,
                startOffsetPosition = startOffsetPosition,
                startOffsetRotation = startOffsetRotation,
                startOffsetSpace = startOffsetSpace,
                startPosition = startPosition,
                startTransform = startTransform,
                spawnCondition = spawnCondition,
                stopParticlesOnImpact = stopParticlesOnImpact,
                useRecycler = useRecycler,
                updateTargetPosition = updateTargetPosition,
                xVelCurve = new AnimationCurve(xVelCurve.keys),
                yVelCurve = new AnimationCurve(yVelCurve.keys),
                zVelCurve = new AnimationCurve(zVelCurve.keys),
                xVelMaxCurve = new AnimationCurve(xVelMaxCurve.keys),
                yVelMaxCurve = new AnimationCurve(yVelMaxCurve.keys),
                zVelMaxCurve = new AnimationCurve(zVelMaxCurve.keys),
                destroyAbilityEvent = destroyAbilityEvent,
                waitForAbilityEvent = waitForAbilityEvent,
                audioClip = audioClip,
                audioMixer = audioMixer,
                audioVolume = audioVolume,
                audioPitch = audioPitch,
                audioRandomizePitchAmount = audioRandomizePitchAmount,
                audioLoop = audioLoop,
                audioStartTime = audioStartTime,
                audioFadeInDuration = audioFadeInDuration,
                audioFadeOutDuration = audioFadeOutDuration,
                audioSpatialBlend = audioSpatialBlend,
                audioStartFalloff = audioStartFalloff,
                audioEndFalloff = audioEndFalloff,
                startPreviousEffectIndex = startPreviousEffectIndex,
                endPreviousEffectIndex = endPreviousEffectIndex,
                snapToNavmesh = snapToNavmesh,
                snapToNavmeshEnd = snapToNavmeshEnd,
                eligibleTargetCondition = eligibleTargetCondition,
                forceFireAfterTimeout = forceFireAfterTimeout,
                audioEndTime = audioEndTime,
                xRandomizedMovementCurves = xRandomizedMovementCurves,
                yRandomizedMovementCurves = yRandomizedMovementCurves,
                zRandomizedMovementCurves = zRandomizedMovementCurves,
                destroyStatCondition = destroyStatCondition,
                destroyStatType = destroyStatType,
                destroyStatValue = destroyStatValue,
                projectileRadius = projectileRadius
            };

            return newFX;
        }
    }

    public enum FXAction
    {
        AndSpawn,
        ThenSpawn,
        OrSpawn,
        Wait,
        SetEffectParent,
        WaitForAnimEventThenSpawn,
        WaitForAnimEvent,
        PlayAudio,
        WaitForAbilityEvent
    }

    public enum NullTargetBehaviour
    {
        MaxRangeForward,
        MaxRangeRandom,
        AnyRangeRandom,
        TargetSelf,
        NoMovement,
        CastPosition
    }

    public enum FXVisibility
    {
        HideOffscreen,
        Always
    }

    public enum FXUnitStatCondition
    {
        Equals,
        GreaterThan,
        LessThan
    }

    public enum FXAutoDestroyOption
    {
        Off,
        Projectile_OnImpact,
        Delayed,
        AfterEntireSequence,
        ParticleSystemDuration,
        ParticleSystemIsAlive,
        AnimationEvent,
        AudioClipCompleted,
        Projectile_OnMaxRange,
        AbilityEvent,
        UnitStatCondition
    }

    public enum FXParentType
    {
        None,
        Parent,
        PointConstraint,
        PointAndRotateConstraint
    }

    public enum FXSpawnCondition
    {
        Always,
        HasTarget,
        NoTarget
    }

    public enum FXTargetCondition
    {
        Any,
        Others,
        Self,
    }

    public enum FXSpawnLocation
    {
        CasterCenter,
        CasterPosition,
        CasterTransform,
        TargetCenter,
        TargetPosition,
        TargetTransform,
        CastPosition,
        PreviousEffectPosition,
        None,
        WorldPosition,
        SpawnPosition
    }

    public enum FXParent
    {
        Null,
        Caster,
        Target
    }

    public class SpawnedEffect : IPooledObject
    {
        public GameObject gameObject;
        public bool complete = false;
        public Transform originalParent;
        public Vector3 originalPosition;
        public Quaternion originalRotation;
        public Vector3 originalScale;

        public bool isProjectile;
        public ProjectileProperties projectile;

        public bool isDone
        {
            get { return !gameObject || !gameObject.activeSelf || complete; }
        }

        public bool isPooled { get; set; }

        public void OnPoppedFromPool()
        {
            isPooled = false;
            complete = false;
        }

        public void OnPushedToPool()
        {
            isPooled = true;
            gameObject = null;
            originalParent = null;
            originalPosition = Vector3.zero;
            originalRotation = Quaternion.identity;
            originalScale = Vector3.zero;
            isProjectile = false;
        }
    }

    public class ProjectileProperties : IPooledObject
    {
        public ModuleFXAction fx;
        public GameObject spawnedObject;
        public Transform target;

        public VisualEffects sender;

        public VisualEffectsProjectile projectile;
        public Vector3 velocity;
        public Vector3 impactPosition;
        public PooledList<SpawnedEffect> spawnedEffects;

        public bool hasBeenDestroyed;

        public bool isPooled { get; set; }

        public void OnPoppedFromPool()
        {
            isPooled = false;
            hasBeenDestroyed = false;
        }

        public void OnPushedToPool()
        {
            isPooled = true;
            fx = null;
            spawnedObject = null;
            target = null;
            sender = null;
            projectile = null;
            velocity = Vector3.zero;
            impactPosition = Vector3.zero;
            spawnedEffects = null;
        }
    }
}
