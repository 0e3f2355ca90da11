/*
 * Configures the cinematic camera triggers found among its children, linking them to the
 * CameraLookingPlayer on this object and passing the serialized probability, time scale and
 * timeout. Touching the item itself does nothing.
 */
using UnityEngine;

public class ItemCinematicCamera : BaseItem {
	
	private const bool DISABLE_CINEMATIC_CAMERA = true;
	
	[DataSerializable] private float probability = 1;
	[DataSerializable] private float timeScale = 0.5f;
	[DataSerializable] private float timeout = 3;
	
	private CameraLookingPlayer camLookingPlayer;
	private ActivationTrigger activationTrigger;
	private DeactivationTrigger deactivationTrigger;
	
	public override void Awake() {
		base.Awake();
		camLookingPlayer = GetComponent<CameraLookingPlayer>();
		activationTrigger = GetComponentInChildren<ActivationTrigger>();
		deactivationTrigger = GetComponentInChildren<DeactivationTrigger>();
	}
	
	protected override void OnInit() {
		base.OnInit();
		if (activationTrigger != null) {
			activationTrigger.SetCameraLookingPlayer(camLookingPlayer, probability, timeScale, deactivationTrigger);
			// With DISABLE_CINEMATIC_CAMERA true, the activation trigger is configured but its
			// object is set inactive, so it cannot fire.
			bool isActive = !DISABLE_CINEMATIC_CAMERA;
			activationTrigger.gameObject.SetActive(isActive);
		}
		// Either trigger may be absent; each is configured only when found.
		if (deactivationTrigger != null)
			deactivationTrigger.SetCameraLookingPlayer(camLookingPlayer, timeout);
	}
	
	public override void LoadDefaultParameters() {
		probability = 1;
		timeScale = 0.5f;
		timeout = 3;
	}
	
	public override void Serialize(DataSerializer dataSerializer) {
		// Writes only these three cinCam-prefixed values; base serialization is not called here.
		dataSerializer.Serialize("cinCamProbability", ref probability);
		dataSerializer.Serialize("cinCamTimeScale", ref timeScale);
		dataSerializer.Serialize("cinCamTimeout", ref timeout);
	}
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
	}
}
