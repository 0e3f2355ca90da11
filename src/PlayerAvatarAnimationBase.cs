/*
 * Each call to UpdateAnimation reads the avatar's state machine, physics and flags and writes them
 * into Animator parameters. One-shot animations start on the frame a state is entered. States are
 * mapped to integers, and the previous call's value is kept so IsFirstState can detect entry. That
 * copy is made last, so every step in the same call sees the same old value. Board tilt is
 * averaged over the last five input samples and eased toward its target at a fixed rate.
 */
using UnityEngine;

public class PlayerAvatarAnimationBase : AvatarAnimation
{
	public const float TRACK_ROTATION_SPEED = 180;
	private const float ROTATION_SMOOTH_PRECISION = 10;
	
	/// <summary>
	/// Ring buffer of the last five rounded horizontal inputs; the index keeps growing and is
	/// wrapped with modulo.
	/// </summary>
	private float[] smoothedValues = new float[5];
	private int smoothedValuesIndex = 0;
	
	/// <summary>
	/// State codes sent to the Animator; the old value comes from the previous UpdateAnimation
	/// call.
	/// </summary>
	private int avatarStateInt = 0, avatarStateIntOld = 0;
	private float lastTrackRotation;
	private float headTurnTimeCurr = 0f;
	
	private AnimatorStateInfo currentState;
	private AnimatorStateInfo nextState;
	private ActionCode avatarState;
	private bool avatarOnFloor;
	
	/// <summary>
	/// True while either the current state or the state being blended into carries the tag.
	/// </summary>
	private bool StateIsTag(string str) {return currentState.IsTag(str)||nextState.IsTag(str);}
	private bool StateIsTagNext(string str) {return nextState.IsTag(str);}
	
	/// <summary>
	/// True only on the first update in which the state code becomes val.
	/// </summary>
	private bool IsFirstState(int val) {return avatarStateIntOld != val && avatarStateInt == val;}
	private bool IsOldState(int val) {return avatarStateIntOld == val;}


	public AvatarHitType avatarHitType = AvatarHitType.None;
		
	public override void Initialize()
	{
		base.Initialize();
		
		avatarStateInt = 1;
	}
	
	public override void UpdateAnimation()
	{
		// While the animator object is inactive nothing updates, not even the old state code.
		if(!avatarAnimator.gameObject.activeInHierarchy) return;
		currentState = avatarAnimator.GetCurrentAnimatorStateInfo(0);
		nextState = avatarAnimator.GetNextAnimatorStateInfo(0);
		avatarState = avatar.avatarStateMachine.GetCurrentState();
		avatarOnFloor = avatar.physics.IsOnFloor();
		
		UpdateAvatarLife();
		UpdateState();
		UpdateAvatarID ();
		UpdateOnFloor();
		UpdateAnimStart();
		UpdateSpeedScale();
		UpdateTrackRotation();
		UpdateHeadTurn();
		UpdateJump();
		UpdateBorder();
		UpdateLevelEnd();
		UpdateHitWall();
		UpdateLevelEndFirstStop();
		UpdateDead ();
		
		avatarStateIntOld = avatarStateInt;
	}

	void UpdateAvatarID ()
	{
		avatarAnimator.SetInteger("avatarID", ((DataEquipVO)avatar.dataRoleVO).id);
	}
	
	void UpdateOnFloor()
	{
		avatarAnimator.SetBool("onFloor", avatarOnFloor);
	}
	
	private void UpdateState()
	{
		// Actions not listed map to 0.
		avatarStateInt = 0;
		switch(avatarState){
		case ActionCode.待机:
			avatarStateInt = 3;
			break;
		case ActionCode.加速:
			avatarStateInt = 4;
			break;
		case ActionCode.滑翔起跳:
			avatarStateInt = 5;
			break;
		case ActionCode.空中连招:
			avatarStateInt = 9;
			break;
		case ActionCode.冲刺:
			avatarStateInt = 6;
			break;
		case ActionCode.留白:
			avatarStateInt = 8;
			break;
		case ActionCode.碰撞下滑:
			avatarStateInt = 7;
			break;
		case ActionCode.本局结束:
			avatarStateInt = 2;
			break;
		case ActionCode.获得成就:
			avatarStateInt = 1;
			break;
		case ActionCode.大冒险坠崖等待:
			avatarStateInt = 11;
			break;
		default:
			break;
		}
		avatarAnimator.SetInteger("avatarState", avatarStateInt);
	}

