/*
 * Singleton that builds the level's ghost rivals in Awake, fans reset, activation and versus calls
 * out to each ghost, and ranks the player and ghosts by travelled distance in every frame that is
 * not paused and not past the game end. Ghost i sits at index i of the shared array and at i+1 in
 * the rank scratch array, with the player at 0.
 */
using UnityEngine;

public class GhostManager : MonoBehaviour {
	public static GhostManager Instance;

	public bool hasGhost = true;
	private GhostAvatar[] ghostAvatarData;
	
	void Awake()
	{
		Instance = this;

		hasGhost = LevelRoad.instance.GetGhostCount () != 0;
		if (hasGhost) {
			BuildGhost ();
		} else {
			// With no ghosts, an empty array keeps every loop and count below valid.
			ghostAvatarData = new GhostAvatar[0];
		}
	}
	
	public void AvatarReset (bool newGame, bool newLife)
	{
		for(int i=0; i<ghostAvatarData.Length; i++){
			ghostAvatarData[i].Reset(newGame, newLife);
		}
	}

	public void FlagsReset (bool newGame, bool newLife)
	{
		for(int i=0; i<ghostAvatarData.Length; i++){
			ghostAvatarData[i].flags.Reset(newGame, newLife);
		}
	}

	public void VersusStartEndSpeed ()
	{
		for (int i=0; i<ghostAvatarData.Length; i++)
		{
			ghostAvatarData [i].VersusStartEndSpeed ();
		}
	}
	
	public int GetGhostCount()
	{
		return ghostAvatarData.Length;
	}
	/// <summary>
	/// The index is not range-checked and must be below GetGhostCount.
	/// </summary>
	public GhostAvatar GetAvatar(int ind)
	{
		return ghostAvatarData [ind];
	}
	public AvatarFlags GetAvatarFlags(int ind)
	{
		return ghostAvatarData [ind].flags;
	}
	
	public AvatarPhysics GetPhysics(int ind)
	{
		return ghostAvatarData [ind].physics;
	}

	public GhostAvatar[] GetAvatarList(){
		return ghostAvatarData;
	}
	
	private void BuildGhost()
	{
		CharHelper charHelper = CharHelper.Instance;
		int playerRoleId = GameDataManager.getVali (G_DataType.ROLE, false);
		int ghostCount = LevelRoad.instance.GetGhostCount ();
		ghostAvatarData = new GhostAvatar[ghostCount];
		for(int i=0; i<ghostCount; i++){
			RoadGhostBuildVO roadGhostVO = LevelRoad.instance.GetGhostBuildData(i);
			// Picks avatarId2 only when the player uses avatarId1, and otherwise avatarId1; e.g.
			// player role 5 with ids 5 and 7 gives 7.
			int roleId = (playerRoleId == roadGhostVO.avatarId1 ? roadGhostVO.avatarId2 : roadGhostVO.avatarId1);
			GhostAvatar ghostAvatar = CharBuilder.Instance.BuildGhost (roadGhostVO, LevelRoad.instance.ghostSpeed, roleId, roadGhostVO.snowboardId, roadGhostVO.weaponId);
			ghostAvatar.avatarInd = i;
			ghostAvatar.name = " Ghost_" + i;
			ghostAvatar.trans.position = ghostAvatar.attributes.initSite;
			ghostAvatar.SetTravelledInitDistance(CharHelper.GetAvatarAttributes().initSite.z);
			ghostAvatar.dataRoleVO = DataCenter.GetDataRole(roleId);
			// Ghosts start inactive; SetGhostActive toggles them all together.
			ghostAvatar.gameObject.SetActive(false);
			LayerUtils.SetLayerRecursively(ghostAvatar.trans, 16);
			ghostAvatarData[i] = ghostAvatar;
			ghostAvatar.SetTravelledInitDistance(CharHelper.GetAvatar().attributes.initSite.z);
			// Starting ranks put the player first and ghosts after in build order: with 3 ghosts
			// they get 2, 3 and 4 out of 4.
			ghostAvatar.flags.rankingCurr = (i+2);
			ghostAvatar.flags.rankingTotal = (ghostCount+1);
		}
	}
	
	public void SetGameEnd()
	{
		for(int i=0; i<ghostAvatarData.Length; i++){
			ghostAvatarData[i].SetVersusEnd ();
		}
	}

	public void SetGhostActive (bool val)
	{
		for(int i=0; i<ghostAvatarData.Length; i++){
			ghostAvatarData[i].gameObject.SetActive (val);
		}
	}

	/// <summary>
	/// Scratch distances, allocated once on the first ranking with one slot per ghost plus the
	/// player, so the ghost count must not change afterwards.
	/// </summary>
	int[] rankArr;
	void Update()
	{
		if (!hasGhost) {
			return;
		}
        if (PauseManager.Pause) return;
        if (LevelMgr.instance.isGameEnd) return;
		UpdateAvatarRank ();
	}

	/// <summary>
	/// Selection ranking: each pass takes the largest remaining distance, gives it the next rank
	/// and marks it -1. Ties go to the lower index, so the player wins a tie. Example: player 10,
	/// ghosts 12 and 10 give ghost 0 rank 1, player rank 2 and ghost 1 rank 3.
	/// </summary>
	void UpdateAvatarRank ()
	{
		if (rankArr == null) {
			rankArr = new int[GetGhostCount () + 1];
		}
		for(int i=0; i<rankArr.Length; i++){
			rankArr[i] = -1;
		}
		// Distances are rounded up, so 9.2 and 9.9 both become 10 and tie.
		rankArr[0] = Mathf.CeilToInt(CharHelper.GetAvatarFlags().travelledDistance);
		int ghostCount = GetGhostCount();
		for(int i=0; i<ghostCount; i++){
			rankArr[i+1] = Mathf.CeilToInt( GetAvatarFlags(i).travelledDistance );
		}
		int max;
		int maxInd;
		int currRank = 0;
		while (true) {
			max = -1;
			maxInd = 0;
			for(int i=0; i<rankArr.Length; i++){
				if(rankArr[i] > max){
					maxInd = i;
					max = rankArr[i];
				}
			}
			// The loop ends when no slot holds a non-negative value, after one pass per ranked
			// slot.
			if(max >= 0){
				rankArr[maxInd] = -1;
				currRank += 1;
				if(maxInd == 0){
					CharHelper.GetAvatarFlags().rankingCurr = currRank;
				}else{
					GetAvatarFlags(maxInd-1).rankingCurr = currRank;
				}
			}else{
				break;
			}
		}
	}
}
