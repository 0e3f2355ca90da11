/*
 * Singleton that owns the player avatar. On first Awake or first Instance access it builds the
 * player, caches its transform, flags and attributes, and seeds distance and ranking. Static
 * getters return null, zero or defaults when there is no instance. OnDestroy marks the singleton
 * destroyed and requests initialization again, so a later instance rebuilds the player.
 */
using UnityEngine;

public class CharHelper : MonoBehaviour {
	private static CharHelper instance;

	protected static bool setToNullAfterDestroy = true;

	private static bool destroyed = true;
	private static bool initializedAtLeastOnce = false;
	private static bool needInitialization = true;

	protected bool Destroyed {
		get {
			return destroyed;
		}
	}

	public void Awake() {
		// A destroyed instance can be replaced. A second live instance is only logged and does not
		// take over.
		if (instance == null || destroyed) {
			instance = this;
			destroyed = false;
		} else if (instance != this) {
			Debug.LogError("Two instances of the same singleton '" + this + "'");
		}

		if (needInitialization) {
			needInitialization = false;
			initializedAtLeastOnce = true;
			Initialize();
		}
	}

	protected void Destroy() {
	
	}

	public void OnDestroy() {
		Destroy();
		destroyed = true;
		needInitialization = true;
		if (setToNullAfterDestroy) instance = null;
	}

	public static CharHelper Instance {
		get {
			// Lazily adopts a CharHelper found in the scene and initializes it once. The
			// missing-singleton error is logged only if no instance was ever initialized.
			if (instance == null || destroyed || needInitialization) {
				if (instance == null || destroyed) {
					CharHelper charHelper = FindObjectOfType(typeof(CharHelper)) as CharHelper;
					if (charHelper != null) {
						instance = charHelper;
						destroyed = false;
					}
				}

				if (instance !=  null && !destroyed) {
					if (needInitialization) {
						needInitialization = false;
						initializedAtLeastOnce = true;
						instance.Initialize();
					}
				} else {
					if (!initializedAtLeastOnce) Debug.LogError("Missing Singleton CharHelper");
				}
			}
			return instance;
		}
	}

	public static void Dispose() {
		if (instance != null && !destroyed) {
			Destroy(instance.gameObject);
			instance = null;
		}
	}

	public static bool IsInitialized() {
		return instance != null && !destroyed;
	}

	public static bool IsAvailable() {
		return IsInitialized() || FindObjectOfType(typeof(CharHelper)) != null;
	}
	
	///////////
	
	private Transform playerTransform;
	private PlayerAvatar playerAvatar;
	
	private AvatarFlags avatarFlags;
	private AvatarAttributes avatarAttr;
	
	protected void Initialize() {
		playerAvatar = CharBuilder.Instance.BuildPlayer(null);
		// Calling Instance here is safe because needInitialization is already cleared, so the
		// getter just returns the instance.
		playerTransform = Instance.playerAvatar.trans;
		avatarFlags = Instance.playerAvatar.flags;
		avatarAttr = playerAvatar.attributes;
		
		playerAvatar.SetTravelledInitDistance(playerAvatar.attributes.initSite.z);
		
		playerAvatar.IncreaseTravelledDistance(playerAvatar.attributes.initSite.z);
		
		playerAvatar.avatarInd = -1;
		playerAvatar.dataRoleVO = DataCenter.GetDataRole(GameDataManager.getVali(G_DataType.UseRole));
		avatarFlags.rankingCurr = 0;
		// The total counts every ghost plus the player.
		avatarFlags.rankingTotal = LevelRoad.instance.GetGhostCount() + 1;

	}

	public void Rebuild() {
		playerAvatar.AvatarAccessoryChanged();
		// The existing avatar is passed in so the builder can reuse it after its accessories
		// change.
		playerAvatar = CharBuilder.Instance.BuildPlayer(playerAvatar);
	}

	public static Transform GetPlayerTransform() {
		if (Instance == null) return null;
		return Instance.playerTransform;
	}
	
	private Vector3 lastReturnedPosition;
	
	public static Vector3 GetAvatarPosition() {
		CharHelper instance = CharHelper.Instance;
		if (!instance) return Vector3.zero;
		// Caches the position so that, once the player transform is gone, the last known position
		// is returned instead of zero.
		if (instance.playerTransform) instance.lastReturnedPosition = instance.playerTransform.position;
		return instance.lastReturnedPosition;
	}
	
	public static PlayerAvatar GetAvatar() {
		if (Instance == null) return null;
		return Instance.playerAvatar;
	}

	public static AvatarPhysics GetAvatarPhysics() {
		if (Instance == null) return null;
		return Instance.playerAvatar.physics;
	}
	
	public static AvatarFlags GetAvatarFlags() {
		if (Instance == null) return null;
		return Instance.avatarFlags;
	}
	
	public static AvatarAttributes GetAvatarAttributes() {
		if (Instance == null) return null;
		return Instance.avatarAttr;
	}
	
	public static bool GetAvatarAlive() {
		if (Instance == null) return false;
		return Instance.playerAvatar && Instance.playerAvatar.Alive;
	}

	public static ActionCode GetAvatarState() {
		if (Instance == null) return ActionCode.EmptyAction;
		if (Instance.playerAvatar) return Instance.playerAvatar.avatarStateMachine.GetCurrentState();
		return ActionCode.EmptyAction;
	}
	
	public static bool Available {
		get {
			return CharHelper.GetAvatar() != null;
		}
	}

}
