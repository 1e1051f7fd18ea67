/*
 * Lets the selected unit trigger an interaction while it is inside this volume. The trigger can
 * come from a game interaction message, a click or tap on the collider, or pointer events.
 * Entering shows an interact popup and asks for the jetpack to engage, and leaving undoes both. A
 * virtual InControl device reports a Select button that follows isPressed, so presses on the
 * volume reach the input system. The interaction runs through a network RPC to
 * OnInterationTriggered, which counts uses and disables the component once interactionsAllowed is
 * reached; OnDisable restores the flag and counter.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(NetView))]
public class InteractionVolume : TriggerVolume, IPointerDownHandler, IPointerUpHandler 
{	
	public bool showInteractDialog = true;
	public bool interactionEnabled = true;
	public int interactionsAllowed = 1;
	[SearchableEnum(typeof(Localization.Keys))]public Localization.Keys interactionText = Localization.Keys.GENERIC_INTERACTION_TAP;
	public UnityEvent OnInteraction;

	/// <summary>
	/// Holds the value interactionEnabled had in Awake; OnDisable restores it, because
	/// OnInterationTriggered sets interactionEnabled to false.
	/// </summary>
	private bool originalInteractSetting;
	private int interactionCounter;
	private bool isPressed;

	private VirtualInteractionDevice virtualDevice;
	private GameObject interactPopup;

	/// <summary>
	/// Input device with one Select control whose state copies the owning volume's isPressed flag
	/// on every device update.
	/// </summary>
	public class VirtualInteractionDevice : InControl.InputDevice
	{
		InteractionVolume volume;
		
		public VirtualInteractionDevice(InteractionVolume volume)
			: base("Virtual Interaction Device")
		{
			this.volume = volume;
			AddControl(InControl.InputControlType.Select, "InteractColliderDevice");
		}
		
		
		public override void Update(ulong updateTick, float deltaTime)
		{
			UpdateWithState(InControl.InputControlType.Select, volume.isPressed, updateTick, deltaTime);
			Commit(updateTick, deltaTime);
		}
		
	}


	protected override void Awake()
	{
		base.Awake();
		originalInteractSetting = interactionEnabled;
		TriggerEnterCollider.AddListener((col)=>
			{
				if(GameUnit.selectedUnit && col == GameUnit.selectedUnit.GetComponent<Collider>() && interactionEnabled)
				{
					//Turn on jet backpack so this interaction is treated as manually triggered.
					Game.BroadcastMessage(GameEvent.RequireJetpackEngage, true, this);
					// Checking for an existing popup stops a second entry from creating another
					// popup while one is already shown.
					if(showInteractDialog && interactPopup == null)
					{
						Game.BroadcastMessage(GameEvent.RequireJetpackEngage, true, this);
						// The popup is anchored to this transform and raised by half the
						// collider's height.
						interactPopup = HUD.DisplayInteractPopup(mTransform, Vector3.up * GetComponent<Collider>().bounds.size.y * 0.5f, Localization.GetString(interactionText));
						
					}
				}
			});

		TriggerExitCollider.AddListener((col)=>
		    {
				if(GameUnit.selectedUnit && col == GameUnit.selectedUnit.GetComponent<Collider>())
                {
                    Game.BroadcastMessage(GameEvent.RequireJetpackEngage, false, this);
					if(interactPopup)
					{
						Recycler.Recycle(interactPopup);
						interactPopup = null;
					}
                }
            });

		// When OnInterationTriggered has used up the last allowed interaction, interactionEnabled
		// is already false by the time this runs, so the popup is removed.
		OnInteraction.AddListener(()=>{
				if(!interactionEnabled)
				{
					if(interactPopup)
					{
						Recycler.Recycle(interactPopup);
						interactPopup = null;
					}
				}	
			});
	}

	protected override void OnEnable()
	{
		Game.Subscribe(GameEvent.GameUnitInteracted, OnGameUnitInteracted, this, GameMessageProcessInstruction.Simulation);
		// A new device is created and attached on every enable, and OnDisable detaches it.
		virtualDevice = new VirtualInteractionDevice(this);
		InControl.InputManager.AttachDevice(virtualDevice);
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		if(interactPopup)
		{
			Recycler.Recycle(interactPopup);
			interactPopup = null;
		}
		// Releases the jetpack request even if the selected unit is still inside.
		Game.BroadcastMessage(GameEvent.RequireJetpackEngage, false, this);
		isPressed = false;
		interactionEnabled = originalInteractSetting;
		interactionCounter = 0;
		base.OnDisable();
		Game.UnsubscribeAll(this);
		InControl.InputManager.DetachDevice(virtualDevice);
	}

	protected virtual void OnGameUnitInteracted(GameMessage msg)
	{
		var unit = msg.Get<GameUnit>(-1);
		// Fires only when the interacting unit's collider is tracked as inside this volume.
		if(interactionEnabled && objectsInside.Contains(unit.GetComponent<Collider>()))
		{
			// Counting uses and invoking OnInteraction both happen in OnInterationTriggered, which
			// is reached through this NetView RPC.
			GetComponent<NetView>().RPC(NetRPCMethod.OnInterationTriggered_InteractionVolume);
		}
	}

	// Check clicks and finished touches in update, so tapping the volume's collider triggers the interaction.
	protected virtual void Update()
	{
		if(!interactionEnabled || Camera.main == null)return;
		// Skips input checks while the volume's position is not on the main camera's screen.
		if(!Camera.main.IsPointOnScreen(mTransform.position))return;

		// Positions to test come from a mouse press this frame and from touches that ended this
		// frame.
		var checkPositions = PooledList<Vector3>.Get();
		if(Input.GetMouseButtonDown(0))
			checkPositions.Add(Input.mousePosition);
		for(int i = 0; i<Input.touchCount; i++)
			if(Input.GetTouch(i).phase == TouchPhase.Ended)
				checkPositions.Add(Input.GetTouch(i).position);
		
		for(int i = 0; i<checkPositions.Count; i++)
		{
			var results = AllocatedArray<RaycastHit>.Get(20);
			// Up to 20 hits are read for each ray; the volume counts as tapped if its collider is
			// among them.
			var count = Physics.RaycastNonAlloc(Camera.main.ScreenPointToRay(checkPositions[i]), results);
			for(int c = 0; c<count; c++)
			{
				if(results[c].collider == mCollider)
				{
					// Adds the selected unit to objectsInside, so a tap counts as being inside
					// even from outside the volume, and OnGameUnitInteracted will then accept that
					// unit.
					if(GameUnit.selectedUnit)
						objectsInside.Add(GameUnit.selectedUnit.GetComponent<Collider>());
					isPressed = true;
					// isPressed stays true for 0.1 seconds, so the virtual device can see the
					// press before it clears.
					ThreadedDelegate.ExecuteDelayed(0.1f, ()=> {isPressed = false;});
				}
			}
			AllocatedArray<RaycastHit>.Return(results);
		}
		checkPositions.ReturnToPool();
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		if(GameUnit.selectedUnit)
			objectsInside.Add(GameUnit.selectedUnit.GetComponent<Collider>());
		isPressed = true;
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		// isPressed is cleared one frame later, so the press stays visible to the virtual device
		// for the rest of this frame.
		ThreadedDelegate.ExecuteNextFrame(()=> {isPressed = false;});
	}

	[NetRPC(NetRPC.NetRPCMode.LocalInstantly)]
	public void OnInterationTriggered()
	{
		// With interactionsAllowed 1, the first call raises the counter to 1 and, since 1 <= 1,
		// disables further interaction before OnInteraction runs.
		interactionCounter ++;
		if(interactionsAllowed <= interactionCounter)
		{
			interactionEnabled = false;
			enabled = false;
		}
		OnInteraction.Invoke();
	}
}
