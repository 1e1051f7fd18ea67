/*
 * Blurs the screen behind one UI canvas. A single persistent blur canvas copies the target's root
 * canvas settings, and the target is reparented into it above a full-screen image drawn with the
 * render material. Meanwhile a command buffer on Menu.canvasCamera copies the frame and blurs it
 * into _GrabBlurTexture. Static state holds a snapshot of the canvas currently moved
 * (unblurredCanvas) and a stack of canvases blurred before it. BlurHighest pushes the current
 * canvas before blurring a new one, and EndBlur restores it and then re-blurs the previous stack
 * top or tears the blur down.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public static class CanvasBlurUtility
{
	/// <summary>
	/// Key under which BeginBlur registers with PerformanceScaler; ResetBlur removes the entry by
	/// the same key.
	/// </summary>
	const string PERFORMANCE_SCALER_KEY = "CanvasBlurring";
	const string BLUR_SHADER = "Hidden/SeparableGlassBlur";
	const string RENDER_SHADER = "Hidden/CanvasBlurMaterial";

	static Canvas blurCanvas;
	static CanvasScaler blurCanvasScaler;
	static Image blurImage;
	static Material blurMaterial;
	static Material renderMaterial;

	static CommandBuffer commandBuffer = null;

	//the information about the unblurred canvas
	static StoredCanvasProperties unblurredCanvas;

	//blurring history
	static Stack<Canvas> blurStack = new Stack<Canvas>();

	static bool isSupported = false;
	/// <summary>
	/// isSupported ends up true only when both hidden shaders are found and report themselves
	/// supported; otherwise BlurHighest returns at once. The materials use HideAndDontSave, so they
	/// are neither saved with scenes nor shown in the hierarchy.
	/// </summary>
	static CanvasBlurUtility()
	{
		var blurShader = Shader.Find(BLUR_SHADER);
		var renderShader = Shader.Find(RENDER_SHADER);
		if (blurShader == null || renderShader == null)
		{
			isSupported = false;
			return;
		}

		blurMaterial = new Material(blurShader);
		blurMaterial.hideFlags = HideFlags.HideAndDontSave;

		renderMaterial = new Material(renderShader);
		renderMaterial.hideFlags = HideFlags.HideAndDontSave;

		if (!blurMaterial.shader.isSupported || !renderMaterial.shader.isSupported)
		{
			isSupported = false;
		}
		else
		{
			isSupported = true;
		}
	}

	/// <summary>
	/// Initialize everything internally.
	/// </summary>
	static void Init()
	{
		// Created on first use and kept across scene loads. Unity's null check also recreates it
		// if the object was destroyed. The child image carries the render material and, like the
		// canvas, sits on the UI_NoBlur layer.
		if (blurCanvas == null)
		{
			GameObject go = new GameObject("BlurCanvas");
			blurCanvas = go.AddComponent<Canvas>();
			blurCanvas.pixelPerfect = false;
			blurCanvas.worldCamera = Menu.canvasCamera_NoBlur;
			blurCanvasScaler = go.AddComponent<CanvasScaler>();

			//make the image
			{
				blurImage = new GameObject("BlurRenderTexture").AddComponent<Image>();
				blurImage.transform.SetParent(go.transform);

				blurImage.material = renderMaterial;
			}

			//set the layers
			go.SetLayersRecursively(LayerMasks.UI_NoBlur);

			//keep it between scenes
			Object.DontDestroyOnLoad(go);
		}
	}

	/// <summary>
	/// Clones the given canvas into the blur canvas and makes the given canvas inactive
	/// </summary>
	/// <param name="canvas"></param>
	static void CloneToBlurCanvas(Canvas canvas)
	{
		Init();

		//save the canvas's properties
		unblurredCanvas = new StoredCanvasProperties();

		var tfm = canvas.transform as RectTransform;

		unblurredCanvas.canvas = canvas;
		unblurredCanvas.originalPosition = canvas.transform.position;
		unblurredCanvas.originalParent = canvas.transform.parent;
		unblurredCanvas.originalSiblingIndex = canvas.transform.GetSiblingIndex();
		unblurredCanvas.isRoot = canvas.isRootCanvas;
		unblurredCanvas.originalLayer = canvas.gameObject.layer;
		unblurredCanvas.originalScene = canvas.gameObject.scene;

		var scaler = canvas.rootCanvas.GetComponent<CanvasScaler>();

		if (scaler != null)
		{
			// Used later to convert the root canvas's on-screen rect back to reference units. For
			// example, a 1920-pixel screen with a 1280 reference width gives 1.5.
			unblurredCanvas.scaleFactor = Screen.width / scaler.referenceResolution.x;
		}
		else
		{
			unblurredCanvas.scaleFactor = 1;
		}

		//CLONE the canvas
		blurCanvas.transform.CopyFrom(canvas.rootCanvas.transform, true);
		blurCanvas.overridePixelPerfect = canvas.rootCanvas.overridePixelPerfect;
		blurCanvas.overrideSorting = canvas.rootCanvas.overrideSorting;
		blurCanvas.pixelPerfect = canvas.rootCanvas.pixelPerfect;
		blurCanvas.planeDistance = canvas.rootCanvas.planeDistance;
		blurCanvas.referencePixelsPerUnit = canvas.rootCanvas.referencePixelsPerUnit;
		blurCanvas.renderMode = canvas.rootCanvas.renderMode;
		blurCanvas.scaleFactor = canvas.rootCanvas.scaleFactor;
		blurCanvas.sortingGridNormalizedSize = canvas.rootCanvas.sortingGridNormalizedSize;
		blurCanvas.sortingLayerID = canvas.rootCanvas.sortingLayerID;
		blurCanvas.sortingLayerName = canvas.rootCanvas.sortingLayerName;
		blurCanvas.sortingOrder = canvas.rootCanvas.sortingOrder;
		blurCanvas.targetDisplay = canvas.rootCanvas.targetDisplay;
		// Set again after the copy so the clone always renders through the no-blur camera rather
		// than the source canvas's camera.
		blurCanvas.worldCamera = Menu.canvasCamera_NoBlur;

		if (scaler != null)
		{
			blurCanvasScaler.defaultSpriteDPI = scaler.defaultSpriteDPI;
			blurCanvasScaler.dynamicPixelsPerUnit = scaler.dynamicPixelsPerUnit;
			blurCanvasScaler.fallbackScreenDPI = scaler.fallbackScreenDPI;
			blurCanvasScaler.matchWidthOrHeight = scaler.matchWidthOrHeight;
			blurCanvasScaler.physicalUnit = scaler.physicalUnit;
			blurCanvasScaler.referencePixelsPerUnit = scaler.referencePixelsPerUnit;
			blurCanvasScaler.referenceResolution = scaler.referenceResolution;
			blurCanvasScaler.scaleFactor = scaler.scaleFactor;
			blurCanvasScaler.screenMatchMode = scaler.screenMatchMode;
			blurCanvasScaler.uiScaleMode = scaler.uiScaleMode;

			// A root canvas's own scaler is switched off while it sits inside the blur canvas,
			// whose scaler now holds the copied settings. TransferCanvasToParent turns it back on
			// when the canvas returns.
			if (unblurredCanvas.isRoot)
			{
				scaler.enabled = false;
			}
		}

		//save the original rect properties
		{
			// The rect is snapshotted before reparenting, because TransferCanvasToParent
			// overwrites these values and later reapplies them.
			unblurredCanvas.anchoredPosition = tfm.anchoredPosition;
			unblurredCanvas.anchoredPosition3D = tfm.anchoredPosition3D;
			unblurredCanvas.anchorMax = tfm.anchorMax;
			unblurredCanvas.anchorMin = tfm.anchorMin;
			unblurredCanvas.offsetMax = tfm.offsetMax;
			unblurredCanvas.offsetMin = tfm.offsetMin;
			unblurredCanvas.pivot = tfm.pivot;
			unblurredCanvas.sizeDelta = tfm.sizeDelta;
		}

		//hide the blurred canvas and place it into here
		TransferCanvasToParent(blurCanvas.transform);
	}

	/// <summary>
	/// Transfers the canvas to the parent.
	/// </summary>
	/// <param name="newParent"></param>
	static void TransferCanvasToParent(Transform newParent)
	{
		// A null parent means the original canvas had none, so it is put back at the root of
		// its original scene, or that its parent was destroyed.
		if (newParent == null)
		{
			if (unblurredCanvas != null && unblurredCanvas.canvas)
			{
				// A parent destroyed meanwhile cannot take the canvas back, so it is destroyed with it.
				if ((object)newParent != null)
				{
					Object.Destroy(unblurredCanvas.canvas.gameObject);
					return;
				}

				// The canvas is detached and moved back into its original scene only if that scene
				// is still loaded. Its sibling order, unit scale, position and layers are then
				// restored.
				var rootTfm = unblurredCanvas.canvas.transform;
				rootTfm.SetParent(null, true);
				if (unblurredCanvas.originalScene.isLoaded)
				{
					SceneManager.MoveGameObjectToScene(rootTfm.gameObject, unblurredCanvas.originalScene);
				}
				rootTfm.SetSiblingIndex(unblurredCanvas.originalSiblingIndex);
				rootTfm.localScale = Vector3.one;
				rootTfm.position = unblurredCanvas.originalPosition;
				unblurredCanvas.canvas.gameObject.SetLayersRecursively(unblurredCanvas.originalLayer);

				var rootScaler = unblurredCanvas.canvas.GetComponent<CanvasScaler>();
				if (rootScaler)
				{
					rootScaler.enabled = true;
				}

				Canvas.ForceUpdateCanvases();
			}
		}
		else
		{
			// Reparents while keeping world position, then reapplies the saved anchors, offsets,
			// pivot and position so the layout matches the snapshot.
			var tfm = unblurredCanvas.canvas.transform as RectTransform;

			var oldRect = tfm.rect;
			tfm.SetParent(newParent, true);
			tfm.localScale = Vector3.one;
			tfm.anchorMax = unblurredCanvas.anchorMax;
			tfm.anchorMin = unblurredCanvas.anchorMin;
			tfm.offsetMax = unblurredCanvas.offsetMax;
			tfm.offsetMin = unblurredCanvas.offsetMin;
			tfm.pivot = unblurredCanvas.pivot;
			tfm.position = unblurredCanvas.originalPosition;

			if (unblurredCanvas.isRoot)
			{
				// For a root canvas the old rect is in screen-scaled units. For example, a width
				// of 1920 divided by a scaleFactor of 1.5 sets 1280.
				tfm.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, oldRect.width / unblurredCanvas.scaleFactor);
				tfm.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, oldRect.height / unblurredCanvas.scaleFactor);
			}

			unblurredCanvas.canvas.gameObject.SetLayersRecursively(newParent.gameObject.layer);
			
			var unblurredCanvasScaler = unblurredCanvas.canvas.GetComponent<CanvasScaler>();
			if (unblurredCanvasScaler)
			{
				// The scaler is enabled only when the canvas is back under its original parent,
				// which keeps it off inside the blur canvas.
				unblurredCanvasScaler.enabled = newParent == unblurredCanvas.originalParent;
			}

			// Forces layout to rebuild now, so the moved canvas is drawn correctly this frame.
			Canvas.ForceUpdateCanvases();
		}
	}

	/// <summary>
	/// Restores the blurred canvas to its original parent, so it can be manipulated again
	/// </summary>
	static void RestoreBlurredCanvas()
	{
		if (unblurredCanvas != null)
		{
			// Clearing the snapshot afterwards makes repeated calls do nothing until a new canvas
			// is cloned.
			TransferCanvasToParent(unblurredCanvas.originalParent);
			unblurredCanvas = null;
		}
	}

	static void ResetBlur()
	{
		// Tears down everything BeginBlur set up: it hides the blur canvas, disables the no-blur
		// camera, removes the command buffer and unregisters the performance scaler.
		blurCanvas.gameObject.SetActive(false);

		Menu.canvasCamera_NoBlur.enabled = false;

		//remove the buffer
		if (commandBuffer != null)
		{
			Menu.canvasCamera.RemoveCommandBuffer(CameraEvent.AfterEverything, commandBuffer);
			commandBuffer = null;
		}

		PerformanceScaler.RemoveScaler(PERFORMANCE_SCALER_KEY, isSupported);
	}

	#region BEGIN
	static void CreateCommandBuffer()
	{
		// The no-blur camera is enabled even when the method returns early. An existing buffer is
		// reused, so a stack of blurs shares a single buffer.
		var camera = Menu.canvasCamera;
		Menu.canvasCamera_NoBlur.enabled = true;

		if (camera == null || commandBuffer != null)
		{
			return;
		}

		commandBuffer = new CommandBuffer();
		commandBuffer.name = "CanvasBlurUtility";

		var tempPass = Shader.PropertyToID("_ScreenCopyTexture");
		// A width and height of -1 request a render texture the size of the camera. The two -2
		// buffers below are half that size, so the blur passes run at reduced resolution.
		commandBuffer.GetTemporaryRT(tempPass, -1, -1, 0, FilterMode.Bilinear);
		commandBuffer.Blit(BuiltinRenderTextureType.CurrentActive, tempPass);

		var rt1 = Shader.PropertyToID("_Temp1");
		var rt2 = Shader.PropertyToID("_Temp2");
		commandBuffer.GetTemporaryRT(rt1, -2, -2, 0, FilterMode.Bilinear);
		commandBuffer.GetTemporaryRT(rt2, -2, -2, 0, FilterMode.Bilinear);

		commandBuffer.Blit(tempPass, rt1);

		commandBuffer.ReleaseTemporaryRT(tempPass);

		// Two rounds of separable blur ping-pong between rt1 and rt2, horizontal then vertical.
		// The first round samples 2 pixels apart and the second 4, widening the blur, and the
		// result ends in rt1.
		commandBuffer.SetGlobalVector("offsets", new Vector4(2.0f / Screen.width, 0, 0, 0));
		commandBuffer.Blit(rt1, rt2, blurMaterial);
		commandBuffer.SetGlobalVector("offsets", new Vector4(0, 2.0f / Screen.height, 0, 0));
		commandBuffer.Blit(rt2, rt1, blurMaterial);

		commandBuffer.SetGlobalVector("offsets", new Vector4(4.0f / Screen.width, 0, 0, 0));
		commandBuffer.Blit(rt1, rt2, blurMaterial);
		commandBuffer.SetGlobalVector("offsets", new Vector4(0, 4.0f / Screen.height, 0, 0));
		commandBuffer.Blit(rt2, rt1, blurMaterial);

		// Exposes the final rt1 as a global texture for shaders to sample.
		commandBuffer.SetGlobalTexture("_GrabBlurTexture", rt1);

		camera.AddCommandBuffer(CameraEvent.AfterEverything, commandBuffer);
	}

	static void BeginBlur()
	{
		// Registers SetSupported and SetUnsupported as callbacks the performance scaler can
		// invoke.
		PerformanceScaler.AddNewScaler(PERFORMANCE_SCALER_KEY, 20, 1, false, SetSupported, SetUnsupported);

		CreateCommandBuffer();

		blurCanvas.gameObject.SetActive(true);
		// The blur canvas draws above its siblings, and the blur image is moved first so it
		// renders behind the reparented canvas.
		blurCanvas.transform.SetAsLastSibling();
		blurImage.transform.SetAsFirstSibling();

		blurImage.rectTransform.SetToFill();
	}

	static void SetSupported()
	{
		isSupported = true;
	}

	static void SetUnsupported()
	{
		// The stack is cleared first, so the EndBlur call below falls through to ResetBlur instead
		// of re-blurring a stacked canvas.
		blurStack.Clear();

		if (unblurredCanvas != null)
		{
			EndBlur(unblurredCanvas.canvas, false);
		}

		isSupported = false;
	}
	#endregion

	#region END

	/// <summary>
	/// Removes all of the blur
	/// </summary>
	public static void EndBlur(Canvas blurredCanvas = null, bool newBlur = false)
	{
		Init();

		//this is going to be invalid anyway
		if (unblurredCanvas != null && unblurredCanvas.canvas != blurredCanvas)
		{
			return;
		}

		// Only reached when no canvas is cloned or the given one is the cloned one. Any other
		// canvas leaves the state untouched.
		RestoreBlurredCanvas();

		//remove destroyed canvases from the top of the stack
		while (blurStack.Count > 0 && blurStack.Peek() == null)
		{
			// Destroyed canvases compare equal to null in Unity and are dropped so they are never
			// re-blurred.
			blurStack.Pop();
		}

		// With newBlur set, BlurHighest is about to blur another canvas, so the stack top is not
		// re-blurred and the effect is not torn down.
		if (!newBlur)
		{
			if (blurStack.Count > 0)
			{
				var stackCanvas = blurStack.Pop();
				BlurHighest(stackCanvas);
			}
			else
			{
				ResetBlur();
			}
		}
	}
	#endregion

	/// <summary>
	/// Snapshot of the canvas currently moved into the blur canvas. It records where the canvas
	/// came from and its rect layout, so TransferCanvasToParent can put it back.
	/// </summary>
	class StoredCanvasProperties
	{
		public Canvas canvas
		{
			get;
			set;
		}
		public Transform originalParent
		{
			get;
			set;
		}
		public int originalSiblingIndex
		{
			get;
			set;
		}
		public Vector3 originalPosition
		{
			get;
			set;
		}
		public Vector2 anchoredPosition
		{
			get;
			set;
		}
		public Vector3 anchoredPosition3D
		{
			get;
			set;
		}
		public Vector2 anchorMax
		{
			get;
			set;
		}
		public Vector2 anchorMin
		{
			get;
			set;
		}
		public Vector2 offsetMax
		{
			get;
			set;
		}
		public Vector2 offsetMin
		{
			get;
			set;
		}
		public Vector2 pivot
		{
			get;
			set;
		}
		public Vector2 sizeDelta
		{
			get;
			set;
		}

		public bool isRoot
		{
			get;
			set;
		}

		public int originalLayer
		{
			get;
			set;
		}

		public Scene originalScene
		{
			get;
			set;
		}

		public float scaleFactor
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Blurs the highest canvas given (if valid), otherwise the top blurred canvas, otherwise fails
	/// </summary>
	/// <param name="except"></param>
	public static void BlurHighest(Canvas except = null)
	{
		if (!isSupported)
		{
			return;
		}

		Init();

		//simulate another blur
		if (unblurredCanvas != null)
		{
			// The currently blurred canvas is restored and pushed, so ending the new blur later
			// re-blurs it.
			var tmp = unblurredCanvas.canvas;

			EndBlur(unblurredCanvas.canvas, true);
			blurStack.Push(tmp);
			unblurredCanvas = null;
		}
		// Without a canvas, only the full-screen blur is started and no canvas is moved.
		if (except)
		{
			CloneToBlurCanvas(except);
		}

		BeginBlur();
	}
}