	void UpdateAvatarLife ()
	{
		avatarAnimator.SetBool("emptyLife", !avatar.Alive);
	}
	
	void UpdateAnimStart()
	{
		// animStart holds while the engine is below the sliding threshold, or in the state mapped
		// to 4 while the engine is more than 4 below its maximum.
		bool animStart = avatar.physics.GetEngineSpeed() < attributes.animSlidingMustSpeedMax
				|| (avatarState == ActionCode.加速 && avatarPhysics.GetEngineSpeed() < avatarPhysics.GetEngineSpeedMax() - 4);
		avatarAnimator.SetBool("animStart", animStart);
	}

	void UpdateSpeedScale()
	{
		if (avatarState == ActionCode.待机)
		{
			UpdateSpeedScale(attributes.animSlidingSpeedMin, attributes.animSlidingSpeedMax);
		}
		else if (avatarState == ActionCode.加速)
		{
			UpdateSpeedScale(attributes.animSprintSpeedMin, attributes.animSprintSpeedMax);
		}
	}

	/// <summary>
	/// Maps engine speed linearly into 0..1 across min..max; e.g. min 10, max 20 and speed 15 give
	/// 0.5. The ends are set to 0 and 1 directly, which also avoids dividing by zero when min
	/// equals max.
	/// </summary>
	private void UpdateSpeedScale(float minVal, float maxVal)
	{
		float speedScale = Mathf.Clamp(avatarPhysics.GetEngineSpeed(), minVal, maxVal);
		if (speedScale == minVal)
		{
			speedScale = 0;
		}
		else if (speedScale == maxVal)
		{
			speedScale = 1;
		}
		else
		{
			speedScale = (speedScale-minVal)/(maxVal-minVal);
		}
		avatarAnimator.SetFloat("speedScale", speedScale);
	}
	
	void UpdateTrackRotation()
	{
		// Input is scaled by 10, rounded and scaled back, keeping one decimal place before
		// smoothing.
		var roundedRotation = MathUtils.RoundToInt(GetInputHorizontalRotation()*ROTATION_SMOOTH_PRECISION)/ROTATION_SMOOTH_PRECISION;
		
		smoothedValues[(smoothedValuesIndex++)%smoothedValues.Length] = roundedRotation;
		
		// Tilt follows input only on the floor above a known chunk; otherwise it eases back to
		// level.
		if(avatar.physics.lastChunkBelowHitInfo.chunk != null && avatarOnFloor){
			//目标 roatation
			var targetRotation = 0.0f;
			for (var i = smoothedValues.Length - 1; i >= 0; --i)
				targetRotation += smoothedValues[i];
			targetRotation /= smoothedValues.Length;
			
			//限定板子倾斜角度
			var newTrackRotation = 0.0f;
			// The average of the five samples times 45 degrees, limited to ±45; an average of 0.5
			// targets 22.5 degrees.
			newTrackRotation = MathUtils.Clamp(newTrackRotation+targetRotation*45, -45, 45);
		
			// Moves at most 180 degrees per second toward the target.
			lastTrackRotation = MathUtils.MoveTowards(lastTrackRotation, newTrackRotation, TRACK_ROTATION_SPEED * Time.deltaTime);
		}else{
			lastTrackRotation = MathUtils.MoveTowards(lastTrackRotation, 0f, TRACK_ROTATION_SPEED * Time.deltaTime);
		}
		// A shift angle beyond ±2 forces at least a matching tilt: three times the angle on the
		// positive side and four times on the negative side, each capped at 45. Shift 10 gives at
		// least 30, and shift -5 at most -20.
		if (avatarFlags.shiftAngle > 2){
			avatarAnimator.SetFloat("trackRotation", MathUtils.Max(lastTrackRotation, MathUtils.Min(avatarFlags.shiftAngle*3, 45)));
		}else if (avatarFlags.shiftAngle < -2){
			avatarAnimator.SetFloat("trackRotation", MathUtils.Min(lastTrackRotation, MathUtils.Max(avatarFlags.shiftAngle*4, -45)));
		}else{
			avatarAnimator.SetFloat("trackRotation", lastTrackRotation);
		}
	}
	
