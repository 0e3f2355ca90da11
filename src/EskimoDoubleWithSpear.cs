/*
 * Controls a spear-throwing eskimo attached to an NPC through a state machine run in Update. It is
 * idle until the player comes near, then turns to face the player, throws after a short animation
 * delay and reloads. When the NPC dies it detaches with a ragdoll, and after a delay it either
 * restores itself to the NPC or destroys itself. Animator booleans mirror the current state each
 * frame.
 */
using UnityEngine;

public class EskimoDoubleWithSpear : MonoBehaviour
{
	private const float SPEAR_THROW_ANIMATION_DELAY = 0.25f;
	private const float THROWING_DISTANCE_NOISE = 10f;
	private const float DONT_SHOOT_WHEN_BEHIND_PLAYER_DISTANCE = 3f;

	public Transform eskimoTransform;
	public Animator eskimoAnimator;
	public SpearController spearController;
	public NpcAvatar npc;

	public float followPlayerDistance = 70;
	public float throwingDistance = 40;
	public float spearSpeed = 45;
	public float deadTime = 4;
	
	private enum EskimoState {
		Idle,
		PlayerClose,
		Throwing,
		PostThrow,
		Dead
	}
	
	private EskimoState state;
	private PlayerAvatar player;
	private Transform trans;
	
	private float throwingDistanceWithNoise;
	
	private float stateTime;
	
	private Vector3 originalPosition;
	private Quaternion originalRotation;
	
	private SphereCollider npcCollider;
	private Rigidbody npcRigidBody;
	
	// Use this for initialization
	public void Start()
	{
		player = CharHelper.GetAvatar();
		trans = transform;
		
		originalPosition = trans.localPosition;
		originalRotation = trans.localRotation;
		
		// Randomizes the throwing range per instance. Example: throwingDistance 40 gives a range
		// between 30 and 40; if the result is negative, the full distance is used.
		throwingDistanceWithNoise = throwingDistance - Random.value * THROWING_DISTANCE_NOISE;
		if (throwingDistanceWithNoise < 0) throwingDistanceWithNoise = throwingDistance;
		spearController.Init();
	}
	
	private void SwitchState(EskimoState newState) {
		// Re-entering the current state is ignored, so stateTime keeps counting.
		if (newState == state) return;
		state = newState;
		stateTime = 0;
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (PauseManager.Pause) return;

		if (!player) return;
		stateTime += Time.deltaTime;
		
		// All range checks compare squared distances.
		float sqrMagn = (player.trans.position - trans.position).sqrMagnitude;
		bool playerAlive = player.Alive;
		
		switch (state) {
			case EskimoState.Idle:
				if (playerAlive && sqrMagn < followPlayerDistance * followPlayerDistance) SwitchState(EskimoState.PlayerClose);
				CheckNpcDead();
				break;
			case EskimoState.PlayerClose:
				if (playerAlive) {
					RotateEskimoToPlayer();
					// Throws only within the randomized range and when the NPC is not behind the
					// player by 3 units or more.
					if (sqrMagn < throwingDistanceWithNoise * throwingDistanceWithNoise && !npc.IsNpcBehindPlayer(DONT_SHOOT_WHEN_BEHIND_PLAYER_DISTANCE)) {
						SwitchState(EskimoState.Throwing);
					}
				} else {
					SwitchState(EskimoState.Idle);
				}
				CheckNpcDead();
				break;
			case EskimoState.Throwing:
				RotateEskimoToPlayer();
				
				// Waits 0.25 seconds so the spear leaves at the right moment in the throw
				// animation.
				if (stateTime > SPEAR_THROW_ANIMATION_DELAY) {
					//投掷武器处理
					spearController.ThrowSpear(player);
					SwitchState(EskimoState.PostThrow);	
				}
				CheckNpcDead();
				break;
			case EskimoState.PostThrow:
				RotateEskimoToPlayer();
				// Reload time comes from the difficulty settings. While the player is dead the
				// state stays in PostThrow and only checks for NPC death.
				if (stateTime > DifficultyVOConstant.GetInstance().trapShootReloadTime && playerAlive) {
					spearController.Reset();
					spearController.Init();
					SwitchState(EskimoState.Idle);
				} else CheckNpcDead();
				break;
			case EskimoState.Dead:
				// Leaves the dead state after deadTime seconds, or earlier if the NPC is alive
				// again.
				if (stateTime > deadTime || npc.Alive) {
					if (npc) Reset();
					else GameObject.Destroy(gameObject);
				}
				break;
		}
		
		UpdateAnimator();
	}
	
