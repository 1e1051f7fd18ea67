/*
 * Adds extra materials to renderers around this object while it is enabled, and removes them
 * again. OnEnable starts CheckRenderers for the chosen renderer type. After a short wait it
 * searches parents, then children, then the parent's children, builds appliedMaterials once (as
 * copies when createMaterialInstance is set), and appends any that a renderer lacks. A positive
 * durationOverride removes them after that many seconds; OnDisable removes them too.
 * RemoveMaterials does nothing unless removeOnDisable is set.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MaterialApplicator : MonoBehaviour
{
    public RendererType applyType;

    public Material[] materialsToApply;

    public bool createMaterialInstance;

    public float durationOverride;

    [ReadOnly()]
    public Renderer[] targetRenderers;

    [ReadOnly()]
    public Material[] appliedMaterials;

    public bool removeOnDisable = true;

    void OnEnable()
    {
        switch (applyType)
        {
            case RendererType.MeshRenderer:
                StartCoroutine(CheckRenderers<MeshRenderer>());
                break;
            case RendererType.SkinnedMeshRenderer:
                StartCoroutine(CheckRenderers<SkinnedMeshRenderer>());
                break;
        }
    }

    private IEnumerator CheckRenderers<T>() where T : Renderer
    {
        // The search only starts 0.05 s after enable.
        yield return Yielders.Seconds(0.05f);
        // GetComponentsInParent includes this object itself; each later search runs only if the
        // previous one found nothing.
        targetRenderers = GetComponentsInParent<T>();
        if (targetRenderers.Length == 0)
        {
            targetRenderers = GetComponentsInChildren<T>();
            if (targetRenderers.Length == 0 && transform.parent)
            {
                targetRenderers = transform.parent.gameObject.GetComponentsInChildren<T>();
            }
        }
        if (targetRenderers.Length == 0)
        {
            yield return Yielders.EndOfFrame;
        }
        if (targetRenderers == null || targetRenderers.Length == 0)
        {
            GLog.LogWarning(GLogCategory.GENERAL,"Unable to find renderers to apply", this);
            this.enabled = false;
        }
        else
        {
            // Built only when empty, so a later enable reuses the same materials and instances.
            if (appliedMaterials.Length == 0)
            {
                appliedMaterials = new Material[materialsToApply.Length];
                for (int i = 0; i < materialsToApply.Length; i++)
                {
                    if (createMaterialInstance)
                    {
                        appliedMaterials[i] = new Material(materialsToApply[i]);
                    }
                    else
                    {
                        appliedMaterials[i] = materialsToApply[i];
                    }
                }
            }

            for (int i = 0; i < targetRenderers.Length; i++)
            {
                var mats = PooledList<Material>.Get();
                mats.AddRange(targetRenderers[i].sharedMaterials);
                for (int j = 0; j < appliedMaterials.Length; j++)
                {
                    // Skips materials the renderer already has: [A, B] plus [B, C] becomes [A, B,
                    // C].
                    if (!mats.Contains(appliedMaterials[j]))
                    {
                        mats.Add(appliedMaterials[j]);
                    }
                }
                // A new array is assigned, and the pooled list goes back to the pool right after.
                targetRenderers[i].sharedMaterials = mats.ToArray();
                mats.ReturnToPool(false);
            }

            if (durationOverride > 0f)
            {
                // With durationOverride at zero or below, the materials stay until disable.
                yield return Yielders.Seconds(durationOverride);
                this.RemoveMaterials();
            }
        }
    }

    /// <summary>
    /// List.Remove takes out the first match of each applied material: [A, B, C] minus [B, C]
    /// leaves [A].
    /// </summary>
    private void RemoveMaterials()
    {
        if (removeOnDisable && appliedMaterials != null && appliedMaterials.Length > 0)
        {
            for (int k = 0; k < targetRenderers.Length; k++)
            {
                var materialList = PooledList<Material>.Get();

                materialList.AddRange(targetRenderers[k].sharedMaterials);
                for (int i = 0; i < appliedMaterials.Length; i++)
                {
                    materialList.Remove(appliedMaterials[i]);
                }
                targetRenderers[k].sharedMaterials = materialList.ToArray();

                materialList.ReturnToPool(false);
            }
        }
    }

    void OnDisable()
    {
        // Materials come off before the coroutines stop, so this also covers a disable that
        // happens during the duration wait.
        RemoveMaterials();
        this.StopAllCoroutines();
    }

    /// <summary>
    /// Selects which renderer component type CheckRenderers searches for.
    /// </summary>
    public enum RendererType
    {
        SkinnedMeshRenderer,
        MeshRenderer
    }
}
