/*
 * Billboard icon above a ghost rival that turns toward the camera and hides once the versus ends.
 * It shows a waiting sprite at race start and a hit-allowed sprite while the player may hit this
 * ghost. Otherwise it shows a rank sprite, checked at most once per second. It also scales with
 * its distance from the camera.
 */
using UnityEngine;

public class GhostIcon : MonoBehaviour {
	const float timeTotal = 1;
	public SpriteRenderer iconRenderer;
	
	/// <summary>
	/// -2 means no sprite chosen yet, -1 means the wait or hit sprite is showing, and higher values
	/// are the rank last shown.
	/// </summary>
	int rankCurr = -2;
	
	Vector3 localVec = Vector3.one;
	AvatarFlags avatarFlags;
	NPCAvatarBase ghostAvatar;
	Transform cameraTransform;
	
	void Update()
	{
		// The camera is fetched on the first frame, so that frame does not face it.
		if(cameraTransform) transform.LookAt(cameraTransform);
		else cameraTransform = CameraFollowPlayer.Instance.transform;
		
		if(VersusMgr.instance && VersusMgr.instance.GetState() == VersusState.end){
			gameObject.SetActive(false);
		}else{
			if(avatarFlags){
				var ghostIconVO = LevelRoad.instance.GetRankGhostIcon();
				
				if(VersusMgr.instance && VersusMgr.instance.GetState() == VersusState.start)
					{
					if(rankCurr == -2){
						rankCurr = -1;
						iconRenderer.sprite = ghostIconVO.waitSprite;
					}
				}else{
					AvatarFlags playerFlags = CharHelper.GetAvatarFlags();
					if(playerFlags.hitType == AvatarHitType.Allow && playerFlags.hitAvatarIndex == ghostAvatar.avatarInd){
						// Zeroing the timer makes the rank sprite refresh on the first frame after
						// the hit window closes, since rankCurr -1 never matches a rank.
						timeGap = 0;
						rankCurr = -1;
						iconRenderer.sprite = ghostIconVO.allowHitSprite;
					}else{
						timeGap -= Time.deltaTime;
						if(timeGap < 0){
							timeGap = timeTotal;
							// With a single rank sprite it is shown once, when leaving the wait or
							// hit sprite; otherwise the sprite follows the rank, e.g. rank 3 shows
							// index 2.
							if(ghostIconVO.rankSpiteList.Length == 1){
								if(rankCurr == -1){
									rankCurr = 0;
									iconRenderer.sprite = ghostIconVO.rankSpiteList[0];
								}
							}else{
								if(rankCurr != avatarFlags.rankingCurr){
									rankCurr = avatarFlags.rankingCurr;
									if(ghostIconVO.rankSpiteList.Length > rankCurr-1){
										iconRenderer.sprite = ghostIconVO.rankSpiteList[rankCurr-1];
									}
								}
							}
						}
					}
				}
				if(cameraTransform){
					float distance = Vector3.Distance(transform.position, cameraTransform.position);
					// Camera distance is mapped to 0..1 between the min and max distance, clamped
					// at both ends, then to a scale; halfway between gives the midpoint scale.
					distance = Mathf.InverseLerp(ghostIconVO.distanceMin, ghostIconVO.distanceMax, distance);
					distance = Mathf.Lerp(ghostIconVO.scaleMin, ghostIconVO.scaleMax, distance);
					localVec.x = localVec.y = localVec.z = distance;
					transform.localScale = localVec;
				}
			}else{
				// Until the flags are found nothing else runs; the ghost comes from the parent
				// object.
				ghostAvatar = transform.parent.GetComponent<NPCAvatarBase>();
				avatarFlags = ghostAvatar.flags;
			}
		}
	}
	
	/// <summary>
	/// Seconds left before the rank sprite may next change.
	/// </summary>
	float timeGap = 0;
}
