/*
 * Configures the shield attack's animation names and the timing of its three attack and hit
 * segments. It also takes the WeaponAttack on the avatar's weapon, so the ready, hit and end hooks
 * play matching weapon animations.
 */
using UnityEngine;

public class AttackShield : IAttack
{
	private WeaponAttack weapon;
	
	public override void InitAttack(Avatar avatarVal)
	{
		base.InitAttack(avatarVal);
		attackType=AttackType.AttackShield;
		SetReadyAction( "AvatarHitStart_3" );
		
		SetHitAction("AvatarHit_3");
		SetAttackTimeList(new float[]{
			0.45f,
			0.47f,
			0.4f
		});
		SetHitTimeList(new float[]{
			0.27f,
			0.48f,
			0.36f
		});
		
		WeaponAttack weaponAttack = avatar.weapon.GetComponent<WeaponAttack>();
		SetWeapon(weaponAttack);
	}
	
	public void SetWeapon( WeaponAttack val )
	{
		weapon = val;
	}
	
	protected override void OnAttackReady() {
		weapon.AnimStart();	
	}
	
	protected override void OnAttackEnd() {
		weapon.AnimStop();
	}
	
	protected override void OnAttackHit() {
		weapon.AnimHit();
	}
}
