/*
 * Aims and fires the spear at an avatar by predicting where the avatar will be. Awake stores the
 * spear's parent and local pose, which ResetSpearPosition restores when Spear.Reset calls it.
 * ThrowSpear models the avatar's velocity as its waypoint forward direction times its engine
 * speed, and fires only when MathUtils reports an intercept.
 */
using UnityEngine;

public class SpearController : MonoBehaviour {

	public Spear spear;
	public Rigidbody spearRigidBody;
	public float spearSpeed=45f;

	Transform spearParent;
	Vector3 spearStartPosition;
	Quaternion spearStartRotation;

	public void Awake(){
		spearParent = spear.transform.parent;
		spearStartPosition = spear.transform.localPosition;
		spearStartRotation = spear.transform.localRotation;
	}

	public void Init(){
		spear.Init (this);
	}

	public void Reset(){
		spear.Reset ();
	}

	public void ThrowSpear(Avatar toAvatar){
		Vector3 avatarPos = toAvatar.trans.position;
		Vector3 avatarDirection = toAvatar.physics.lastChunkBelowHitInfo.waypoint.forward * toAvatar.physics.GetEngineSpeed();
		Vector3 spearPos=transform.position;

		Vector3 targetPoint;
		// If no intercept is found, nothing is thrown and the spear stays parented where it is.
		if (MathUtils.CalculateIntersection(spearPos, avatarPos, avatarDirection, spearSpeed, out targetPoint)) 
		{

            DifficultyVOConstant constant = DifficultyVOConstant.GetInstance();
            // Precision from difficulty data is a percentage. A value of 80 gives 0.8, so about
            // 20% of throws are jittered by up to 6 × 0.2 = 1.2 units horizontally and 1 unit up
            // or down. Without difficulty data, every throw is exact.
            float trapShootPrecision = 1;
            if(constant!=null)
                trapShootPrecision = constant.trapShootPrecision/ 100f ;
			if (UnityEngine.Random.value > trapShootPrecision)
            {
				Vector2 inCircle = UnityEngine.Random.insideUnitCircle*6*(1-trapShootPrecision);
                float offsetY = UnityEngine.Random.value > 0.5f ? 1 : -1;//意向反向
                targetPoint += new Vector3(inCircle.x, offsetY, inCircle.y);
            }
			spear.transform.parent=null;
			spear.transform.LookAt(targetPoint);
			spearRigidBody.velocity = spear.transform.forward * spearSpeed;
			spearRigidBody.angularVelocity=new Vector3(0,0,20);
			spear.Thrown();
		}
	}

	public void ResetSpearPosition(){
		spear.trans.parent = spearParent;
		spear.trans.localPosition = spearStartPosition;
		spear.trans.localRotation = spearStartRotation;
	}
}
