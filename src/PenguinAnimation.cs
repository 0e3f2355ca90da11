/*
 * Procedural idle and walk animation for a penguin model, updated every frame unless
 * PauseManager.Pause is set. While walking, the model wobbles with angles from three curves that
 * loop 1.75 times per second. After walking stops, the wobble fades out, then one randomly chosen
 * jump or turn plays once, starting nextEventStart seconds into the idle. SetWalking picks that
 * event only when the walking state actually changes, and it relies on Start having cached the
 * transform.
 */
using UnityEngine;

public class PenguinAnimation : MonoBehaviour {
	public enum PenguinAction{
		JUMP,   TURN,   NOP
	}

	public const float IDLE_BLEND_TIME = 0.25f;

	public const float JUMP_LENGTH = 0.4f;
	public const float TURN_LENGTH = 0.6f;

	PenguinAction action = PenguinAction.NOP;

	float jumpHeight = 0;
	float turnAngle = 0;

	public AnimationCurve xCurve;
	public AnimationCurve yCurve;
	public AnimationCurve zCurve;

	public AnimationCurve jumpCurve;
	public AnimationCurve turnCurve;

	bool walking;

	float nextEventStart;
	float timeCounter = 0;

	Transform trans;
	Vector3 originalPosition;

	void Start(){
		trans = transform;
		originalPosition = trans.localPosition;
	}

	void Update(){
		if(PauseManager.Pause)
			return;
		float timeCurve = Time.time*1.75f;
		// This keeps only the fractional part. Time.time 2.0 becomes 3.5, so the curves are
		// sampled at 0.5.
		timeCurve = timeCurve-(int)timeCurve;
		Vector3 idleAngle = new Vector3(
			-10 * xCurve.Evaluate(timeCurve),
			yCurve.Evaluate(timeCurve)*30 -15,
			zCurve.Evaluate(timeCurve)*30 - 15);

		if(walking){
			trans.localRotation = Quaternion.Euler(idleAngle);
			timeCounter = 0;
		}else{
			// The blend factor reaches zero at IDLE_BLEND_TIME (0.25 s). From there to 0.35 s the
			// neutral rotation holds, and only after that can an event play.
			if(timeCounter < 0.35f){
				timeCounter+= Time.deltaTime;
				trans.localRotation = Quaternion.Euler(idleAngle * (1-Mathf.Clamp01(timeCounter/IDLE_BLEND_TIME)));
			}else{
				timeCounter+=Time.deltaTime;
				switch(action){
				case PenguinAction.JUMP:
					if(nextEventStart > 0.35f &&
						timeCounter > nextEventStart && timeCounter < nextEventStart + JUMP_LENGTH){
						float t = (timeCounter - nextEventStart)/JUMP_LENGTH;
						float rotFactor = jumpCurve.Evaluate(1-t);
						trans.localPosition = originalPosition + Vector3.up * jumpCurve.Evaluate(1-t) * jumpHeight;
						trans.localRotation = Quaternion.Euler(idleAngle * rotFactor + Vector3.up * 360 * t );
					}else{
						trans.localPosition = originalPosition;
						trans.localRotation = Quaternion.identity;
					}
					break;

				case PenguinAction.TURN:
					if(nextEventStart > 0.35f && timeCounter > nextEventStart &&
						timeCounter < nextEventStart + TURN_LENGTH){
						float t = (timeCounter - nextEventStart)/TURN_LENGTH;
						trans.localRotation = Quaternion.Euler(Vector3.up * turnAngle * turnCurve.Evaluate(t));
					}else{
						trans.localPosition = originalPosition;
						trans.localRotation = Quaternion.identity;
					}
					break;
				default:
					trans.localPosition = originalPosition;
					trans.localRotation = Quaternion.identity;
					break;
				}
			}
		}
	}

	public void SetWalking(bool walking, float minIdleTime){
		if(this.walking != walking){
			this.walking = walking;
			// The integer Range excludes its upper bound, so this yields 0 or 1: jump or turn with
			// even odds.
			action = Random.Range(0,2)>0?PenguinAction.JUMP:PenguinAction.TURN;
			trans.localPosition = originalPosition;
			turnAngle = Random.Range(-360f,360f);
			jumpHeight = Random.Range(0,1.25f);
			// This keeps the event inside minIdleTime. With minIdleTime 2 and a jump, the start
			// falls between 0.35 and 1.6 s. The checks against 0.35 in Update guard the lower end.
			nextEventStart = Random.Range(0.35f, minIdleTime-(action==PenguinAction.JUMP?JUMP_LENGTH:TURN_LENGTH));
		}
	}
}
