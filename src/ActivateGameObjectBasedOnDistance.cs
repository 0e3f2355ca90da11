/*
 * Hides this object's renderer on every enable and turns it back on once the player is within
 * maxDistance; it then stays visible until the next enable.
 */
using UnityEngine;

public class ActivateGameObjectBasedOnDistance : MonoBehaviour {
	
	public float maxDistance = 50;
	
	private Transform playerTransform;
	private Transform transf;
	
	void Start () {
		playerTransform = CharHelper.GetPlayerTransform();
		transf = transform;
	}
	
	void OnEnable () {
		renderer.enabled = false;
	}
	
	void Update () {
		if (!renderer.enabled)
			if (playerTransform)
				if (Vector3.Distance(playerTransform.position, transf.position) <= maxDistance)
					renderer.enabled = true;
	}
}