	protected virtual float GetInputHorizontalRotation() {
		return avatar.avatarInput.HorizontalRotation;
	}

	private void UpdateHeadTurn()
	{
		headTurnTimeCurr -= Time.deltaTime;
		if (headTurnTimeCurr < 0)
		{
			// A random head pose is chosen every 3 to 6 seconds.
			avatarAnimator.SetFloat("headType", Random.Range(0, 1f));
			avatarAnimator.SetTrigger("headTrigger");
			headTurnTimeCurr = Random.Range(3f, 6f);
		}
	}
	
	private void UpdateJump()
	{
		if (IsFirstState(5))
		{
			// On entering state 5, a random jump variant from 0 to 3 is chosen before Fly_Start
			// plays.
			avatarAnimator.SetInteger("jumpType", Random.Range(0, 4));
			PlayAnim("Fly_Start");
		}
	}

	protected virtual int GetAvatarHitType ()
	{
		return 1;
	}
	void UpdateBorder ()
	{
		avatarAnimator.SetBool("border", avatarFlags.speedDownType == SpeedDownType.BORDER);
	}
	private void UpdateLevelEnd()
	{
		if (IsFirstState(2))
		{
			// The win flag is set before the end animation; a dead avatar gets the flag but not
			// LevelEndWaitStart.
			avatarAnimator.SetBool("levelWin", GetLevelEndWin ());
			if(avatar.Alive){
				PlayAnim("LevelEndWaitStart");
			}
		}
	}
	private void UpdateDead(){
		if (IsFirstState(11))
		{
			PlayAnim("EmptyLife");
		}
	}
	protected virtual bool GetLevelEndWin ()
	{
		// A level counts as won when at least one star was earned.
		return LevelMgr.instance.levelFlags.starCount > 0;
	}
	private void UpdateHitWall()
	{
		// Entering state 7 clears hitWallAction and starts the wall-hit animation; on any other
		// frame, a physics hit sets the flag.
		if (IsFirstState(7))
		{
			avatarAnimator.SetBool("hitWallAction", false);
			PlayAnim("HitWallStart");
		}
		else
		{
			if (avatar.physics.HitSomething ())
			{
				avatarAnimator.SetBool("hitWallAction", true);
			}
		}
	}

	public override bool IsHitWallAnimationFinished ()
	{
		return StateIsTag("HitWallSliding");
	}

	private bool isFirstLevelStop = false;
	private void UpdateLevelEndFirstStop()
	{
		// Runs once per component: when the animator starts blending into a state tagged as a
		// level-end win or loss, the snowboard is detached and the flag blocks further runs.
		if (isFirstLevelStop || avatarStateInt != 2)
		{
			return;
		}
		
		
		if (StateIsTagNext("LevelEndWin") || StateIsTagNext("LevelEndLose"))
		{
			isFirstLevelStop = true;
			avatar.SetSnowboardParentNull();
		}
	}
	
	public override void SetVersusStartMovie ()
	{
		base.SetVersusStartMovie ();
		PlayAnim ("LevelStart");
	}

	public override void SetVersusEndStop ()
	{
		base.SetVersusEndStop ();
		avatarAnimator.SetTrigger ("levelEndStopTrigger");
	}
}
