/*
 * Shrinks a gore piece over FADEOUT_LENGTH seconds and then deactivates it, and also deactivates
 * it once no camera renders it. Initialize must run before Update or Reset, since both use the
 * cached transform and original scale.
 */
using UnityEngine;

public class ItemGorePart : MonoBehaviour
{
	private const float FADEOUT_LENGTH=2f;
	
	private float timeCounter=0f;
	private Transform trans;
	private Vector3 originalScale;

	public void Initialize()
	{
		trans=transform;
		originalScale=trans.localScale;
	}
	
	public void Update()
	{
		timeCounter+=Time.deltaTime;
		float fadeoutTime=timeCounter/FADEOUT_LENGTH;
		// The scale falls quadratically: after 1 of 2 seconds it is 1-0.5² = 75% of the original.
		trans.localScale=originalScale*(1f-fadeoutTime*fadeoutTime);
		if(timeCounter>FADEOUT_LENGTH)
			gameObject.SetActive(false);
	}
	
	public void Reset()
	{
		timeCounter=0f;
		trans.localScale=originalScale;
	}

	void OnBecameInvisible()
	{
		gameObject.SetActive(false);
	}
}
