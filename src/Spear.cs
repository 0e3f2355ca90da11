/*
 * A thrown spear whose Rigidbody motion is set by SpearController. This component tracks the
 * thrown and hit states, spins the model about its local Z while in flight, and turns the speed
 * trail on and off. Hitting a non-trigger collider on layer 0, 11 or 13 stops the spear in place.
 * Reset clears all motion and state and asks the controller to put the spear back in its start
 * pose.
 */
using UnityEngine;

public class Spear : MonoBehaviour {

	private const float ROTATION_SPEED = 720f;

	public Rigidbody rb;
	public StretchableBySpeed spearTrail;
	public Transform model;
	public Transform trans;

	bool hitPlayer;
	bool thrown=false;
	bool rotate;

	Quaternion startingModelRotation;

	SpearController spearController;

	public void Awake(){
		trans = transform;
		if (model)
			startingModelRotation = model.localRotation;
	}

	public void Init(SpearController spearController){
		this.spearController = spearController;
		Reset ();
	}

	public void Reset(){
		if (!gameObject)
			return;
		if (spearTrail) {
			spearTrail.Reset();
			spearTrail.trail.SetActive(false);
		}
		hitPlayer = false;
		thrown = false;
		rotate = false;
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
		rb.useGravity = false;
		rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		if(model) model.localRotation=startingModelRotation;
		if (spearController)
			spearController.ResetSpearPosition ();
	}

	public void OnTriggerEnter(Collider other){
		// After HitPlayer, contacts are ignored, so a spear that has hit the player is no longer
		// stopped by scenery.
		if (hitPlayer)
						return;
		if (!other.isTrigger && (other.gameObject.layer == 0
           || other.gameObject.layer == 11
           || other.gameObject.layer == 13)) {
			rb.velocity=Vector3.zero;
			rb.angularVelocity = Vector3.zero;
			rb.useGravity = false;
			rotate=false;
			thrown = false;
			spearTrail.trail.SetActive(false);
			gameObject.layer=0;
		}
	}

    public void OnCollisionEnter(Collision coll)
    {
        OnTriggerEnter(coll.collider);
    }

	public void HitPlayer(){
		// This only has an effect during a throw. A spear lying still or already reset ignores it.
		if (thrown) {
			hitPlayer = true;
			rotate = false;
            bool isRight = UnityEngine.Random.value>0.5f?true:false;

			spearTrail.trail.SetActive(false);
		}
	}

	public void Thrown(){
		// Repeated calls during one flight change nothing. Only Reset or a stopping contact clears
		// thrown again.
		if (!thrown) {
			spearTrail.trail.SetActive(true);
			rotate=true;
			thrown=true;
		}
	}

	public void Update(){
		if(rotate && model)
			model.localRotation*=Quaternion.Euler(0,0,Time.deltaTime*ROTATION_SPEED);
	}
}
