/*
 * Shared behaviour for computer-driven rivals. In each versus frame it picks a speed multiplier
 * from a table keyed by how far it leads the player, moves its lateral road target from time to
 * time, and calls OnDeadReset once the death action has lasted long enough. The speed plan is a
 * text of comma lists separated by semicolons, parsed by SetRoadSpeedList. InitSpeedGroup must
 * supply the speed table before updates run.
 */
using UnityEngine;
/// <summary>
/// Sets how speedIndexList is walked: the second member steps through index and seconds pairs in
/// order, and the third draws random indices from it.
/// </summary>
public enum NPCAvatarSpeedType
{
	无,
	顺序,
	随机
}
public class NPCAvatarBase : Avatar {
	public override void Initialize()
	{
		base.Initialize();
		// roadGhostBuildVO must already be set through InitRoadGhostBuildVO or
		// SetRoadGhostBuildVO, since its attributes are read here.
		CopyRoadAvatarVO(roadGhostBuildVO.attributes);
	}

	protected override void OnReset (bool newGame)
	{
		if (VersusMgr.instance && VersusMgr.instance.GetState() == VersusState.versus)
		{
			physics.UpdateLastChunkBelowInfo();
		}
	}

	protected override void OnUpdate()
	{
		if (PauseManager.Pause) return;
		// A zero engine multiplier also stops all rival logic, including the death check.
		if (flags.versusState != VersusState.versus || flags.engineSpeedMultiplier == 0) return;
		UpdateMaxSpeedMultiplier();
		
		UpdateRoadSite();

		OnOtherUpdate ();
		
		UpdateCheckDead ();
	}

	protected virtual void OnOtherUpdate()
	{

	}

	private void UpdateCheckDead()
	{
		if (avatarStateMachine.GetCurrentState() == ActionCode.本帧死亡)
		{
			if(avatarStateMachine.GetCurrentActionTime() > attributes.avatarDeadTime)
			{
				OnDeadReset();
			}
		}
	}

	protected virtual void OnDeadReset()
	{
		
	}
	
	/// <summary>
	/// Seconds left before the next speed index change.
	/// </summary>
	float speedTimeCurr = 0;
	int speedIndex = 0;
	int speedIndexListInd = 0;
	RoadGhostSpeedItem[] speedGroup;
	RoadOtherBuildVO roadGhostBuildVO;
	public void InitRoadGhostBuildVO(RoadOtherBuildVO roadGhostBuildVOVal){
		roadGhostBuildVO = roadGhostBuildVOVal;
		SetRoadSpeedList (roadGhostBuildVO.speedItemStr);
	}
	public void SetRoadGhostBuildVO(RoadOtherBuildVO roadGhostBuildVOVal){
		InitRoadGhostBuildVO (roadGhostBuildVOVal);
		CopyRoadAvatarVO (roadGhostBuildVO.attributes);
	}

	public void InitSpeedGroup(RoadGhostSpeedItem[] speedGroupVal){
		speedGroup = speedGroupVal;
	}

	int[] speedIndexList;
	/// <summary>
	/// The text is either one group, or several groups separated by ';' that each end with a
	/// weight. A roll of 0..99 picks the first group whose running weight sum reaches it, with the
	/// last group as fallback; with weights 30 and 70, roll 25 picks the first and roll 50 the
	/// second.
	/// </summary>
	public void SetRoadSpeedList(string str)
	{
		HowinLog.Log ("---SetRoadSpeedList", str);

		string[] groups = str.Split (';');
		if (groups.Length == 1) {
			// A single group has no weight to drop (gapInd 0), while weighted groups drop their
			// weight (gapInd -1).
			SetRoadSpeed(groups[0].Split (','), 0);
		} else {
			int randVal = Random.Range(0, 100);
			int weightSum = 0;
			for (int i = 0; i < groups.Length; i++) {
				string[] group = groups[i].Split (',');
				weightSum += int.Parse(group [group.Length-1]);
				if(randVal <= weightSum || i == groups.Length - 1){
					SetRoadSpeed (group, -1);
					break;
				}
			}
		}
	}
	NPCAvatarSpeedType npcSpeedType = NPCAvatarSpeedType.无;
	/// <summary>
	/// The last kept entry sets the mode: -2 marks an ordered list of index and seconds pairs and
	/// is dropped too, and anything else makes the whole kept list a pool of indices. Example
	/// '1,5,2,3,-2,40' leaves pairs (1,5) and (2,3), with index 1 held for 5 seconds first.
	/// </summary>
	public void SetRoadSpeed(string[] strArr, int gapInd)
	{
		int speedType = int.Parse (strArr [strArr.Length + gapInd - 1]);
		if (speedType == -2) {
			npcSpeedType = NPCAvatarSpeedType.顺序;
			gapInd -= 1;
		} else {
			npcSpeedType = NPCAvatarSpeedType.随机;
		}
		speedIndexList = new int[strArr.Length + gapInd];
		for(int i=0; i<speedIndexList.Length; i++){
			speedIndexList [i] = int.Parse (strArr [i]);
		}
		// The first entry is the starting speed index in both modes.
		speedIndex = speedIndexList [0];

		if (npcSpeedType == NPCAvatarSpeedType.顺序) {
			speedTimeCurr = speedIndexList [1];
			speedIndexListInd = 0;
		}
	}

