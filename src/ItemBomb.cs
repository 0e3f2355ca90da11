/*
 * A pooled item that can be thrown. Throw adds a sphere collider and a rigidbody with the given
 * velocities and starts a lifetime countdown. When the countdown runs out the item returns to the
 * pool, and it also returns on any avatar hit. While physics is on, it is pushed back whenever it
 * moves outside the path's half-width.
 */
using UnityEngine;

public class ItemBomb : BaseItem {
	
	public GameObject model;
	
	public float physicsColliderRadius = 1.0f;
	private float lifeTime;
	
	protected bool physicsEnabled;
	protected Rigidbody rb;
	protected SphereCollider sphereCollider;
	

	protected override void OnInit() {
		// float.MaxValue marks "no countdown"; UpdateLifeTime skips it until SetLifeTime or Throw
		// sets a real value.
		lifeTime = float.MaxValue;
		DisablePhysics();
	}
	
	public void Throw(Vector3 velocity, Vector3 angularVelocity, float maxLifeTime = 20) {
		EnablePhysics(velocity, angularVelocity);
		SetLifeTime(maxLifeTime);
	}
	
	public void EnablePhysics(Vector3 velocity, Vector3 angularVelocity) {
		// Components are added once; later calls only give the existing rigidbody new velocities.
		if (!physicsEnabled) {
			sphereCollider = gameObject.AddComponent<SphereCollider>();
			sphereCollider.radius = physicsColliderRadius;
			rb = gameObject.AddComponent<Rigidbody>();
			physicsEnabled = true;
		}
		rb.velocity = velocity;
		rb.angularVelocity = angularVelocity;
	}
	
	public void DisablePhysics() {
		if (physicsEnabled) {
			Destroy(rb);
			Destroy(sphereCollider);
			rb = null;
			sphereCollider = null;
			physicsEnabled = false;
		}
	}
	
	public void SetLifeTime(float lifeTime) {
		this.lifeTime = lifeTime;
	}
	
	public virtual void Update() {
		if (PauseManager.Pause)
			return;
		if (physicsEnabled)
			RestrictMovementToTrack();
		UpdateLifeTime();
	}
	
	private void RestrictMovementToTrack() {
		TrackChunkHitInfo hitInfo = TrackManager.Instance.CurrentPath.GetChunkBelowInfoWithoutPlatforms(trans.position, Vector3.down, trans.forward, sphereCollider.radius);
		if (hitInfo.chunk != null) {
			if (Mathf.Abs(hitInfo.pathTangetDistance) > hitInfo.waypoint.halfWidth) {
				float directionalSpeed = Vector3.Dot(rb.velocity, hitInfo.waypoint.tangent);
				// Reflects only motion heading further out on the same side: 3 past a half-width
				// of 2 with outward speed 5 gives 5 - 10 = -5 along the tangent.
				if (Mathf.Sign(hitInfo.pathTangetDistance) == Mathf.Sign(directionalSpeed)) {
					rb.velocity -= hitInfo.waypoint.tangent * directionalSpeed * 2;
				}
			}
		}
	}
	
	private void UpdateLifeTime() {
		if (!(lifeTime == float.MaxValue)) {
			lifeTime -= Time.deltaTime;
			if (lifeTime < 0)
				ReturnToPool();
		}
	}
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		ReturnToPool();
	}
}
