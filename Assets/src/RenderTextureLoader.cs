/*
 * Loads a RenderTexture from Resources into this RawImage and the listed cameras, optionally
 * swapping it for a temporary screen-sized texture when the asset's size differs from the screen.
 * A static list of enabled loaders lets only the last one disabled for a given resource path clear
 * the cameras and image and release or unload the texture.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class RenderTextureLoader : MonoBehaviour
{
    private static List<RenderTextureLoader> instances = new List<RenderTextureLoader>();

    public string renderTextureResourcePath;
    public bool createIfResolutionDifferent;
    public bool setNativeSize;
    public Camera[] targetCameras;
    private RenderTexture tempTexture;
    private RawImage image;

    private void OnEnable()
    {
        RenderTextureLoader.instances.Add(this);
        image = GetComponent<RawImage>();
        RenderTexture defaultTexture = Resources.Load<RenderTexture>(renderTextureResourcePath);

        if (createIfResolutionDifferent)
        {
            if (defaultTexture.width != Screen.width || defaultTexture.height != Screen.height)
            {
                // Keeps the asset's depth and format; a 1024x1024 asset on a 1920x1080 screen gets
                // a 1920x1080 temporary texture.
                tempTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, defaultTexture.depth, defaultTexture.format);
                // This call receives the loaded asset, not the temporary texture.
                Resources.UnloadAsset(defaultTexture);
                defaultTexture = tempTexture;
            }
        }

        image.texture = defaultTexture;
        if (setNativeSize)
        {
            image.SetNativeSize();
        }

        for (int i = 0; i < targetCameras.Length; i++)
        {
            targetCameras[i].targetTexture = defaultTexture;
        }
    }
		
    private void OnDisable() {
        RenderTextureLoader.instances.Remove(this);
        // Another enabled loader with the same path still uses the texture, so cleanup is left to
        // it.
        for (int i = 0; i < RenderTextureLoader.instances.Count; i++) {
            if (RenderTextureLoader.instances[i].renderTextureResourcePath == this.renderTextureResourcePath) {
                return;
            }
        }

        for (int i = 0; i < targetCameras.Length; i++) {
            targetCameras[i].targetTexture = null;
        }

        Texture oldTexture = GetComponent<RawImage>().texture;
        GetComponent<RawImage>().texture = null;

        // Temporary textures go back to the pool; otherwise the loaded asset is unloaded.
        if (tempTexture) {
            RenderTexture.ReleaseTemporary(tempTexture);
            tempTexture = null;
        } else {
            Resources.UnloadAsset(oldTexture);
        }
    }
}
