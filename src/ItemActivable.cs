/*
 * An item that activates once, when an avatar hits one of the listed activatingColliders, and
 * remembers that avatar as activator. Subclasses react through OnItemActivated and extend reset
 * and update through the virtual hooks. Activation stays until DeactivateItem or OnInit clears it.
 */
using UnityEngine;

public class ItemActivable : BaseItem {
	
	private const float GENERATE_TRIGGER_TRAP_EVENT_DELAY = 1.0f;
	
	public Collider[] activatingColliders;
	public bool generatesTriggeredTrapEvent;
	private float generatesTriggeredTrapEventTime;
	
	public bool Activated {
		get { return itemActive; }
	} protected bool itemActive;
	
	public Avatar Activator {
		get { return itemActivator; }
	} protected Avatar itemActivator;
	
	
	/// <summary>
	/// Sealed so the countdown is always cleared on reset; subclasses put their reset work in
	/// OnItemActivableReset.
	/// </summary>
	protected sealed override void OnReset() {
		generatesTriggeredTrapEventTime = 0;
		OnItemActivableReset();
	}
	
	protected virtual void OnItemActivableReset() {
	}
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (!itemActive) {
			for (int i = 0; i < activatingColliders.Length; i++) {
				if (collider == activatingColliders[i]) {
					itemActivator = avatar;
					ActivateItem();
					// Only player activations start the one-second countdown, and Update runs it
					// down only while the game is not paused.
					if (generatesTriggeredTrapEvent && avatar.IsPlayer) generatesTriggeredTrapEventTime = GENERATE_TRIGGER_TRAP_EVENT_DELAY;
					break;
				}
			}
		}
	}
	
	protected void ActivateItem() {
		itemActive = true;
		OnItemActivated();
	}
	
	protected void DeactivateItem() {
		itemActive = false;
		itemActivator = null;
	}
	
	protected virtual void OnItemActivated() {
	}
	
	protected override void OnInit() {
		base.OnInit();
		itemActive = false;
		itemActivator = null;
	}
	
	public void Update() {
		if (!PauseManager.Pause && generatesTriggeredTrapEventTime > 0) {
	    generatesTriggeredTrapEventTime -= Time.deltaTime;
		}
		OnItemActivableUpdate();
	}
	
	protected virtual void OnItemActivableUpdate() {
	}
}