	public void Reset() {
		DisableRagdoll();
		
		// Re-parents to the NPC and restores the local pose captured in Start.
		trans.parent = npc.trans;
		trans.localPosition = originalPosition;
		trans.localRotation = originalRotation;
		
		spearController.Reset();
		SwitchState(EskimoState.Idle);
	}
	
	private void UpdateAnimator() {
		eskimoAnimator.SetBool("dead", state == EskimoState.Dead);
		// The aiming pose covers idle, player-close and post-throw.
		eskimoAnimator.SetBool("aiming", state == EskimoState.PlayerClose || state == EskimoState.Idle || state == EskimoState.PostThrow);
		eskimoAnimator.SetBool("shooting", state == EskimoState.Throwing);
	}
	
	private void RotateEskimoToPlayer() {
		Vector3 playerVec = player.trans.position - trans.position;
		// Flattening to the horizontal plane keeps the eskimo upright; it turns at most 180
		// degrees per second.
		playerVec.y = 0;
		playerVec.Normalize();
		
		Quaternion rot = Quaternion.LookRotation(playerVec, Vector3.up);
		eskimoTransform.rotation = MathUtils.RotateTowards(eskimoTransform.rotation, rot, Time.deltaTime * 180f);
	}
	
	public void OnDrawGizmosSelected() {
		if (player) {
			Vector3 playerPosition = player.trans.position;
			Vector3 playerSpeed = player.physics.lastChunkBelowHitInfo.waypoint.forward * player.physics.GetEngineSpeed();
			
			Vector3 eskimoPlace = transform.position;
			
			Vector2 crossPoint;
			// Editor-only preview of where a spear at spearSpeed would meet the player's current
			// forward motion.
			if (MathUtils.CalculateIntersection(new Vector2(eskimoPlace.x, eskimoPlace.z), new Vector2(playerPosition.x, playerPosition.z), new Vector2(playerSpeed.x, playerSpeed.z), spearSpeed, out crossPoint)) {
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(transform.position, 1);
				
				Vector3 point = new Vector3(crossPoint.x, transform.position.y, crossPoint.y);
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(point, 1);
				Gizmos.DrawLine(transform.position, point);
			}
		}
		
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, throwingDistance);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, followPlayerDistance);
	}
	
	private void CheckNpcDead() {
		if (!npc.Alive && state != EskimoState.Dead) {
			trans.parent = null;
			EnableRagdoll();
			
			// Launches the ragdoll at 1.5 times the NPC's velocity plus an upward push equal to
			// THROWING_DISTANCE_NOISE. The NPC velocity is also reused as angular velocity.
			npcRigidBody.velocity = npc.physics.GetSpeedVec() * 1.5f +  Vector3.up * THROWING_DISTANCE_NOISE;
			npcRigidBody.angularVelocity = npc.physics.GetSpeedVec();
			
			// Stops the falling ragdoll from colliding with the player.
			if ((player).collider.enabled && player.gameObject.activeInHierarchy) Physics.IgnoreCollision(player.collider, npcCollider);
			
			SwitchState(EskimoState.Dead);
		}
	}
	
	private void DisableRagdoll() {
		if (npcCollider) {
			GameObject.Destroy(npcCollider);
			npcCollider = null;
		}
		
		if (npcRigidBody) {
			GameObject.Destroy(npcRigidBody);
			npcRigidBody = null;
		}
	}
	
	private void EnableRagdoll() {
		// Components are added only if missing, and DisableRagdoll destroys them again on Reset.
		if (!npcCollider) {
			npcCollider = gameObject.AddComponent<SphereCollider>();
			npcCollider.center = new Vector3(0, 0.2f, 0);
			npcCollider.radius = 1;
		}
		
		if (!npcRigidBody) {
			npcRigidBody = gameObject.AddComponent<Rigidbody>();
		}
	}
}
