/*
 * Player pickup that plays the shared points sound. For fruit types it also counts the fruit in
 * the level's star flags and adds it to the combo.
 */
using UnityEngine;

public class ItemPoints : ItemPickup {
	
	private static float soundGapTime = 0.1f;
	private static float soundTimeCurr = 0;
	
	public int points = 100;
	public ItemRepeatType pointType = ItemRepeatType.none;
	
	protected override void OnPickedUp(Avatar avatar) {
		if (avatar.IsPlayer) {
			OnPointsPickedUpByPlayer(points);
			// Any other type, including none, only plays the sound.
			switch(pointType)
			{
			case ItemRepeatType.banana:
				LevelMgr.instance.starFlags.bananaCount += 1;
				LevelMgr.instance.comboFlags.AddFruit();
	            break;
			case ItemRepeatType.pineapple:
				LevelMgr.instance.starFlags.pineappleCount += 1;
				LevelMgr.instance.comboFlags.AddFruit();
	            break;
			case ItemRepeatType.strawberry:
				LevelMgr.instance.starFlags.strawberryCount += 1;
				LevelMgr.instance.comboFlags.AddFruit();
	            break;
	        }
	    }
	}
	
	public static void OnPointsPickedUpByPlayer(int points) {
		// The timestamp is static and shared by every instance, so the sound plays at most once
		// per 0.1 s; two pickups 0.05 s apart play it once.
		if (soundTimeCurr + soundGapTime < Time.time) {
			soundTimeCurr = Time.time;
			SoundManager.Instance.PlayFx(SndIdInGame.item_repeated);
		}
	}
}