	protected void UpdateMaxSpeedMultiplier()
	{
		var playerAvatar = CharHelper.GetAvatar();
		// Positive when this rival is ahead of the player; without a player the gap is not read.
		var distanceAhead = playerAvatar ? flags.travelledDistance - playerAvatar.flags.travelledDistance : 0f;

		if (flags.hitType == AvatarHitType.Hurt || flags.hitType == AvatarHitType.Trip)
		{
			flags.engineSpeedMultiplier = 1f;
		}
		else if (playerAvatar)
		{
			// Index changes happen only when both the table and the plan have more than one entry.
			if(speedGroup.Length > 1 && speedIndexList.Length > 1){
				speedTimeCurr -= Time.deltaTime;
				if(speedTimeCurr <= 0){
					if(npcSpeedType == NPCAvatarSpeedType.顺序){
						if(speedIndexListInd < speedIndexList.Length){
							// Moves to the next pair; e.g. with pairs (1,5) and (2,3), index 2
							// follows after 5 seconds. Past the end, the index and timer keep
							// their last values and nothing changes again.
							speedIndexListInd += 2;
							if(speedIndexListInd < speedIndexList.Length){
								speedIndex = speedIndexList[speedIndexListInd];
							}
							if((speedIndexListInd+1) < speedIndexList.Length){
								speedTimeCurr = speedIndexList[speedIndexListInd+1];
							}
						}
					}else{
						// Random mode holds a random index from the pool for a random time between
						// the configured min and max.
						speedTimeCurr = Random.Range(roadGhostBuildVO.speedItemTimeMin, roadGhostBuildVO.speedItemTimeMax);
						speedIndex = speedIndexList[Random.Range(0, speedIndexList.Length)];
					}
				}
			}
			// Clamping keeps any index inside the speed table.
			speedIndex = Mathf.Clamp(speedIndex, 0, speedGroup.Length - 1);
			RoadGhostSpeedVO[] speedArr = speedGroup [speedIndex].ghostSpeedItem;
			bool hasSpeed = false;
			// Entries are scanned in order and the first whose distance exceeds the lead wins.
			// With thresholds -10, 0 and 10, a lead of 5 takes the third multiplier, and a lead
			// past every threshold falls back to the last entry.
			for(int i=0; i<speedArr.Length; i++){
				if(distanceAhead < speedArr[i].distance){
					flags.ghostSpeedMultiplier = speedArr[i].speedMul;
					hasSpeed = true;
					break;
				}
			}
			if(!hasSpeed){
				flags.ghostSpeedMultiplier = speedArr[speedArr.Length-1].speedMul;
			}
		}
		else
		{
			// Without a player, the rival runs at multiplier 1.
			flags.ghostSpeedMultiplier = 1f;
		}
	}
	
	private void UpdateRoadSite()
	{
		roadSiteTimeCurr -= Time.deltaTime;
		if (roadSiteTimeCurr <= 0)
		{
			// When the timer runs out, a new lateral target is drawn between roadSiteMin and
			// roadSiteMax.
			RestRoadSite(Random.Range(roadGhostBuildVO.roadSiteMin, roadGhostBuildVO.roadSiteMax));
		}
	}
	
	private float roadSiteTimeCurr = 0f;

	public override void SetAvatarHurt (int hurtInd){
		base.SetAvatarHurt (hurtInd);
		// 999 seconds keeps the lateral target fixed until something resets the timer, as
		// SetHripEnd does by zeroing it.
		roadSiteTimeCurr = 999;
	}
	public override void SetHrip ()
	{
		base.SetHrip ();

		// A trip sends the rival to the edge on its current side: a non-negative site goes to
		// roadSiteMax and a negative one to roadSiteMin.
		if (((NpcAvatarInput)avatarInput).roadSite >= 0) {
			RestRoadSite(roadGhostBuildVO.roadSiteMax);
		} else {
			RestRoadSite(roadGhostBuildVO.roadSiteMin);
		}

		avatarAnimation.PlayAnim ("AvatarHitTrip");
	}

	public override void SetHripEnd ()
	{
		roadSiteTimeCurr = 0;
		avatarAnimation.PlayAnim ("AvatarHitTripEnd");
	}

	public void RestRoadSite(float roadSiteVal){
		// Every new target also restarts the timer with a random hold time.
		roadSiteTimeCurr = Random.Range(roadGhostBuildVO.roadSiteTimeMin, roadGhostBuildVO.roadSiteTimeMax);
		((NpcAvatarInput)avatarInput).roadSite = roadSiteVal;
	}
	public void UpdateRoadSite(float gapSite)
	{
		// Shifts the target by gapSite and limits it to -0.8..0.8; e.g. 0.7 plus 0.3 becomes 0.8.
		RestRoadSite (Mathf.Clamp (((NpcAvatarInput)avatarInput).roadSite + gapSite, -0.8f, 0.8f));
	}
	
	public override void GetAvatarInputTargetRotation(ref float hor , ref Vector3 forward)
	{
		// Only the input's horizontal rotation is used, and forward is left as passed in.
		hor = avatarInput.HorizontalRotation;
	}
}
