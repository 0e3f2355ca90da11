/*
 * Base attack driving two timelines from Update(dt): attack segments, which end the attack, and
 * hit segments, which each call SetAvatarHurt on the avatar. The call order is InitAttack, then
 * AttackReady, then AttackStart, then Update every frame, with AttackBreak ending the attack
 * early. Subclasses set animation names and time lists in InitAttack and react through the
 * OnAttack hooks.
 */
using UnityEngine;
public class IAttack
{
	protected Avatar avatar;
	public AttackType attackType=AttackType.None;
	//攻击开始状态--只播放一次动作
	private string readyAction;
	
	private float[] attackTimeList;//攻击动画时间
	private float attackTimeCurr=0;
	//攻击命中状态.播放动作达到了指定的时间，将会使攻击主动造成伤害到命中目标上
	private float[] hitTimeList;//攻击动画中命中目标的时间
	private float hitTimeCurr=0;
	private string hitAction;
	
	public virtual void InitAttack(Avatar avatarVal)
	{
		SetAvatar(avatarVal);
	}
	
	public void AttackStart()
	{
		StartHit();
		StartAttack();
	}
	
	public void AttackBreak()
	{
		EndAttack();
	}
	
	//动作时间更新
	public void Update(float dt)
	{
		UpdateAttack(dt);
		UpdateHit(dt);
	}
	
	//挂接当前攻击动作到的Avatar对象
	private void SetAvatar(Avatar avatarVal)
	{
		avatar=avatarVal;
	}
	
	//设置攻击时的预备动作
	protected void SetReadyAction(string readyActionVal)
	{
		readyAction=readyActionVal;
	}
	
	//开始预备动作
	private bool isAttack=false;
	public void AttackReady()
	{
		isAttack=true;
		attackEnd=false;
		
		PlayAnim(readyAction);
		
		attackInd = -1;
		hitInd = -1;
		
		OnAttackReady();
	}
	
	protected virtual void OnAttackReady()
	{
	}
	
	private bool attackEnd=false;
	public bool AttackEnd()
	{
		return attackEnd;
	}

	//设置攻击时间列表
	protected void SetAttackTimeList(float[] attackTimeListVal)
	{
		attackTimeList=attackTimeListVal;
	}

	//开始执行攻击动作
	private int attackInd=-1;
	private void StartAttack()
	{
		attackInd = 0;
		attackTimeCurr = 0;
	}

	//不停时间更新,并当动作时间满足后切换状态
	private void UpdateAttack(float dt)
	{
		if(attackInd < 0) return;

		attackTimeCurr += dt;
		// Overflow time carries into the next segment. The attack ends after as many segments as
		// the smaller of hitCount and the list length. Example: stick times 0.27, 0.17, 0.76 with
		// hitCount 2 end the attack at 0.44 seconds.
		if(attackTimeCurr >= attackTimeList[attackInd])
		{
			attackTimeCurr -= attackTimeList[attackInd];
			attackInd ++;
			if(attackInd >= avatar.flags.hitCount ||  attackInd >= attackTimeList.Length)
			{
				EndAttack();
			}
		}
	}

	//强制结束动作
	private void EndAttack()
	{
		attackInd = -1;
		attackEnd=true;

		Avatar hitAvatar = avatar.GetHitAvatar();
		// hitInd above zero means at least one hit already landed.
		if(hitInd>0)
		{
			avatar.GetHitAvatar().SetHrip();
		}
		if(hitAvatar.flags.hitType==AvatarHitType.Hurt){
			hitAvatar.flags.hitType=AvatarHitType.None;
		}
		hitInd = -1;
		
		// isAttack is set only by AttackReady, so a repeated EndAttack skips the wait animation
		// and the callbacks.
		if(isAttack)
		{
			isAttack=false;
			PlayAnim("AvatarHitWait");
			avatar.AttackEnd();
			OnAttackEnd();
		}
	}

	protected virtual void OnAttackEnd()
	{
	}

	//设置攻击时的命中目标动作
	protected void SetHitTimeList(float[] hitTimeListVal)
	{
		hitTimeList=hitTimeListVal;
	}

	//开始命中目标动作
	private int hitInd=-1;
	private void StartHit()
	{
		hitTimeCurr = 0;
		hitInd = 0;

		PlayAnim(hitAction);
		OnAttackHit();
	}
	
	protected virtual void OnAttackHit()
	{
	}

	//不停时间更新，并当动作时间满足后切换状态
	private void UpdateHit(float dt)
	{
		if(hitInd < 0) return;

		hitTimeCurr += dt;
		if(hitTimeCurr >= hitTimeList[hitInd])
		{
			hitTimeCurr -= hitTimeList[hitInd];
			hitInd ++;
			// Passes a 1-based hit count. After the last listed hit the timeline stops and SetHrip
			// is called on the target.
			avatar.SetAvatarHurt(hitInd);
			CameraFollowPlayer.Instance.AttackShake();
			if(hitInd >= hitTimeList.Length)
			{
				hitInd = -1;
				avatar.GetHitAvatar().SetHrip();
			}
		}
	}

	public void SetHitAction(string hitActionVal)
	{
		hitAction=hitActionVal;
	}

	private void PlayAnim(string animName)
	{
		avatar.avatarAnimation.avatarAnimator.Play(animName);
	}
}
