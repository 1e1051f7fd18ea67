/*
 * Merges the lightmaps of several loaded objects into the global LightmapSettings. Each instance
 * finds or appends its textures in a static list shared by all instances, and stores the index
 * where they start. Every registered instance then re-points its renderers, and the global
 * lightmap array is rebuilt from the shared list. The list is cleared once the last registered
 * instance is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplyLightmap : MonoBehaviour
{
    [System.Serializable]
    public struct RendererInfo
    {
        public Renderer renderer;
        public Vector4 lightmapOffsetScale;
        public int lightmapIndex;
    }

    public LightProbes lightProbes;
    public List<Texture2D> lightmaps = new List<Texture2D>();
    public List<MeshRenderer> ignoreList = new List<MeshRenderer>();
    public List<RendererInfo> renderInfo = new List<RendererInfo>();

    private int lightmapIndexOffset = 0;
    private static List<Texture2D> allLightmaps = new List<Texture2D>();
    private static List<ApplyLightmap> instances = new List<ApplyLightmap>();

    private void Awake()
    {
        // Instances without lightmaps return before registering, so they never touch the shared
        // list or their renderers.
        if (lightmaps.Count == 0)
            return;

        // The first registering instance seeds the list with the scene's existing far lightmaps,
        // skipping entries that have none.
        if(allLightmaps.Count == 0)
        {
            for(int i = 0; i < LightmapSettings.lightmaps.Length; i++)
            {
                if (LightmapSettings.lightmaps[i].lightmapFar)
                {
                    allLightmaps.Add(LightmapSettings.lightmaps[i].lightmapFar);
                }
            }
        }

        instances.Add(this);

        bool foundMatch = false;
        for (int i = 0; i < allLightmaps.Count; i++)
        {
            // Only the first own texture is compared. With a list of [A,B] and own [B,C], the
            // offset becomes 1 and C is not appended.
            if(allLightmaps[i] == lightmaps[0])
            {
                lightmapIndexOffset = i;
                foundMatch = true;
                break;
            }
        }

        if (!foundMatch)
        {
            // New textures go at the end: with 3 textures already listed, own index 0 maps to
            // global index 3.
            lightmapIndexOffset = allLightmaps.Count;
            allLightmaps.AddRange(lightmaps);
        }

        // Every registered instance reapplies its offsets, not just this one.
        for(int i = 0; i < instances.Count; i++)
        {
            instances[i].UpdateMeshes();
        }

        LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
        
        LightmapData[] newLMData = new LightmapData[allLightmaps.Count];
        for(int i = 0; i < allLightmaps.Count; i++){
            newLMData[i] = new LightmapData(){
                lightmapFar = allLightmaps[i],
            };
        }

        LightmapSettings.lightmaps = newLMData;
        LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;
    }

    private void OnDestroy()
    {
        instances.Remove(this);

        // The shared list is cleared only when no registered instance remains.
        if(instances.Count == 0)
        {
            allLightmaps.Clear();
        }
    }

    private void UpdateMeshes()
    {
        // Adjust to match whichever lightmap instance this object will use
        foreach (RendererInfo info in renderInfo)
        {
            if(info.renderer == null)
            {
                GLog.LogWarningFormat("Null renderer on ApplyLightmap script: {0}/{1}", transform.parent, this);
                continue;
            }
            // Global index is offset plus stored index: offset 3 and stored index 1 give lightmap
            // 4.
            info.renderer.lightmapIndex = this.lightmapIndexOffset + info.lightmapIndex;
            info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
        }
    }

	[ContextMenu("Cache Lightmap Data")]
    public void CacheLightmapData() {
	}
}
