/*
 * AnimActionVO pairs a time with an action name. WeaponAttack plays the inspector-named start, hit
 * and stop states on its Animator when AttackShield's attack hooks call it.
 */
using UnityEngine;
public class AnimActionVO
{
	public float time;
	public string action;
	
	public AnimActionVO(float timeVal , string actionVal)
	{
		time = timeVal;
		action = actionVal;
	}
}

public class WeaponAttack : MonoBehaviour
{
	public Animator anim;
	public string animStart;
	public string animHit;
	public string animStop;
	
	public void AnimStart() {
		PlayAnim(animStart);
	}
	
	public void AnimHit() {
		PlayAnim(animHit);
	}
	
	public void AnimStop() {
		PlayAnim(animStop);
	}
	
	private void PlayAnim(string stateName)
	{
		anim.Play(stateName);
	}
}
