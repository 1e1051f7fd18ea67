/*
 * Manages UI menu screens that are loaded as prefabs from Resources and tracked in one static set
 * of live instances. Display loads a prefab, reuses a matching instance or creates a new one, and
 * parents it under a persistent active root. Depending on the new menu's flags, it then closes,
 * hides or disables input on the other menus, pushing the hidden or disabled ones onto two static
 * stacks. When a menu is destroyed, OnDestroy pops the top of each stack to bring those menus back
 * and restores the game camera. Awake creates the shared UI cameras once, and Close parks a menu
 * under an inactive root, destroying it unless it is reusable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasGroup))]
public abstract class Menu : CachedMonoBehaviour
{
   /// <summary>
   /// A serializable UnityEvent that passes the menu, so listeners can be wired in the inspector;
   /// ResetState invokes OnMenuDisplayed and OnDestroy invokes OnMenuClosed.
   /// </summary>
   [Serializable]
   public class MenuEvent : UnityEngine.Events.UnityEvent<Menu>
   {

   }

   [Header("Base Class")]
   public bool allowClickThrough = true;
   public bool allowNotificationMenu = true;
   /// <summary>
   /// Either this flag or reusableInstance makes Display look for a live instance of the exact same
   /// type before it instantiates a new one.
   /// </summary>
   public bool singleInstance;
   /// <summary>
   /// When an instance of the same type is found, it is closed instead of reused, and a fresh copy
   /// is instantiated.
   /// </summary>
   public bool destroyOnDuplicate;
   /// <summary>
   /// Close keeps a reusable menu alive under the inactive root instead of destroying it; Awake
   /// clears this flag when blurBackground is set.
   /// </summary>
   public bool reusableInstance;
   /// <summary>
   /// Display hides every other menu except overrideDeactivation ones, and closing this menu
   /// through destruction re-enables the ones that were active.
   /// </summary>
   public bool deactivateOthers;
   public bool destroyOthers;
   public bool dontDestroyOnLoad;
   /// <summary>
   /// OnDestroy turns the game camera back on only if no other live menu also has this flag.
   /// </summary>
   public bool disableGameCamera;
   public bool cleanupSprites;
   /// <summary>
   /// Exempts this menu from being closed, hidden or made non-interactable when another menu is
   /// displayed.
   /// </summary>
   public bool overrideDeactivation;
   public bool blurBackground;

   [HideInInspector]
   public bool isActive;

   public MenuEvent OnMenuDisplayed;
   public MenuEvent OnMenuClosed;

   /// <summary>
   /// Created by the first Awake; every menu canvas is switched to ScreenSpaceCamera and rendered
   /// through this camera.
   /// </summary>
   public static Camera canvasCamera
   {
      get; private set;
   }

   /// <summary>
   /// A copy of canvasCamera with depth one higher that renders only the UI_NoBlur layer.
   /// </summary>
   public static Camera canvasCamera_NoBlur
   {
      get; private set;
   }
   
   /// <summary>
   /// Created on first use by TransferToActiveRoot and kept across scene loads.
   /// </summary>
   public static Transform uiRoot
   {
      get; private set;
   }

   public static Transform inactiveUIRoot
   {
      get; private set;
   }

   /// <summary>
   /// Each Menu adds itself here in Awake and is removed in OnDestroy. Entries can be destroyed
   /// objects, which is why the loops use Unity null checks.
   /// </summary>
   protected static HashSet<Menu> mMenuInstances = new HashSet<Menu>();

   /// <summary>
   /// Each entry is the list of menus that one deactivateOthers menu hid. Display pushes an entry
   /// and OnDestroy pops the top one, whichever menu pushed it.
   /// </summary>
   protected static List<List<Menu>> enabledMenuStack = new List<List<Menu>>();
   protected static List<List<Menu>> clickableMenuStack = new List<List<Menu>>();

   protected CanvasGroup canvasGroup;
   protected Canvas canvas;

   /// <summary>
   /// Set on application quit so OnDestroy skips all restore work during shutdown.
   /// </summary>
   protected bool isShuttingDown;
   protected bool isDestroying;

   /// <summary>
   /// Returns null if Display failed or if the loaded menu is not a T.
   /// </summary>
   public static T Display<T>(string menuName, bool destroyOthers = false) where T : Menu
   {
      return Display(menuName, destroyOthers) as T;
   }

   public static T Display<T>(bool destroyOthers = false) where T : Menu
   {
      // The resource name is the type's full name, namespace included; for example, a MainMenu
      // type with no namespace loads "UI/Menus/MainMenu".
      return Display(typeof(T).ToString(), destroyOthers) as T;
   }

   /// <summary>
   /// <para>Displays a menu.</para>
   /// <para> </para>
   /// <para>Behaviour is defined by the desired menu's <see cref="Menu.singleInstance">
   /// Single Instance</see>, <see cref="Menu.destroyOnDuplicate">
   /// Destroy On Duplicate</see> and <see cref="Menu.reusableInstance">Reusable Instance
   /// </see> properties. If these are set to <see langword="false"/>, it will always create
   /// a new instance when called, otherwise it will only create a new instance if there
   /// isn't an instance with the same type currently active.</para>
   /// <para> </para>
   /// <para>Even though this method returns an instance of the menu once it's created,
   /// it's recommended that instead of keeping track of the instance, users call statically
   /// <see cref="Find {T}"/> to get the instance of the desired menu type or null if it's
   /// currently not displayed.</para>
   /// <para> </para>
   /// <para>Please note that menus will display according to the hierarchy order in the
   /// <see cref="uiRoot">UI Root</see> (e.g. if a menu is on top of another one, it will be
   /// rendered as such and will have a lower priority when the user inputs). This can still
   /// be overriden by setting the shared use camera to Overlay by default. If the menu was
   /// set up as per the template (e.g. blur with a background image), the rendering order
   /// should be correct</para>
   /// </summary>
   /// <param name="menuName">Name of the menu</param>
   /// <param name="destroyOthers">If true, destroys other instances that are <see
   /// cref="reusableInstance"> reusable </see> or <see cref="singleInstance">single
   /// instance</see></param>
   /// <returns>The instance of the displayed menu</returns>
   public static Menu Display(string menuName, bool destroyOthers = false)
   {
      try
      {
         // A missing prefab leaves this null, so the next line throws and the catch below returns
         // null.
         var requestedInstance = Resources.Load<Menu>("UI/Menus/" + menuName);
         var prefab = requestedInstance.gameObject;
         // The snapshot is taken before anything is opened or closed, so the loops below all see
         // the same menus. A newly instantiated menu registers itself in Awake, so it is not in
         // this list.
         var processingMenus = mMenuInstances.Where((i) => { return i != null; }).ToList();
         GameObject displayedInstance = null;

         // Only the first match is reused because of the break. With destroyOnDuplicate, every
         // match is closed with no break, and a new instance follows.
         if (requestedInstance.singleInstance || requestedInstance.reusableInstance)
         {
            foreach (var instance in processingMenus)
            {
               if (instance == null)
                  continue;

               // This is an exact type comparison, so subclasses of the requested menu do not
               // match.
               if (instance.GetType() == requestedInstance.GetType())
               {
                  if (requestedInstance.destroyOnDuplicate)
                  {
                     instance.Close();
                  }
                  else
                  {
                     displayedInstance = instance.gameObject;
                     instance.gameObject.SetActive(true);

                     // Interactivity is restored because another menu's allowClickThrough may have
                     // turned it off.
                     CanvasGroup canvas = instance.GetOrAdd<CanvasGroup>();
                     canvas.interactable = true;
                     canvas.blocksRaycasts = true;
                     break;
                  }
               }
            }
         }
         
         // Instantiating runs Awake, which registers the new menu and creates the shared cameras
         // if they do not exist yet.
         if(displayedInstance == null)
            displayedInstance = GameObject.Instantiate<GameObject>(prefab);

         // Every snapshotted menu is closed here except overrideDeactivation ones and the reused
         // instance, which is in the snapshot but must stay open.
         if (destroyOthers)
         {
            foreach (var instance in processingMenus)
            {
               if (instance == null)
                  continue;

               // The reused instance is skipped because it is also in the snapshot.
               if (instance.overrideDeactivation || instance.gameObject == displayedInstance)
                  continue;
               instance.Close();
            }
         }

         Menu menu = displayedInstance.GetComponent<Menu>();

         menu.TransferToActiveRoot();
         menu.isActive = true;

         if (menu.destroyOthers)
         {
            foreach (var instance in processingMenus)
            {
               if (instance == null)
                  continue;
               if (instance == menu || instance.overrideDeactivation)
                  continue;
               instance.Close();
            }
         }
         else if (menu.deactivateOthers)
         {
            // Only the menus that were active go on the stack, so OnDestroy re-enables just those,
            // while every other eligible menu is deactivated as well.
            List<Menu> enabledMenu = new List<Menu>();
            foreach (var instance in processingMenus)
            {
               if (instance == null)
                  continue;
               if (instance == menu || instance.overrideDeactivation)
                  continue;

               if (instance.isActiveAndEnabled)
                  enabledMenu.Add(instance);

               instance.mGameObject.SetActive(false);

               if(instance.blurBackground)
                  CanvasBlurUtility.EndBlur(instance.canvas, false);
            }

            enabledMenuStack.Add(enabledMenu);
         }

         if (!menu.allowClickThrough)
         {
            // Menus that were already non-interactable are left off the list, so closing this menu
            // will not make them interactable.
            List<Menu> clickableMenu = new List<Menu>();
            foreach (var instance in processingMenus)
            {
               if (instance == null)
                  continue;
               if (instance.overrideDeactivation || instance == menu)
                  continue;
               CanvasGroup canvas = instance.GetOrAdd<CanvasGroup>();
               if (canvas.interactable)
                  clickableMenu.Add(instance);

               canvas.interactable = false;
            }

            clickableMenuStack.Add(clickableMenu);
         }

         // Camera disabling flag
         if (menu.disableGameCamera && GameCamera.isSpawned)
            GameCamera.Cam.enabled = false;

         var displayCams = AllocatedArray<Camera>.Get(100);
         // GetAllCameras fills the borrowed 100-slot buffer up to its length and returns how many
         // cameras it wrote.
         int count = Camera.GetAllCameras(displayCams);
         bool shouldAddCamera = true;

         for (int j = 0; j < count; j++)
         {
            // If no active camera's culling mask has both bit 0 and bit 2 set, the menu adds its
            // own Camera, which clears only depth so it draws over what is already rendered.
            if (displayCams[j].isActiveAndEnabled && (displayCams[j].cullingMask & 0b101) == 0b101)
            {
               shouldAddCamera = false;
               break;
            }
         }

         // The buffer goes back to the pool once the loop is finished.
         AllocatedArray<Camera>.Return(displayCams);

         if (shouldAddCamera)
         {
            var camera = menu.GetOrAdd<Camera>();
            camera.clearFlags = CameraClearFlags.Depth;
         }

         if (menu.blurBackground)
            CanvasBlurUtility.BlurHighest(menu.canvas);

         Game.BroadcastMessage(GameEvent.OnMenuDisplayed)
            .SetData(new object[] { menu });

         // The analytics message carries the event kind and then the menu, through two separate
         // SetData calls.
         Game.BroadcastMessage(GameEvent.OnAnalyticsLogged)
            .SetData(new object[] { AnalyticsEvent.MenuOpened })
            .SetData(new object[] { menu });

         // Restores full alpha, raycasts and interactivity, and fires OnMenuDisplayed, so a reused
         // instance that was faded or disabled shows fully again.
         menu.ResetState();

         // Prunes entries for menus that have been destroyed.
         mMenuInstances.RemoveWhere((m) => { return m == null; });

         return menu;
      }
      catch (Exception e)
      {
         // Any exception, such as a missing prefab or a prefab without a Menu component, is logged
         // and the method returns null.
         GLog.LogError(GLogCategory.UI, "Cannot create Menu: " + menuName);
         Console.LogException(e);
         return null;
      }
   }

   /// <summary>
   /// Matches subclasses of T and returns whichever match the set yields first; a HashSet has no
   /// defined order, so with several matches any one of them may come back.
   /// </summary>
   public static T Find<T>() where T : Menu
   {
      foreach (var menu in mMenuInstances)
      {
         if (menu is T)
            return (T)menu;
      }

      return null;
   }

   public static void Close<T>() where T : Menu
   {
      T instance = Find<T>();
      // The Unity bool conversion skips both null and destroyed instances.
      if (instance)
         instance.Close();
   }

   /// <summary>
   /// Unlike Find&lt;T&gt;, this requires the exact type.
   /// </summary>
   public static Menu Find(Type type)
   {
      foreach (var menu in mMenuInstances)
      {
         if (menu.GetType() == type)
            return (Menu)menu;
      }

      return null;
   }
   
   /// <summary>
   /// Runs when the prefab is instantiated, which happens before Display reparents the menu under
   /// uiRoot.
   /// </summary>
   protected virtual void Awake()
   {
      //Initialize variables
      canvas = GetComponent<Canvas>();
      canvasGroup = gameObject.GetOrAdd<CanvasGroup>();

      if (dontDestroyOnLoad)
         DontDestroyOnLoad(mGameObject);

      //Add to the instance set
      if (!mMenuInstances.Contains(this))
         mMenuInstances.Add(this);

      // Camera preparation
      if (canvasCamera == null)
      {
         // An orthographic camera at depth 50 that clears only depth, placed at (1000, 1000, 1000)
         // and flagged DontSave.
         canvasCamera = new GameObject("GlobalUICamera").AddComponent<Camera>();
         canvasCamera.transform.SetParent(Menu.uiRoot);
         canvasCamera.cullingMask = 1 << LayerMasks.UI;
         canvasCamera.depthTextureMode = DepthTextureMode.None;
         canvasCamera.orthographic = true;
         canvasCamera.depth = 50f;
         canvasCamera.farClipPlane = 150f;
         canvasCamera.clearFlags = CameraClearFlags.Depth;
         canvasCamera.gameObject.hideFlags = HideFlags.DontSave;
         canvasCamera.transform.position = new Vector3(1000, 1000, 1000);

         DontDestroyOnLoad(canvasCamera.gameObject);

         // The clone copies every setting; afterwards only its name, its depth (51) and its
         // culling layer are changed.
         canvasCamera_NoBlur = GameObject.Instantiate<GameObject>(canvasCamera.gameObject).GetComponent<Camera>();
         canvasCamera_NoBlur.gameObject.name = "GlobalUICamera_NoBlur";
         canvasCamera_NoBlur.transform.SetParent(Menu.uiRoot);
         canvasCamera_NoBlur.depth += 1;
         canvasCamera_NoBlur.cullingMask = 1 << LayerMasks.UI_NoBlur;

         DontDestroyOnLoad(canvasCamera_NoBlur.gameObject);
      }

      if (canvas)
      {
         canvas.worldCamera = Menu.canvasCamera;
         canvas.renderMode = RenderMode.ScreenSpaceCamera;
      }

      // A blurred menu is never kept alive by Close, so it is always destroyed and this OnDestroy
      // blur cleanup runs.
      if (blurBackground)
         reusableInstance = false;
   }

   protected virtual void Start()
   {

   }

   protected virtual void OnEnable()
   {

   }

   protected virtual void OnDisable()
   {

   }

   /// <summary>
   /// Undoes what Display changed for other menus, but only when the GameObject is destroyed; a
   /// reusable menu that is merely closed skips all of this.
   /// </summary>
   protected virtual void OnDestroy()
	{
		//Removed the instance from the instance set
		isDestroying = true;
		if (isShuttingDown)
			return;
		mMenuInstances.Remove(this);

		if (OnMenuClosed != null)
			OnMenuClosed.Invoke(this);

		if (blurBackground)
			CanvasBlurUtility.EndBlur(canvas, false);

		bool shouldActivateCamera = true;
      bool shouldActivateRaycasters = true;

		// This menu has already been removed from the set, so only the other live menus can keep
		// the game camera off.
		foreach (var menu in mMenuInstances)
		{
			if (disableGameCamera && menu.disableGameCamera)
				shouldActivateCamera = false;
		}

      // Tracks which menus have been broadcast, so a menu restored by both passes below gets only
      // one OnMenuDisplayed message.
      var tempList = PooledList<Menu>.Get();

      if (deactivateOthers && enabledMenuStack.Count > 0)
      {
         // For example, if menu A hid B and C, the entry is [B, C], and destroying A reactivates
         // both of them.
         var lastActive = enabledMenuStack[enabledMenuStack.Count - 1];
         enabledMenuStack.Remove(lastActive);

         for (int i = 0; i < lastActive.Count; i++)
         {
            var menu = lastActive[i];
            // A menu is restored if it is reusable or still registered; null or destroyed entries
            // are skipped.
            bool shouldActivate = menu != null && (menu.reusableInstance || mMenuInstances.Contains(menu));

            if (shouldActivate)
            {
               menu.gameObject.SetActive(true);

               if (menu.blurBackground)
                  CanvasBlurUtility.BlurHighest(menu.canvas);

               if (!tempList.Contains(menu))
               {
                  Game.BroadcastMessage(GameEvent.OnMenuDisplayed)
                     .SetData(new object[] { menu });
                  tempList.Add(menu);
               }
            }
         }
      }

      if (!allowClickThrough && clickableMenuStack.Count > 0)
      {
         var lastActive = clickableMenuStack[clickableMenuStack.Count - 1];
         clickableMenuStack.Remove(lastActive);

         for (int i = 0; i < lastActive.Count; i++)
         {
            var menu = lastActive[i];
            bool shouldActivate = menu != null && (menu.reusableInstance || mMenuInstances.Contains(menu));

            if (shouldActivate)
            {
               // This pass restores only interactivity, not active state.
               CanvasGroup canvasGroup = lastActive[i].GetComponent<CanvasGroup>();
               if (canvasGroup)
               {
                  canvasGroup.interactable = true;
                  if (!tempList.Contains(menu))
                  {
                     Game.BroadcastMessage(GameEvent.OnMenuDisplayed)
                        .SetData(new object[] { menu });
                     tempList.Add(menu);
                  }
               }
            }
         }
      }

      tempList.ReturnToPool(false);

      // Reset camera depending on who's got the toggle
      if (disableGameCamera && GameCamera.isSpawned)
			GameCamera.Cam.enabled = shouldActivateCamera;

      // Re-enable raycasters
      if (shouldActivateRaycasters)
      {
         var raycasters = FindObjectsOfType<PhysicsRaycaster>();
         foreach (var raycaster in raycasters)
         {
            raycaster.enabled = true;
         }
      }
      
      Game.UnsubscribeAll(this);

      if (cleanupSprites)
      {
         // The sprite unload is deferred to the next frame through ThreadedDelegate.
         ThreadedDelegate.ExecuteNextFrame(delegate
         {
            SpriteMap.UnloadAllSprites(true);
         });
      }
   }

	protected virtual void OnApplicationQuit()
	{
		isShuttingDown = true;
	}

	/// <summary>
	/// The root is created on first use, kept across scene loads, and moved to first sibling among
	/// the scene roots.
	/// </summary>
	protected virtual void TransferToActiveRoot()
	{
		if (uiRoot == null)
		{
			uiRoot = new GameObject("UIRoot_Active").transform;
			DontDestroyOnLoad(uiRoot.gameObject);
			uiRoot.gameObject.layer = LayerMask.NameToLayer("UI");
			uiRoot.transform.SetAsFirstSibling();
		}

		transform.SetParent(uiRoot);
	}

	/// <summary>
	/// Unlike the active root, this root is not marked DontDestroyOnLoad; deactivating the menu
	/// here triggers OnDisable.
	/// </summary>
	protected virtual void TransferToInactiveRoot()
	{
		if (inactiveUIRoot == null)
		{
			inactiveUIRoot = new GameObject("UIRoot_Inactive").transform;
			inactiveUIRoot.gameObject.layer = LayerMask.NameToLayer("UI");
			inactiveUIRoot.transform.SetAsFirstSibling();
		}

		transform.SetParent(inactiveUIRoot);

		gameObject.SetActive(false);
	}

   public virtual void ResetState()
   {
      canvasGroup.alpha = 1f;
      canvasGroup.blocksRaycasts = true;
      canvasGroup.interactable = true;

      if (OnMenuDisplayed != null)
         OnMenuDisplayed.Invoke(this);
   }

	public virtual void Close()
	{
		// The Unity bool check makes a call on a destroyed menu do nothing. Destroy is deferred,
		// so the broadcasts below still carry a live object.
		if (this)
		{
			isActive = false;
			TransferToInactiveRoot();

			if (!reusableInstance)
				Destroy(gameObject);

         Game.BroadcastMessage(GameEvent.OnMenuClosed)
            .SetData(new object[] { this });
         Game.BroadcastMessage(GameEvent.OnAnalyticsLogged)
            .SetData(new object[] { AnalyticsEvent.MenuClosed })
            .SetData(new object[] { this });

         Game.UnsubscribeAll(this);
		}
	}

	/// <summary>
	/// Only the type name of otherMenu is used; Display loads that prefab again by name.
	/// </summary>
	public virtual void ShowMenu(Menu otherMenu)
	{
		Display(otherMenu.GetType().ToString());
	}

   public virtual void ShowMenu(string menuType)
   {
      Display(menuType);
   }

	public virtual void PlayAudio(AudioClip clip)
	{
		if (clip == null)
			return;

		var source = this.GetOrAdd<AudioSource>();
		// The mixer asset is loaded on every call, and a spatialBlend of 0 plays the clip as 2D.
		source.outputAudioMixerGroup = Resources.Load<AudioMixer>("MasterAudioMix").outputAudioMixerGroup;
		source.spatialBlend = 0;
		source.PlayOneShot(clip);
	}

	/// <summary>
	/// Requires a currently selected object in the EventSystem, because the tooltip is anchored to
	/// it.
	/// </summary>
	public virtual void DisplaySimpleTooltip(string stringOrLocalizationKey)
	{
      var tooltip = this.AddChild(Resources.Load<GameObject>("UI/Templates/SimpleTooltip"));
		tooltip.transform.SetParent(transform);
		tooltip.GetComponentInChildren<Text>().text = Localization.GetString(stringOrLocalizationKey);

      var selectedTransform = EventSystem.current.currentSelectedGameObject.transform.ToRect();

      var pivot = TextAnchor.MiddleRight;
      var screenPosition = RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, selectedTransform.position);
      var xPosition = screenPosition.x / Screen.width;
      // For example, a selection at x=1500 on a 1920-pixel-wide screen gives about 0.78, so the
      // pivot becomes MiddleLeft; otherwise the pivot stays MiddleRight.
      if (xPosition > 0.5f)
         pivot = TextAnchor.MiddleLeft;
      
      tooltip.transform.ToRect()
         .ShowAsTooltip(EventSystem.current.currentSelectedGameObject.transform.ToRect(), pivot);
	}
}
