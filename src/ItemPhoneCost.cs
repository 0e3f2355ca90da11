/*
 * Repeat item that adds cost to the player's phoneCost, capped at phoneCostMax. It also plays the
 * repeat sound and shows the icon with this amount.
 */
using UnityEngine;

public class ItemPhoneCost : ItemRepeat
{
	[HowinInspectorLabel("话费面额")]
	public int cost = 4;
	
	protected override void OnHitPlayer (Avatar avatar)
	{
		avatar.flags.phoneCost = Mathf.Min(avatar.flags.phoneCost + cost, avatar.attributes.phoneCostMax);
	}
	
	protected override void PlaySound ()
	{
		SoundManager.Instance.PlayFx(SndIdInGame.item_repeated);
	}
	
	protected override void SetViewMovie ()
	{
		SetViewMovie(cost);
	}
}
