/*
 * Skully pickup for the player. It adds one skully tagged with its spawn location and plays a
 * throttled sound. Outside tutorials it also counts gold for stars and combo. The static helpers
 * are shared with spawner pickups.
 */
using UnityEngine;

public class ItemSkully : ItemPickup {
	
	private static float soundGapTime = 0.1f;
	private static float soundTimeCurr = 0;
	
	private const float PICKUP_SOUND_MIN_PITCH = 0.75f;
	private const float PICKUP_SOUND_MAX_PITCH = 1.25f;
	private const float PICKUP_SOUND_PITCH_INCREASE = 0.05f;
	private const float PICKUP_SOUND_MAX_DELAY = 1.0f;
	private static float lastSkullyPickupTime = 0;
	private static float skullyPickupPitch = 1f;

    protected override void OnPickedUp(Avatar avatar)
    {
        if (avatar.IsPlayer)
        {
            OnSkullyPickedUpByPlayer(avatar, GetSpawnLocation());
			if (!TrackManager.Instance.TutorialActive) {
				LevelMgr.instance.starFlags.goldCount += 1;
				LevelMgr.instance.comboFlags.AddGold();
			}
		}
	}
	
	public static void OnSkullyPickedUpByPlayer(Avatar avatar, PickupLocationType pickupLocation) {
		// Uses the same 0.1 s throttle as the points sound, but with its own timestamp.
		if (soundTimeCurr + soundGapTime < Time.time) {
			soundTimeCurr = Time.time;
			PlaySkullySound();
		}
		
		avatar.AddSkullies(1, pickupLocation);
	}
    
	public static void PlaySkullySound() {
		SoundChannel soundChannel = SoundManager.Instance.PlayFx(SndIdInGame.item_skully);
		if (soundChannel != null) {
			// Pickups more than a real second apart reset the pitch to 0.75. Closer ones raise it
			// by 0.05, up to 1.25, so the sixth in a quick run plays at 1.0.
			if (Time.realtimeSinceStartup > lastSkullyPickupTime + PICKUP_SOUND_MAX_DELAY) {
				skullyPickupPitch = PICKUP_SOUND_MIN_PITCH;
			}
			else {
				skullyPickupPitch += PICKUP_SOUND_PITCH_INCREASE;
				skullyPickupPitch = Mathf.Clamp(skullyPickupPitch, PICKUP_SOUND_MIN_PITCH, PICKUP_SOUND_MAX_PITCH);
			}
			lastSkullyPickupTime = Time.realtimeSinceStartup;
			soundChannel.Pitch = skullyPickupPitch;
		}
	}
}
